/*
 * Plays sprites back and forth, so with three sprites the indices run 0,1,2,1,0,1 and so on. It
 * needs at least two sprites, because each bounce steps back by two.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnimator : MonoBehaviour {
	public Image myImage;
	public Sprite[] allSprite;
	public float TimeInterval;
	private int sprite;
	private float count;
	private int sens = 1;

	void OnEnable () {
		count = 0;
		sens = 1;
		sprite = 0;
		myImage.sprite = allSprite[sprite];
	}

	void Update () {
		count += Time.deltaTime;
		if (count >= TimeInterval) {
			count = 0;
			sprite += sens;
			if (sprite >= allSprite.Length || sprite < 0) {
				sens = -sens;
				sprite += (sens*2);
			}
			myImage.sprite = allSprite[sprite];
		}
	}

}
