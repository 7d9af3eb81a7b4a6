/*
 * Applies one graphics level to terrains, the main camera, the skybox cube, per-layer culling, the
 * car glass material and a traffic spawner, and keeps the spawner's car amount in step with the
 * player's distance to the CityCenter object. Awake fills the per-setting tuning vectors and
 * caches the camera, terrains, glass shader and center position. Start maps Config.Quality to a
 * single SetQuality call, which can also be called later. Update drives a shared timer in Config
 * that raises Config.refreshObjectQuality for one frame per period and, on that frame, re-checks
 * the city distance.
 */
using UnityEngine;

public class ManageQuality : MonoBehaviour {

	public Transform SkyboxCube;
	public Terrain[] allTerrain;
	private Vector3 PixelError_C;
	private Vector3 BaseMapDistance_C;
	private Vector2 TreeDistance_C;
	private Vector2 TreeBillboard_C;
	private Vector2 TreeFadeBillboard_C;
	private Vector3 ObjectDistance_C;
	private Vector3 CameraDistance_C;
	private Vector3 GrassDistance_C;
	private Vector3 CameraCullingSmall_C;
	private Vector3 CameraCullingMedium_C;
	private Vector3 CameraCullingLarge_C;
	private Vector3 FTSnbCarCity_C;
	private Vector3 FTSnbCarOffroad_C;
	private Vector3 FTSdistImposter_C;
	
	private Camera mainCamera;
	public TSTrafficSpawner myFTS;
	public Material[] MatReflective;
	public Material[] MatSpecular;
	public Material GlassCar;
	private Shader glassShader;
	
	// Private var
	private float PixelError;
	private float BaseMapDistance;
	private float TreeDistance;
	private float TreeBillboard;
	private float TreeFadeBillboard;
	private float CameraDistance;
	private float ObjectDistance;
	private float GrassDistance;
	private float CameraCullingSmall;
	private float CameraCullingMedium;
	private float CameraCullingLarge;
	private bool Anisotropic;
    public float InitQuality=1;
    private float refreshObjectQualityHZ=1;
    public bool isInCity=true;
    private float citySize=860;
    private Vector3 cityCenter;

    void Awake()
    {
        // Starting the shared timer at the refresh period makes the first Update already exceed
        // it, so the first refresh pulse and city check happen on the first frame rather than a
        // second later.
        Config.refreshObjectQualityTime = refreshObjectQualityHZ;
        allTerrain = FindObjectsOfType<Terrain>();
        mainCamera = Camera.main;
        glassShader = GlassCar.shader;
        PixelError_C = new Vector3(180, 170, 120);
        BaseMapDistance_C = new Vector3(400, 400, 500);
        TreeDistance_C = new Vector2(400, 900);
        TreeBillboard_C = new Vector2(15, 25);
        TreeFadeBillboard_C = new Vector2(10, 20);
        GrassDistance_C = new Vector3(0, 0, 150);

        ObjectDistance_C = new Vector3(500, 500, 550);
        CameraDistance_C = new Vector3(500, 800, 1300);
        CameraCullingSmall_C = new Vector3(120, 140, 180);
        CameraCullingMedium_C = new Vector3(250, 280, 380);
        CameraCullingLarge_C = new Vector3(450, 500, 600);

        FTSnbCarCity_C = new Vector3(8, 8, 8);
        FTSnbCarOffroad_C = new Vector3(8, 8, 8);
        FTSdistImposter_C = new Vector3(20, 20, 30);

        Anisotropic = false;
        cityCenter = GameObject.Find("CityCenter").transform.position;
    }

	// Use this for initialization
	void Start  () {
	    // Saved levels map to SetQuality inputs as -1 to 0, 0 to 0.5 and 1 to 1; any other saved
	    // value leaves every setting as the scene set it.
	    if(Config.Quality==-1)//Utilisation de la qualit√© sauvegard√©
        {
            SetQuality(0);

        }
        if (Config.Quality == 0)//Utilisation de la qualit√© sauvegard√©
        {
            SetQuality(0.5f);

        }
        if (Config.Quality == 1)//Utilisation de la qualit√© sauvegard√©
        {
            SetQuality(1);

        }
	}
	
	// Update is called once per frame
	void Update () {
	    /*DECLENCHEMENT REGULIER DUN TEST DE QUALITE POUR LES OBJETS*/
	    Config.refreshObjectQualityTime+=Time.deltaTime;
        // When the accumulated time passes the period, the flag is raised and the timer reset; on
        // the next frame the else branch clears it, so readers of Config see it true for a single
        // frame.
        if (Config.refreshObjectQualityTime > refreshObjectQualityHZ)
        {
            Config.refreshObjectQuality=true;
            Config.refreshObjectQualityTime=0;

            //voiture dans la ville?
            float distCenter = Utils.DistanceFast(Config.MyPlayer.transform.position, cityCenter);
            // The amount is only rewritten when the player crosses the 860-unit radius, so a
            // player staying on one side does not reset the spawner every second.
            if (distCenter > citySize && isInCity)
            {
                isInCity = false;
                myFTS.amount = (int)Utils.QualityToV3(this.FTSnbCarOffroad_C);
                
            }
            else if (distCenter <= citySize && !isInCity)
            {
                isInCity = true;
                myFTS.amount = (int)Utils.QualityToV3(this.FTSnbCarCity_C);
            }
        }
        else if (Config.refreshObjectQuality)
        {
            Config.refreshObjectQuality=false;
        }
        /*FIN DECLENCHEMENT REGULIER*/
	}

