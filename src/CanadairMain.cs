using UnityEngine;

/// <summary>
/// Water-bomber mission (type 35). The bucket under the helicopter fills when it dips in water;
/// the second button empties it, dropping WaterDrop under the bucket. Awake registers this
/// script on the player's PlayerMoveCopter2.
/// </summary>
public class CanadairMain : MonoBehaviour
{
	public Bucket myBucket;
	public Transform WaterDrop;
	public bool isFull;

	void Awake () {
		PlayerMoveCopter2 player = (PlayerMoveCopter2)GameObject.Find("Player").GetComponent(typeof(PlayerMoveCopter2));
		player.myCanadairMain = this;
	}

	void Update () {
		if (myBucket.isWatter)
			isFull = true;
	}

	public void SecondBT () {
		if (!isFull)
			return;
		isFull = false;
		Instantiate(WaterDrop, myBucket.transform.position, Quaternion.identity);
	}
}
