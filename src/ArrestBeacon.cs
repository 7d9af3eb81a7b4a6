/*
 * Places a UI marker at the screen edge when Target is off screen or behind the camera, and hides
 * it while Target is in view. Update projects Target with Camera.main.WorldToScreenPoint;
 * alertStatus 0, 1 and 2 record left edge, in view and right edge, so the image and sprite change
 * only on transitions. InitSetTarget must run before Update, which reads Target.position.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrestBeacon : MonoBehaviour {
    public Sprite[] alertSpriteStatus;
    public RectTransform thisTransform;

    private Image alertImage;
    private Transform Target;
    private int alertStatus = 1;
    public Canvas canvas;
    private float sizeUI2;
    private Vector3 currentUiPos;

    void Awake()
    {
        alertImage = GetComponent<Image>();
        thisTransform = GetComponent<RectTransform>();
        // Half of a 150-unit marker, scaled by the canvas, e.g. scale factor 2 gives 150 pixels of
        // inset from the edge.
        sizeUI2 = 150f * canvas.scaleFactor / 2f;
    }

	void Update ()
    {
        Vector3 wantedDeploy = Camera.main.WorldToScreenPoint(Target.position);

        // Only the horizontal range and z ≥ 0 (in front of the camera) are checked; vertical
        // position is not.
        if (wantedDeploy.x > 0f 
            && wantedDeploy.x < Screen.width
            && wantedDeploy.z >= 0f)
        {
            currentUiPos.x = wantedDeploy.x;
            currentUiPos.y = wantedDeploy.y;

            if (alertStatus != 1) {
                alertStatus = 1; 
                alertImage.enabled = false;
            }
        }
        else
        {
            if (wantedDeploy.x > Screen.width / 2f)
            {
                // For points behind the camera (z < 0) the projection is mirrored, so the sides
                // are swapped.
                currentUiPos.x = wantedDeploy.z >= 0f ? Screen.width - sizeUI2 : sizeUI2;
            }
            else
            {
                currentUiPos.x = wantedDeploy.z >= 0f ? sizeUI2 : Screen.width - sizeUI2; 
            }

            if (currentUiPos.x == sizeUI2 
                && alertStatus != 0)
            {
                alertStatus = 0;
                alertImage.enabled = true;
                alertImage.sprite = alertSpriteStatus[alertStatus];
            }
            if (currentUiPos.x == Screen.width - sizeUI2 
                && alertStatus != 2)
            {
                alertStatus = 2;
                alertImage.enabled = true;
                alertImage.sprite = alertSpriteStatus[alertStatus];
            }

            // The marker's height eases toward mid-screen instead of tracking the target.
            currentUiPos.y = Mathf.Lerp(currentUiPos.y, Screen.height / 2f, Time.deltaTime * 3f);
            thisTransform.position = currentUiPos;
        }
	}

    public void InitSetTarget(Transform t)
    {
        Target = t;
        // -1 matches no status, so the next Update always sets the image state.
        alertStatus = -1;
    }
}