	public void SetQuality(float i) {
		if(Config.DEBUG) Debug.Log("QUALITY : "+i);
		PixelError = Utils.QualityToV3(PixelError_C);
		BaseMapDistance = Utils.QualityToV3(BaseMapDistance_C);
		// Tree settings interpolate directly on i; for example i = 0.5 gives a tree distance of
		// 650 from the 400 to 900 range and a billboard distance of 20 from 15 to 25.
		TreeDistance = Mathf.Lerp(TreeDistance_C.x, TreeDistance_C.y, i);
		TreeBillboard = Mathf.Lerp(TreeBillboard_C.x, TreeBillboard_C.y, i);
		TreeFadeBillboard = Mathf.Lerp(TreeFadeBillboard_C.x, TreeFadeBillboard_C.y, i);
		GrassDistance = Utils.QualityToV3(GrassDistance_C);
		CameraDistance = Utils.QualityToV3(CameraDistance_C);
		ObjectDistance = Utils.QualityToV3(ObjectDistance_C);
		Anisotropic = false;
	
		if (i < 0.5f) {
			Anisotropic = false;
		}
	
		// Medium Quality
		if (i <= 0.5f) {
			if(Config.MyPlayer.InteriorHD){
				Config.MyPlayer.InteriorHD.SetActive(false);
				GlassCar.shader = Shader.Find("Legacy Shaders/Diffuse Fast");
			}
		}else{
			if(Config.MyPlayer.InteriorHD){
				Config.MyPlayer.InteriorHD.SetActive(true);
				GlassCar.shader = glassShader;
			}
		}
	
	
		// Terrain Quality
		foreach (Terrain T in allTerrain) {
			T.heightmapPixelError = PixelError;	
			T.basemapDistance = BaseMapDistance;	
			T.treeDistance = TreeDistance;
			T.treeBillboardDistance = TreeBillboard;
			T.treeCrossFadeLength = TreeFadeBillboard;					
			
			if (GrassDistance > 0) {
				T.detailObjectDensity = 1;
			} else {
				T.detailObjectDensity = 0;	
			}
			
			T.detailObjectDistance = GrassDistance;
		}
	
		// Objects
		Config. ObjectDistance = ObjectDistance;

		// Camera
		mainCamera.farClipPlane = CameraDistance;
		// The skybox cube is sized from the diagonal of a square whose side is half the far clip
		// distance, times 0.92, and squeezed by 0.8 on x; for a far plane of 800 that is 565.7 *
		// 0.92 = 520.4, giving a scale of 416.3, 520.4, 520.4.
		float Scale = Mathf.Sqrt((CameraDistance/2) * (CameraDistance/2) + (CameraDistance/2) * (CameraDistance/2)) * 0.92f;
		SkyboxCube.localScale = new Vector3(Scale * 0.8f, Scale, Scale);
	
		// Camera engine 
		if (i == 0) {
			mainCamera.renderingPath = RenderingPath.VertexLit;
		} else {
			mainCamera.renderingPath = RenderingPath.Forward;
		}	
	
		// Anisotropic
		if (Anisotropic) {
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Enable;	
		} else {
			QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;	
		}
	
		// Culling Distance
		CameraCullingSmall = Utils.QualityToV3(CameraCullingSmall_C);
		CameraCullingMedium = Utils.QualityToV3(CameraCullingMedium_C);
		CameraCullingLarge = Utils.QualityToV3(CameraCullingLarge_C);
		
		Camera mCam = Camera.main;
		// Unity reads one cull distance per layer from a 32-entry array and treats a zero entry as
		// the far clip plane, so only layers 13 to 15 are culled earlier; spherical culling
		// measures distance from the camera position.
		float[] CullingDistances = new float[32];
		CullingDistances[13] = CameraCullingSmall;
		CullingDistances[14] = CameraCullingMedium;
		CullingDistances[15] = CameraCullingLarge;

		mCam.layerCullDistances = CullingDistances;
		mCam.layerCullSpherical = true;
	
		// The amount follows where the player is, as the periodic check last found it.
		myFTS.amount = Mathf.RoundToInt(Utils.QualityToV3(isInCity ? FTSnbCarCity_C : FTSnbCarOffroad_C));
		myFTS.closerRange = Utils.QualityToV3(FTSdistImposter_C);
	}

}
