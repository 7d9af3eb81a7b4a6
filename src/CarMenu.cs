/*
 * Builds the menu preview car. Awake loads the selected car prefab from Resources under this
 * object and names it Player. It then puts the two smoke emitters behind wheels 2 and 3 and
 * applies the smoke colour, tire and body texture from Config. Update spins those two wheels at
 * speedRotateTire, which ActiveSmokeColor switches together with smoke emission.
 */
using UnityEngine;
using System.IO;

public class CarMenu : MonoBehaviour
{
    public ParticleSystem[] SmokeParticles;
    public float speedRotateTire;
    CarInfo carInfo;

    void Awake()
    {
        // With a direct start the preview is skipped: disabling this script stops Update from
        // running with carInfo still unset.
        if (Config.DirectStartGame)
        {
            enabled = false;
            transform.parent.gameObject.SetActive(false);
            return;
        }

        GameObject car = Instantiate(Resources.Load("carModel/Car" + Config.CAR), transform.position, transform.rotation) as GameObject;
        car.transform.parent = transform;

        car.transform.localScale = transform.localScale;

        car.name = "Player";

        carInfo = car.GetComponent<CarInfo>();

        // Auto positioning
        SmokeParticles[0].transform.position = carInfo.wheels[2].position + Vector3.back * 0.2f;
        SmokeParticles[1].transform.position = carInfo.wheels[3].position + Vector3.back * 0.2f;


        ChangeSmokeColor(Config.COLORSMOKE);
        ChangeTire(Config.TIRE);
        SetMainTexture();
        ActiveSmokeColor(true);
    }

    void Update()
    {
        carInfo.wheels[2].Rotate(speedRotateTire * Time.deltaTime, 0, 0);
        carInfo.wheels[3].Rotate(speedRotateTire * Time.deltaTime, 0, 0);
    }


    public void ActiveSmokeColor(bool yes)
    {
        // 800 degrees per second about each wheel's local X axis; 0 stops the spin.
        if (yes)
            speedRotateTire = 800;
        else
            speedRotateTire = 0;

        for (int i = 0; i < SmokeParticles.Length; i++)
            SmokeParticles[i].EnableEmission(yes);
    }

    public void ChangeSmokeColor(Color smokecolor)
    {
        for (int i = 0; i < SmokeParticles.Length; i++)
        {
            var main = SmokeParticles[i].main;
            main.startColor = Utils.RandomFrom2Color(smokecolor, Utils.DarkFromColor(smokecolor, 0.35f));
        }
    }

    public void ChangeTire(int tire)
    {
        foreach (Transform t in carInfo.wheels)
        {
            // Removes the tire added by an earlier call before the new one is parented to the
            // wheel.
            if (t.childCount > 0)
                Destroy(t.GetChild(0).gameObject);
            GameObject newTire = Instantiate(Resources.Load("tire/Tire" + tire) , t) as GameObject;
            // Tires on wheels with positive local x are flipped on X, so right and left tires are
            // mirror images.
            if (t.localPosition.x > 0)
                newTire.transform.localScale = new Vector3(newTire.transform.localScale.x * -1, newTire.transform.localScale.y, newTire.transform.localScale.z);
        }
    }

    public void SetMainTexture()
    {
        string filepathImage = Application.persistentDataPath + "/" + carInfo.ID + ".jpg";
        if (File.Exists(filepathImage))
        {
            var bytes = File.ReadAllBytes(filepathImage);
            Texture2D tex = new Texture2D(1024, 1024, TextureFormat.RGB24, false);

            // LoadImage resizes the texture to the image's own dimensions, so 1024x1024 is only a
            // starting size.
            tex.LoadImage(bytes);
            tex.Compress(false);
            tex.Apply();
            carInfo.BodyRenderer.materials[carInfo.matIndex].mainTexture = tex;
            if (Config.DEBUG)
                Debug.Log("Load texture from Disk");
        }
        // The _Cube texture is set even when no saved image exists.
        carInfo.BodyRenderer.materials[carInfo.matIndex].SetTexture("_Cube", (Texture)Resources.Load("renderer/cuberenderer"+Config.RENDERER));
    }
}
