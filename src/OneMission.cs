/*
 * Data record for one mission: its type, star thresholds with their comparison strings, three
 * generic options, coin reward, spot, intro camera strings and two text lines. In the shown
 * mission scripts, opt2 is how many opponents must finish and opt3 picks the objective text.
 */
using UnityEngine;


public class OneMission
{
    public int Id = 1;

    public int Type;
    public string strType = string.Empty;
    public bool HasSB;
    public int TypeSB;

    public float star3;
    public float star2;
    public float star1;

    public string starmsg = string.Empty;
    public string starunite = string.Empty;

    public string starsigne3 = "<=";
    public string starsigne2 = "<=";

    public float opt1;
    public float opt2;
    public float opt3;

    public int coin;

    public int spotId;

    public string introCam1 = string.Empty;
    public string introCam2 = string.Empty;
    public string introCam3 = string.Empty;

    public string line1 = string.Empty;
    public string line2 = string.Empty;

    public bool traffic;
}
