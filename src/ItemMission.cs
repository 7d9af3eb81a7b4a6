/*
 * Drives one entry of a mission list in the UI: it shows or hides the goal text and lock overlay,
 * highlights the current mission, and starts a fade when clicked during step 11.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemMission : MonoBehaviour {

	public Image star1;
	public Image star2;
	public Image star3;

	public Text nbMission;
    public Text DPGoal;
    public string nbDPGoal;
    public Text DPTile;
    public Image background;
    public Image box;
    public Button bt;

	public GameObject CarDamaged;
	public GameObject Locked;

    public int initMissionId;
    public int spotId;

    /// <summary>
    /// Only Config.Step 11 reacts to the click. There it loads the "Fade" resource and instantiates
    /// it, and in any other step the click does nothing here.
    /// </summary>
    public void OnClickBT()
    {
        if (Config.Step == 11)
        {
            Instantiate(Resources.Load("Fade"));
        }
    }

    /// <summary>
    /// nbDPGoal must be set before enabling, because enabling copies it into DPGoal. Disabling
    /// blanks both texts and shows the Locked object.
    /// </summary>
    public void SetEnabled(bool yes)
    {
        if (yes)
        {
            bt.interactable = true;
            DPGoal.text = nbDPGoal;
            DPTile.text = "DriftPoint";
            Locked.SetActive(false);
        }
        else
        {
            bt.interactable = false;
            DPGoal.text = string.Empty;
            DPTile.text = string.Empty;
            Locked.SetActive(true);
        }
    }

    public void SetCurrentMission(bool yes)
    {
        if (yes)
        {
            // The current mission's box is tinted light green, and all others are reset to white.
            box.color = new Color(0.4f, 1.0f, 0.4f);
        }
        else
        {
            box.color = Color.white;
        }
    }
}
