using UnityEngine;

/// <summary>
/// The missions panel on "MissionsBox". It lists Config.AllMissions, one ItemMission row each
/// under Content, and marks Config.currentMISSION.
/// </summary>
public class MissionsGui : MonoBehaviour {

	public ItemMission ItemPrefab;
	public Transform Content;

	private ItemMission[] allItems;

	public void showMissions(bool show){
		GetComponentInParent<ManageDialog>().showMissions(show);
		if (show) {
			RefreshList();
		}
	}

	void RefreshList(){
		// The list is built once, the first time the panel opens.
		if (Config.AllMissions == null || Config.AllMissions.Count == 0) {
			InitMissions.setAllMissions();
		}
		if (allItems == null) {
			allItems = new ItemMission[Config.AllMissions.Count];
			for (int i = 0; i < allItems.Length; i++) {
				OneMission m = Config.AllMissions[i];
				ItemMission item = Instantiate(ItemPrefab, Content);
				item.initMissionId = m.Id;
				item.spotId = m.spotId;
				item.nbMission.text = m.Id.ToString();
				item.nbDPGoal = Utils.FormatSpaceNumber(Mathf.RoundToInt(m.star1));
				item.SetEnabled(true);
				allItems[i] = item;
			}
		}
		foreach (ItemMission item in allItems) {
			item.SetCurrentMission(item.initMissionId == Config.currentMISSION.Id);
		}
	}
}
