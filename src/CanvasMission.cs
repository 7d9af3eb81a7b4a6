using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The police-mission UI of the city. PoliceCity drives it: the incoming offer (the 911 call, its
/// reward and the time left to accept) and the dialogs shown between missions.
/// </summary>
public class CanvasMission : MonoBehaviour {

	[Header("COINS")]
	public Text txtTotalCoin;

	[Header("OFFER")]
	public GameObject Instruction;
	public GameObject AcceptButtons;
	public Text txtTitre;
	public Text txtMessage;
	public Text txtObjectif;
	public Text txtReward;
	public Text txtTimeAccept;

	[Header("DIALOGS")]
	public GameObject[] Dialogs;

	public void RefreshTotalCoin(){
		txtTotalCoin.text = Utils.FormatSpaceNumber(Config.COINS);
	}

	/// <summary>
	/// Opens the offer for Config.currentRMISSION. Once accepted, the offer is only shown, without
	/// its accept and refuse buttons.
	/// </summary>
	public void LaunchInstruction(bool accepted){
		OneRMission mission = Config.currentRMISSION;
		txtTitre.text = mission.Titre911;
		txtMessage.text = mission.Message911;
		txtObjectif.text = mission.DefaultObjectif + " - " + mission.SecondObjectif;
		txtReward.text = "$" + Utils.FormatSpaceNumber(mission.EarnCoin);
		txtTimeAccept.text = string.Empty;
		AcceptButtons.SetActive(!accepted);
		Instruction.SetActive(true);
	}

	// Whole seconds left, counted up: 16.2 shows 17, 0.3 shows 1.
	public void RefreshTimeAccept(float secondsLeft){
		if (secondsLeft <= 0) {
			txtTimeAccept.text = string.Empty;
		} else {
			txtTimeAccept.text = (Mathf.FloorToInt(secondsLeft) + 1).ToString();
		}
	}

	public void EndInstruction(){
		Instruction.SetActive(false);
	}

	// Shows Dialogs[id] alone; -1 hides them all.
	public void ShowDialog(int id){
		for (int i = 0; i < Dialogs.Length; i++) {
			Dialogs[i].SetActive(i == id);
		}
	}
}
