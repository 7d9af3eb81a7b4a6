using UnityEngine;

public class HWBtnClick : MonoBehaviour
{
    public GameObject tips;
    /// <summary>
    /// Static, so after ChangeIsOpen runs the tips stay hidden on every later load of the scene.
    /// </summary>
    private static bool isOpen= true;
    // Use this for initialization
    void Start()
    {
        tips.SetActive(isOpen);
    }

    public void ChangeIsOpen()
    {
        isOpen = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
