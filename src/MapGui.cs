/*
 * Draws a top-right minimap that follows and rotates with the player and can animate into a larger
 * whole map with numbered mission markers. StartMe must run before anything is drawn: it finds the
 * player and missions and sizes everything from the GuiButtonRect width. Step is a small state
 * machine, 0 minimap, 1 growing, 3 whole map, 2 shrinking; wholemapShow and wholemapHide start the
 * tweens, Update advances them, and OnGUI picks what to draw from the current Step.
 */
using UnityEngine;

public class MapGui : MonoBehaviour
{

    public float Speed = 10;
    public float ZoomMiniMap = 0.3f;
    public Texture txtMap;
    public Texture txtPlayer;
    public Texture txtLevel;
    public Texture txtStarOn;
    public Texture txtStarOff;
    public bool isActive = true;
    private float ZoomMiniMapDIV2;
    private Rect rectMap;
    private Rect rectMiniLevel;
    private Rect rectMiniPlayer;
    private Rect rectMiniMap;
    float wMiniMap;
    float wWholeMap;
    float wFrom;
    float currentW;
    float wMiniPlayer;
    float wWholePlayer;
    float wWholeLevel;
    float wStar;
    Vector2 centerPlayer;
    int Step;
    float timeStep;
    float ratioMap2D3D;
    bool initFont;
    Transform playerPosition;
    StartMission[] allLevelPositions;
    GuiButtonRect myButton;

    public void StartMe()
    {
        initFont = false;
        isActive = true;
        playerPosition = GameObject.Find("Player").transform;
        allLevelPositions = GameObject.Find("Missions").GetComponentsInChildren<StartMission>();
        myButton = GetComponent<GuiButtonRect>();
        wMiniMap = myButton.myRect.width;
        // The whole map is 3.3 times the minimap width but never taller than the screen; a
        // 200-pixel minimap on a 600-pixel-high screen gives 600.
        wWholeMap = Mathf.Min(Screen.height, wMiniMap * 3.3f);
        wMiniPlayer = wMiniMap * 0.1f;
        wWholePlayer = wWholeMap * 0.05f;
        wWholeLevel = wWholeMap * 0.05f;
        wStar = wWholeLevel * 0.6f;
        // World coordinates are spread across the map width as if the world spanned 3400 units;
        // ProjectionMap applies this ratio.
        ratioMap2D3D = wWholeMap / 3400;
        ZoomMiniMapDIV2 = ZoomMiniMap / 2;
        currentW = wMiniMap;
        Step = 0;
        rectMap = new Rect(Screen.width - wMiniMap, 0f, wMiniMap, wMiniMap);
        rectMiniPlayer = new Rect(rectMap.x + rectMap.width / 2 - wMiniPlayer / 2, rectMap.y + rectMap.height / 2 - wMiniPlayer / 2, wMiniPlayer, wMiniPlayer);
        centerPlayer = new Vector2(rectMiniPlayer.x + wMiniPlayer / 2, rectMiniPlayer.y + wMiniPlayer / 2);
        rectMiniMap = new Rect(0, 0, ZoomMiniMap, ZoomMiniMap);
    }

    void Update()
    {
        if (Step == 1 /*SHOW*/)
        {
            // With Speed 10 the tween reaches 1 after 0.1 seconds; the rect is rebuilt each frame
            // so it stays anchored to the top-right corner while it grows.
            timeStep += Time.deltaTime * Speed;
            if (timeStep < 1)
            {
                currentW = Mathf.Lerp(wFrom, wWholeMap, timeStep);
            }
            else
            {
                currentW = wWholeMap;
                Step = 3;

            }
            rectMap = new Rect(Screen.width - currentW, 0f, currentW, currentW);
        }
        else if (Step == 2 /*HIDE*/)
        {
            timeStep += Time.deltaTime * Speed;
            if (timeStep < 1)
            {
                currentW = Mathf.Lerp(wFrom, wMiniMap, timeStep);
            }
            else
            {
                currentW = wMiniMap;
                Step = 0;
            }
            rectMap = new Rect(Screen.width - currentW, 0f, currentW, currentW);
        }
    }

    public void wholemapShow()
    {
        if (!isActive)
            return;
        Step = 1;
        // Tweening from the current width lets a show or hide reverse a running tween without the
        // map jumping.
        wFrom = currentW;
        timeStep = 0;
        GetComponent<AudioSource>().Play();
    }

    public void wholemapHide()
    {
        if (!isActive)
            return;
        Step = 2;
        wFrom = currentW;
        timeStep = 0;
        GetComponent<AudioSource>().Play();
    }


    void OnGUI()
    {
        if (!isActive)
            return;
        GUI.depth = 2;
        GUI.skin = Config.guiskin;
        if(!initFont)
        {
            initFont = true;
            // The font size is written into the shared skin only on the first OnGUI call, scaled
            // by the screen width ratio.
            GUI.skin.GetStyle("GameLabelMission").fontSize = Mathf.RoundToInt(10 * Config.WidthRatio);
        }
        if (Step == 0 || Step == 2)
        { // Petite carte
            // The projected player position divided by the map width gives texture coordinates,
            // and the ZoomMiniMap window is centered on it; world z is not negated here because
            // texture coordinates grow upward while GUI y grows downward.
            rectMiniMap.x = ProjectionMap(playerPosition.position.x) / wWholeMap - ZoomMiniMapDIV2;
            rectMiniMap.y = ProjectionMap(playerPosition.position.z) / wWholeMap - ZoomMiniMapDIV2;
            GUI.DrawTextureWithTexCoords(rectMap, txtMap, rectMiniMap);
            // Rotating the GUI matrix last means only the player icon drawn after it turns with
            // the player's heading.
            GUIUtility.RotateAroundPivot(playerPosition.eulerAngles.y, centerPlayer);
            GUI.DrawTexture(rectMiniPlayer, txtPlayer);
        }
        else if (Step == 3 || Step == 1)
        { //Grande Carte
            GUI.DrawTexture(rectMap, txtMap);
            // Mission markers and the player marker are only drawn once the grow tween has
            // finished.
            if (Step == 3)
            {
                Rect R = new Rect(0,0, wWholeLevel, wWholeLevel);
                foreach (StartMission SM in allLevelPositions)
                {
                    R.x = rectMap.x + ProjectionMap(SM.transform.position.x) - wWholeLevel / 2;
                    R.y = rectMap.y + ProjectionMap(-SM.transform.position.z) - wWholeLevel / 2;
                    GUI.DrawTexture(R, txtLevel);
                    GUI.Label(new Rect(R.x, R.y + R.height * 0.16f, R.width, wStar), SM.ID.ToString(), "GameLabelMission");
                }

                Rect R2 = new Rect(rectMap.x + ProjectionMap(playerPosition.position.x) - wWholePlayer / 2, rectMap.y + ProjectionMap(-playerPosition.position.z) - wWholePlayer / 2, wWholePlayer, wWholePlayer);
                GUIUtility.RotateAroundPivot(playerPosition.eulerAngles.y, new Vector2(R2.x + wWholePlayer / 2, R2.y + wWholePlayer / 2));
                GUI.DrawTexture(R2, txtPlayer);
            }
        }
    }
    float ProjectionMap(float v)
    {
        // Maps a world x or z to a pixel offset with world 0 at the map center; with a 680-pixel
        // map the ratio is 0.2, so 1000 becomes 1000 * 0.2 + 340 = 540.
        return v * ratioMap2D3D + wWholeMap / 2;
    }
}
