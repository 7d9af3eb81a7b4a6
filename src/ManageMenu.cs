using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The menu's play buttons. StartUp in the city reads Config.MODE_DRIFT. After the garage's play
/// button (a direct start) the city loads at once, in the last mode.
/// </summary>
public class ManageMenu : BackToMenu {

	// Start runs after CarMenu's Awake has read the flag. Clearing it keeps a later return to the
	// menu from starting the game again.
	void Start () {
		if (Config.DirectStartGame) {
			Config.DirectStartGame = false;
			Play(Config.MODE_DRIFT);
		}
	}

	public override void ToStandard () {
		Play(false);
	}

	public override void ToRacer () {
		Play(true);
	}

	void Play (bool drift) {
		Config.MODE_DRIFT = drift;
		SceneManager.LoadScene("City");
	}
}
