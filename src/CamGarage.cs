/*
 * Runs a car garage scene: the camera orbits the selected car model, cars swap with a
 * shrink-and-grow animation, and the camera eases to fixed viewpoints for the tire, smoke, buy and
 * paint screens. SelectCustumView sets StepView, records the camera's start pose and resets
 * countViewMove, and LateUpdate then moves the camera from that pose to the view's target.
 * updateCarInfo decides for each car whether it is playable, locked behind coins or locked behind
 * a countdown from first launch, and writes the playable choice to Config and PlayerPrefs. Update
 * handles drag input, the car-swap animation, the unlock countdown and the rear-wheel spin shown
 * with the smoke view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ProgressBar;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CamGarage : MonoBehaviour
{
	public AudioSource audioClic;
	public Material[] MatTransparent;

	[Header("Customization")] public Transform CustumView_Tire;
	public Transform CustumView_TireLook;
	public Transform CustumView_Smoke;
	public Transform CustumView_SmokeLook;
	public Transform CustumView_Buy;
	public Transform CustumView_BuyLook;

	public GameObject CanvasCAR;
	public GameObject CanvasTIRE;
	public GameObject CanvasSMOKE;
	public GameObject CanvasBUY;
	public GameObject CanvasPAINT;
	public GameObject CanvasADS;
	public GameObject CanvasMenu;

	public int StepView; //0=defaut, 1=Tire, 2=Smoke, 3=Buy, 4=Paint
	public AudioSource audioViewMove;
	public AudioSource audioSkidmark;
	public Button viewMoveCarBT;
	public Button viewMoveTireBT;
	public Button viewMoveSmokeBT;
	public Button viewMoveBuyBT;
	public Button viewMovePaintBT;

	public ParticleSystem[] SmokeParticles;
	public GameObject FPS;
	public AudioSource audioIAP;

	public PaintMenu myPainter;

	/// <summary>
	/// Rate of carCountScale in the swap animation; at 10 per second the swap ends after 0.15 s,
	/// when the count passes 1.5.
	/// </summary>
	float Speed = 10.0f;
	float DistanceDefault = 5.6f;
	int AngleDefault = 15;
	/// <summary>
	/// Limits rotateView.x in the default view; the paint view keeps the lower bound but allows up
	/// to 36.
	/// </summary>
	Vector2 pitchRange = new Vector2(-10.0f, 15.0f);
	Vector3 Target = new Vector3(0, 0.5f, 0.0f);

	/// <summary>
	/// Euler angles of the orbit around Target; Awake overrides y with 205 before the first frame.
	/// </summary>
	Vector3 rotateView = new Vector3(0, 45.0f, 0);
	/// <summary>
	/// Converts mouse pixels to degrees: a 100-pixel horizontal drag adds 10 degrees of yaw, while
	/// vertical drags are halved, so 100 pixels gives 5 degrees of pitch.
	/// </summary>
	float TOUCH_SCALE_FACTOR = 0.1f;
	/// <summary>
	/// Cleared while the mouse is held so the default view's automatic spin pauses during a drag.
	/// </summary>
	bool isRetourAngleNormal = true;
	/// <summary>
	/// Sign of the last horizontal drag, +1 or -1; the automatic spin continues in that direction.
	/// </summary>
	int lastSens = 1;

	/// <summary>
	/// Transition progress from 0 to π; starting at π means no transition runs on the first frames.
	/// </summary>
	float countViewMove = Mathf.PI;
	/// <summary>
	/// At 4 radians per second a full 0-to-π camera move takes about 0.79 s.
	/// </summary>
	float SpeedCamMove = 4;

	Vector3 viewStartPos;
	Quaternion viewStartRot;

	public float accRotateTire;
	/// <summary>
	/// Degrees the rear wheels turn each frame; Update only runs the spin while this is above zero.
	/// </summary>
	public float speedRotateTire;

	AdmobController admobController;

	//Action
	void Awake()
	{
		FPS.SetActive(Config.DEBUG);

		thisTransform = transform;

		CanvasCAR.SetActive(true);
		CanvasTIRE.SetActive(false);
		CanvasSMOKE.SetActive(false);
		CanvasBUY.SetActive(false);
		CanvasPAINT.SetActive(false);
		CanvasADS.SetActive(false);
		ActiveSmokeColor(false);

		audioClic = GameObject.Find("ClicButton").GetComponent<AudioSource>();

		// The first launch is stored as a string of elapsed seconds; the default "0" means nothing
		// is stored yet.
		string firstLaunchStr = PlayerPrefs.GetString("secfirstlaunch", "0");
		TimeFirstLaunch = Double.Parse(firstLaunchStr);
		if (TimeFirstLaunch == 0)
		{
			// Seconds elapsed from a fixed reference date; updateCarInfo measures the current time
			// from the same reference so the two can be subtracted.
			TimeFirstLaunch = (DateTime.UtcNow - new DateTime(2010, 1, 1)).TotalSeconds;
			PlayerPrefs.SetString("secfirstlaunch", TimeFirstLaunch.ToString());
			PlayerPrefs.Save();
		}

		rotateView.y = 205;
		// Kept so that leaving the paint view can restore this orbit angle.
		lastrotateView = rotateView;
		distance = DistanceDefault;
		// With AngleDefault 15, sin gives 0.259, so the vector is (0, 0.259, -1), which normalizes
		// to about (0, 0.25, -0.97); times 5.6 plus Target this puts normalCam near (0, 1.90,
		// -5.42).
		backwardUp = new Vector3(0.0f, Mathf.Sin(AngleDefault * Mathf.PI / 180), -1.0f);
		backwardUp = backwardUp.normalized;
		normalCam = Target + backwardUp * distance;

		gameobjectLockTime.SetActive(false);
		myPainter.myTexturePainter.gameObject.SetActive(false);
	}

	void Start()
	{
		if (!Config.muteAll)
		{
			AudioListener.pause = false;
		}

		RefreshCoinUI();

		// Config.CAR counts from 1 and the list from 0.
		currentCar = Config.CAR - 1;
		if (allCars[currentCar] == null)
		{
			// Only the selected car loads here; InstantiateOverTime fills the rest one frame
			// later.
			allCars[currentCar] = Instantiate(Resources.Load("carModel/Car" + (currentCar + 1))) as GameObject;
			allPoints[currentCar].sprite = pointOn;
		}

		updateCarInfo();

		StartCoroutine("InstantiateOverTime");

		admobController = null;
		if (GameObject.Find("Admob"))
		{
			admobController = (AdmobController) GameObject.Find("Admob").GetComponent(typeof(AdmobController));
			if (admobController && !Config.NOADS)
			{
				LoadAndDisplayInt();
			}
		}
	}

	IEnumerator InstantiateOverTime()
	{
		// Waiting one frame lets the selected car appear before the remaining models load; allCars
		// needs at least ten entries, and models load hidden from Car1 to Car10.
		yield return null;

		for (int i = 0; i < 10; i++)
		{
			if (allCars[i] == null)
			{
				GameObject tmpKoenigsegg = Instantiate(Resources.Load("carModel/Car" + (i + 1))) as GameObject;
				allCars[i] = tmpKoenigsegg;
				tmpKoenigsegg.SetActive(false);
			}
		}
	}

	void OnEnable()
	{
		// Resumes the music at the position clickBack saved before leaving the scene.
		GetComponent<AudioSource>().time = Config.AudioTime;
		if (!GetComponent<AudioSource>().isPlaying && !Config.muteMusic)
		{
			GetComponent<AudioSource>().Play();
		}
	}

	void OnApplicationPause(bool isPause)
	{
		if (!isPause)
		{
			// On resume, the listener is paused again if all sound is muted.
			if (Config.muteAll)
			{
				AudioListener.pause = true;
			}
		}
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape acts as the back button without a direct game start.
			clickBack(0);
		}
		else if (Input.GetMouseButtonDown(0) && !EventSystem.current.currentSelectedGameObject &&
		         (StepView == 0 || StepView == 4))
		{
			// A drag only starts when no UI element is selected and the default or paint view is
			// showing.
			demiTourOldX = Input.mousePosition.x;
			demiTourOldY = Input.mousePosition.y;
			previousX = demiTourOldX;
			previousY = demiTourOldY;
			leftClick = true;
			isRetourAngleNormal = false;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			leftClick = false;
			isRetourAngleNormal = true;
		}

		if (leftClick)
		{
			if ((StepView == 4 && !myPainter.myTexturePainter.isPainting) || StepView == 0)
			{
				float currentX = Input.mousePosition.x;
				// Horizontal mouse motion becomes yaw and vertical motion becomes pitch, despite
				// the variable names; vertical motion is negated before it reaches rotateView.x.
				float dY = currentX - previousX;
				float currentY = Input.mousePosition.y;
				float dX = currentY - previousY;

				// A previousY of zero is treated as having no earlier sample.
				if (previousY != 0)
				{
					RotateView(-dX * TOUCH_SCALE_FACTOR * 0.5f, dY * TOUCH_SCALE_FACTOR);
				}

				// The baseline moves each frame, so every delta covers one frame only.
				previousX = Input.mousePosition.x;
				previousY = Input.mousePosition.y;
			}
		}


		//decoupage moving car
		if (carStep == 1)
		{
			// After PreviousCar, the car at currentCar grows while the one at currentCar+1
			// shrinks. At a count of 0.25 the new car is at scale 0 and the old one at 0.75; at
			// 1.0 they are at 0.5 and 0; past 1.5 the swap ends and the old car is hidden.
			carCountScale += Time.deltaTime * Speed;
			if (carCountScale > 1.5f)
			{
				carStep = 0;
				allCars[currentCar].transform.localScale = Vector3.one;
				allCars[currentCar + 1].SetActive(false);
			}
			else
			{
				allCars[currentCar].transform.localScale = new Vector3(
					Mathf.Clamp01(carCountScale - 0.5f),
					Mathf.Clamp01(carCountScale - 0.5f),
					Mathf.Clamp01(carCountScale - 0.5f)
				);

				allCars[currentCar + 1].transform.localScale = new Vector3(
					Mathf.Clamp01(1 - carCountScale),
					Mathf.Clamp01(1 - carCountScale),
					Mathf.Clamp01(1 - carCountScale)
				);
			}
		}
		else if (carStep == 2)
		{
			// The same animation for NextCar, with the outgoing car at currentCar-1.
			carCountScale += Time.deltaTime * Speed;
			if (carCountScale > 1.5f)
			{
				carStep = 0;
				allCars[currentCar].transform.localScale = Vector3.one;
				allCars[currentCar - 1].SetActive(false);
			}
			else
			{
				allCars[currentCar].transform.localScale = new Vector3(
					Mathf.Clamp01(carCountScale - 0.5f),
					Mathf.Clamp01(carCountScale - 0.5f),
					Mathf.Clamp01(carCountScale - 0.5f)
				);

				allCars[currentCar - 1].transform.localScale = new Vector3(
					Mathf.Clamp01(1 - carCountScale),
					Mathf.Clamp01(1 - carCountScale),
					Mathf.Clamp01(1 - carCountScale)
				);
			}
		}

		if (CalculUnlockTime)
		{
			// The count moves in whole seconds.
			tmpCountSec += Time.deltaTime;
			if (tmpCountSec >= 1)
			{
				// Keeps the sub-second remainder so the countdown does not drift.
				tmpCountSec -= 1;
				TimeLeft--;
				// At zero the lock is checked again, as on viewing the car.
				if (TimeLeft <= 0) updateCarInfo();
			}

			TimeSpan t = TimeSpan.FromSeconds(TimeLeft);
			// TotalHours is not wrapped at a day, so 90061 seconds shows as "25h 01m 01s".
			txtTimeUnlock.text = string.Format("{0}h {1:D2}m {2:D2}s",
				(int) t.TotalHours,
				t.Minutes,
				t.Seconds);
		}

		if (speedRotateTire > 0)
		{
			// With acceleration 2 the speed rises by 20 per second and reaches the cap of 30 in
			// 1.5 s; the skid volume stays silent until the speed reaches 12 and is 0.6 at the
			// cap.
			speedRotateTire += accRotateTire * Time.deltaTime * 10;
			if (speedRotateTire > 30)
			{
				speedRotateTire = 30;
			}

			// A negative acceleration from ActiveSmokeColor(false) winds the spin down, and the
			// skid sound stops when it reaches zero.
			if (speedRotateTire < 0)
			{
				speedRotateTire = 0;
				audioSkidmark.Stop();
			}

			audioSkidmark.volume = Mathf.Clamp01(speedRotateTire / 30 - 0.4f);

			CarInfo tmpCar = allCars[currentCar].GetComponent<CarInfo>();

			// Only wheels 2 and 3 spin; SelectCustumView also places the smoke emitters at these
			// two wheels.
			tmpCar.wheels[2].Rotate(speedRotateTire, 0, 0);
			tmpCar.wheels[3].Rotate(speedRotateTire, 0, 0);
		}
	}

	public void AddCoin()
	{
		if (AdManager.instance != null)
		{
			// Coins are only granted and the label changed when an AdManager instance exists.
			AdManager.instance.AddCoin();
			CoinsUI.text = Config.COINS.ToString();
		}
	}

	public void PreviousCar()
	{
		audioClic.Play();
		// Input is ignored while a swap animation is running; the click sound still plays.
		if (carStep != 0)
		{
			return;
		}

		currentCar--;
		// The index stops at the first car rather than wrapping.
		if (currentCar < 0)
		{
			currentCar = 0;
		}
		else
		{
			if (allCars[currentCar] != null)
			{
				carStep = 1;
				carCountScale = 0;
				allCars[currentCar].SetActive(true);
				// The car starts at zero scale, and the carStep 1 branch of Update grows it.
				allCars[currentCar].transform.localScale = Vector3.zero;

				allPoints[currentCar].sprite = pointOn;
				allPoints[currentCar + 1].sprite = pointOff;

				updateCarInfo();
			}
		}
	}

	public void NextCar()
	{
		audioClic.Play();
		if (carStep != 0)
		{
			return;
		}

		currentCar++;
		if (currentCar >= allCars.Count)
		{
			currentCar = allCars.Count - 1;
		}
		else
		{
			if (allCars[currentCar] != null)
			{
				carStep = 2;
				carCountScale = 0;
				allCars[currentCar].SetActive(true);
				allCars[currentCar].transform.localScale = Vector3.zero;

				allPoints[currentCar].sprite = pointOn;
				allPoints[currentCar - 1].sprite = pointOff;

				updateCarInfo();
			}
		}
	}

	void updateCarInfo()
	{
		// CancelInvoke drops every pending Invoke on this behaviour, including a scheduled
		// HideADSCanvas.
		CancelInvoke();
		CalculUnlockTime = false;
		gameobjectLock.SetActive(false);
		gameobjectLockTime.SetActive(false);
		btPLAY.SetActive(false);
		btUNLOCK.SetActive(false);

		CarInfo info = allCars[currentCar].GetComponent<CarInfo>();

		progressAcc.Value = info.Acc100;
		progressSpeed.Value = info.Speed100;
		progressHand.Value = info.Hand100;
		txtStarU.text = Utils.FormatSpaceNumber(info.StarToUnlock);

		// A value of 1 under "iap-" plus the car ID, written by retourPurchaseOK, marks the car as
		// owned.
		int cariap = PlayerPrefs.GetInt("iap-" + info.ID, 0);

		// A time lock takes precedence: for such a car the coin price and the owned flag are not
		// checked.
		if (info.TimeToUnlock)
		{
			TimeNow = (DateTime.UtcNow - new DateTime(2010, 1, 1)).TotalSeconds;
			TimeLeft = TimeNow - TimeFirstLaunch;
			// With TimeToUnlockDay 3 the limit is 259200 s; after 100000 s since first launch,
			// TimeLeft becomes 159200 and the countdown starts.
			if (TimeLeft > info.TimeToUnlockDay * 86400)
			{
				CustumViewDisableBT(true);
				// Only an unlocked car becomes the saved selection; viewing a locked car leaves
				// Config.CAR at the last unlocked one.
				Config.CAR = currentCar + 1;
				PlayerPrefs.SetInt("car", Config.CAR);
				PlayerPrefs.Save();
				btPLAY.SetActive(true);
			}
			else
			{
				CustumViewDisableBT(false);
				TimeLeft = info.TimeToUnlockDay * 86400 - TimeLeft;
				CalculUnlockTime = true;
				tmpCountSec = 0;
				delayLockTimeTrue();
			}
		}
		else if (info.StarToUnlock == 0 || cariap == 1)
		{
			CustumViewDisableBT(true);
			Config.CAR = currentCar + 1;
			PlayerPrefs.SetInt("car", Config.CAR);
			PlayerPrefs.Save();
			btPLAY.SetActive(true);
		}
		else
		{
			CustumViewDisableBT(false);
			delayLockTrue();
			btUNLOCK.SetActive(true);
		}

		// Tires and the texture are applied again because each car model has its own wheels and
		// body renderer.
		ChangeTire(Config.TIRE);
		SetMainTexture();
	}

	void delayLockTrue()
	{
		gameobjectLock.SetActive(true);
	}

	void delayLockTimeTrue()
	{
		gameobjectLockTime.SetActive(true);
	}

	/// <summary>
	/// LateUpdate places the camera after Update has handled input. Transitions ease by (1 -
	/// cos(countViewMove)) / 2, which gives 0 at 0, 0.5 at π/2 and 1 at π.
	/// </summary>
	void LateUpdate()
	{
		switch (StepView)
		{
			case 0:
				// Default and paint transitions stop at 2.984513, where the ease factor is about
				// 0.994; countViewMove then jumps to π so the orbit branch takes over.
				if (countViewMove < 2.984513f)
				{
					distance = DistanceDefault;
					countViewMove += Time.deltaTime * SpeedCamMove;
					if (countViewMove >= 2.984513f)
					{
						countViewMove = Mathf.PI;
					}

					thisTransform.position =
						Vector3.Slerp(viewStartPos, normalCam, (-Mathf.Cos(countViewMove) + 1) / 2);

					Quaternion TmpEndRot = Quaternion.LookRotation(Target - normalCam);
					thisTransform.rotation =
						Quaternion.Lerp(viewStartRot, TmpEndRot, (-Mathf.Cos(countViewMove) + 1) / 2);
				}
				else
				{
					// While the mouse is up the camera spins 10 degrees per second in lastSens's
					// direction.
					if (isRetourAngleNormal)
					{
						rotateView.y += Time.deltaTime * 10 * lastSens;
					}

					currentRotation = Quaternion.Euler(rotateView.x, rotateView.y, rotateView.z);
					normalCam = Target + currentRotation * backwardUp * distance;
					thisTransform.position = normalCam;
					thisTransform.LookAt(Target);
				}

				break;
			case 1:
				if (countViewMove < Mathf.PI)
				{
					countViewMove += Time.deltaTime * SpeedCamMove;
					if (countViewMove >= Mathf.PI)
					{
						countViewMove = Mathf.PI;
						// The view buttons, disabled by SelectCustumView, return once the camera
						// arrives.
						CustumViewDisableBT(true);
					}

					thisTransform.position =
						Vector3.Slerp(viewStartPos, CustumView_Tire.position, (-Mathf.Cos(countViewMove) + 1) / 2);

					Quaternion TmpEndRot =
						Quaternion.LookRotation(CustumView_TireLook.position - CustumView_Tire.position);
					thisTransform.rotation =
						Quaternion.Lerp(viewStartRot, TmpEndRot, (-Mathf.Cos(countViewMove) + 1) / 2);
				}

				break;
			case 2:
				if (countViewMove < Mathf.PI)
				{
					countViewMove += Time.deltaTime * SpeedCamMove;
					if (countViewMove >= Mathf.PI)
					{
						countViewMove = Mathf.PI;
						CustumViewDisableBT(true);
					}

					thisTransform.position =
						Vector3.Slerp(viewStartPos, CustumView_Smoke.position, (-Mathf.Cos(countViewMove) + 1) / 2);

					Quaternion TmpEndRot = Quaternion.LookRotation(CustumView_SmokeLook.position -
					                                               CustumView_Smoke.position);
					thisTransform.rotation =
						Quaternion.Lerp(viewStartRot, TmpEndRot, (-Mathf.Cos(countViewMove) + 1) / 2);
				}

				break;
			case 3:
				if (countViewMove < Mathf.PI)
				{
					countViewMove += Time.deltaTime * SpeedCamMove;
					if (countViewMove >= Mathf.PI)
					{
						countViewMove = Mathf.PI;
						// In the buy view only the car-view button is enabled again.
						viewMoveCarBT.interactable = true;
					}

					thisTransform.position =
						Vector3.Slerp(viewStartPos, CustumView_Buy.position, (-Mathf.Cos(countViewMove) + 1) / 2);

					Quaternion TmpEndRot = Quaternion.LookRotation(CustumView_BuyLook.position - CustumView_Buy.position);
					thisTransform.rotation =
						Quaternion.Lerp(viewStartRot, TmpEndRot, (-Mathf.Cos(countViewMove) + 1) / 2);
				}

				break;
			case 4:
				if (countViewMove < 2.984513f)
				{
					countViewMove += Time.deltaTime * SpeedCamMove;
					if (countViewMove >= 2.984513f)
					{
						countViewMove = Mathf.PI;
					}

					// The target is recomputed from rotateView every frame, so a drag during the
					// move still steers it.
					currentRotation = Quaternion.Euler(rotateView.x, rotateView.y, rotateView.z);
					normalCam = Target + currentRotation * backwardUp * distance;
					thisTransform.position =
						Vector3.Slerp(viewStartPos, normalCam, (-Mathf.Cos(countViewMove) + 1) / 2);

					thisTransform.LookAt(Target);
				}
				else
				{
					currentRotation = Quaternion.Euler(rotateView.x, rotateView.y, rotateView.z);
					normalCam = Target + currentRotation * backwardUp * distance;
					thisTransform.position = normalCam;
					thisTransform.LookAt(Target);
				}

				break;
		}
	}

	Vector3 lastrotateView;

	void RotateView(float x, float y)
	{
		// Zero horizontal motion keeps the previous spin direction; yaw accumulates without a
		// bound.
		if (y > 0)
		{
			lastSens = 1;
		}
		else if (y < 0)
		{
			lastSens = -1;
		}

		rotateView += new Vector3(x, y, 0);
		if (StepView == 0)
		{
			rotateView.x = Mathf.Clamp(rotateView.x, pitchRange.x, pitchRange.y);
		}
		else
		{
			// The paint view allows looking down from higher, up to 36 degrees.
			rotateView.x = Mathf.Clamp(rotateView.x, pitchRange.x, 36);
		}
	}

	public void ShowAds()
	{
	}

	float previousX;
	float previousY;
	float demiTourOldY;
	float demiTourOldX;
	bool leftClick;
	float distance;

	Transform thisTransform;
	Vector3 normalCam;
	Quaternion currentRotation;
	Vector3 backwardUp;

	double TimeFirstLaunch;
	double TimeNow;
	double TimeLeft;
	bool CalculUnlockTime;
	float tmpCountSec;

	public List<GameObject> allCars;
	public int currentCar;
	int carStep;
	float carCountScale;

	public GameObject gameobjectLock;
	public GameObject gameobjectLockTime;
	public GameObject btPLAY;
	public GameObject btUNLOCK;

	public ProgressBarBehaviour progressAcc;
	public ProgressBarBehaviour progressSpeed;
	public ProgressBarBehaviour progressHand;

	public Text txtStarU;
	public Text txtTimeUnlock;
	public Text CoinsUI;

	public List<Image> allPoints;
	public Sprite pointOn;
	public Sprite pointOff;

	/// <summary>
	/// In the default view this leaves for the Menu scene and saves the music position for
	/// OnEnable; forceDirectPlay 1 raises Config.DirectStartGame. From any other view it returns to
	/// the default view.
	/// </summary>
	public void clickBack(int forceDirectPlay)
	{
		if (StepView == 0)
		{
			if (GetComponent<AudioSource>().isPlaying)
			{
				Config.AudioTime = GetComponent<AudioSource>().time;
			}

			GetComponent<AudioSource>().Stop();

			if (forceDirectPlay == 1)
			{
				if (AdManager.instance != null)
				{
					AdManager.instance.BtnClick();
				}

				Config.DirectStartGame = true;
			}
			else
			{
				Config.DirectStartGame = false;
			}

			SceneManager.LoadScene("Menu");
		}
		else
		{
			SelectCustumView(0);
		}
	}

	public void clickUnlockCar()
	{
		audioClic.Play();

		CarInfo info = allCars[currentCar].GetComponent<CarInfo>();
		// The price is paid in coins; the balance is saved after retourPurchaseOK marks the car
		// owned.
		if (Config.COINS >= info.StarToUnlock)
		{
			Config.COINS -= info.StarToUnlock;
			RefreshCoinUI();
			retourPurchaseOK(info.ID); //bypassing IAP
			PlayerPrefs.SetInt("coins", Config.COINS);
			PlayerPrefs.Save();

			Config.myToast.showToast("车辆解锁!");
			audioIAP.Play();
		}
		else
		{
			Config.myToast.showToast("你没有足够的金币");
			// Without enough coins the buy view opens.
			SelectCustumView(3);
		}
	}

	public void clickUpdateGame()
	{
		audioClic.Play();
		Application.OpenURL("market://details?id=" + Config.BundleID);
	}

	public void RefreshCoinUI()
	{
		CoinsUI.text = Utils.FormatSpaceNumber(Config.COINS);
	}

	public void RetourIAP()
	{
		RefreshCoinUI();
		audioIAP.Play();
		SelectCustumView(0);
	}

	/// <summary>
	/// Marks the SKU as owned, selects the current car and refreshes the lock state; updateCarInfo
	/// only honours the flag for cars without a time lock.
	/// </summary>
	public void retourPurchaseOK(string sku)
	{
		Config.CAR = currentCar + 1;
		PlayerPrefs.SetInt("car", Config.CAR);
		PlayerPrefs.SetInt("iap-" + sku, 1);
		PlayerPrefs.Save();

		updateCarInfo();
	}

	public void SetColorCar(Color color)
	{
	}

	//Bouton behaviour

	public void CustumCarBT()
	{
		SelectCustumView(0);
	}

	public void CustumTireBT()
	{
		SelectCustumView(1);
	}

	public void CustumSmokeBT()
	{
		SelectCustumView(2);
	}

	public void CustumBuyBT()
	{
		SelectCustumView(3);
	}

	public void CustumPaintBT()
	{
		SelectCustumView(4);
	}

	/// <summary>
	/// A request for the current view is ignored. Otherwise all canvases hide, the camera's pose is
	/// recorded as the start of the move and countViewMove resets so LateUpdate animates; the view
	/// buttons stay disabled until the move finishes.
	/// </summary>
	public void SelectCustumView(int step)
	{
		if (step == StepView)
		{
			return;
		}

		audioClic.Play();
		audioViewMove.Play();
		StepView = step;

		CanvasCAR.SetActive(false);
		CanvasTIRE.SetActive(false);
		CanvasSMOKE.SetActive(false);
		CanvasBUY.SetActive(false);
		CanvasPAINT.SetActive(false);
		CanvasADS.SetActive(false);
		CanvasMenu.SetActive(true);

		countViewMove = 0;
		viewStartPos = thisTransform.position;
		viewStartRot = thisTransform.rotation;

		CustumViewDisableBT(false);
		ActiveSmokeColor(false);
		// The smoke colour and the tire from Config are applied again on every view change.
		ChangeSmokeColor(Config.COLORSMOKE);
		ChangeTire(Config.TIRE);

		if (StepView == 0)
		{
			distance = DistanceDefault;
			// Restores the orbit saved on entering the paint view.
			rotateView = lastrotateView;

			currentRotation = Quaternion.Euler(rotateView.x, rotateView.y, rotateView.z);
			normalCam = Target + currentRotation * backwardUp * distance;

			updateCarInfo();
			CanvasCAR.SetActive(true);
		}
		else if (StepView == 1)
		{
			CanvasTIRE.SetActive(true);
		}
		else if (StepView == 2)
		{
			CanvasSMOKE.SetActive(true);
			ActiveSmokeColor(true);

			CarInfo tmpCar = allCars[currentCar].GetComponent<CarInfo>();
			// The smoke emitters sit 0.2 units behind the two rear wheels.
			SmokeParticles[0].transform.position = tmpCar.wheels[2].position + Vector3.back * 0.2f;
			SmokeParticles[1].transform.position = tmpCar.wheels[3].position + Vector3.back * 0.2f;
		}
		else if (StepView == 3)
		{
			CanvasBUY.SetActive(true);
		}
		else if (StepView == 4)
		{
			// The paint view saves the orbit, then uses a fixed angle and the closer distance 4.8.
			lastrotateView = rotateView;
			rotateView = new Vector3(5.0f, -140, 0f);
			distance = 4.8f;
			CanvasPAINT.SetActive(true);
			myPainter.BeginPaint();
		}
	}

	void CustumViewDisableBT(bool yes)
	{
		// The buy button is not part of this group.
		viewMoveCarBT.interactable = yes;
		viewMoveTireBT.interactable = yes;
		viewMoveSmokeBT.interactable = yes;
		viewMovePaintBT.interactable = yes;
	}

	public void ActiveSmokeColor(bool yes)
	{
		if (yes)
		{
			// A start speed of 0.1 opens Update's speed > 0 gate; turning the smoke off only sets
			// a negative acceleration, so the spin decays.
			accRotateTire = 2;
			speedRotateTire = 0.1f;
			audioSkidmark.Play();
		}
		else
		{
			accRotateTire = -2;
		}

		for (int i = 0; i < SmokeParticles.Length; i++)
		{
			SmokeParticles[i].EnableEmission(yes);
		}
	}

	public void ChangeSmokeColor(Color smokecolor)
	{
		for (int i = 0; i < SmokeParticles.Length; i++)
		{
			var main = SmokeParticles[i].main;
			// Each emitter starts particles at a random colour between the chosen one and a darker
			// shade of it.
			main.startColor = Utils.RandomFrom2Color(smokecolor, Utils.DarkFromColor(smokecolor, 0.35f));
		}
	}

	public void ChangeTire(int tire)
	{
		CarInfo tmpCar = allCars[currentCar].GetComponent<CarInfo>();
		// Existing tires are removed and a fresh Tire prefab is added to each wheel; Destroy takes
		// effect at the end of the frame, so childCount stays steady during the loop.
		foreach (Transform wheel in tmpCar.wheels)
		{
			if (wheel.childCount > 0)
			{
				for (int i = 0; i < wheel.childCount; i++)
				{
					Destroy(wheel.GetChild(i).gameObject);
				}
			}

			GameObject tmpnextTire = Instantiate(Resources.Load("tire/Tire" + tire), wheel) as GameObject;
			// Wheels with a positive local x get the tire mirrored on its x axis.
			if (wheel.localPosition.x > 0)
			{
				tmpnextTire.transform.localScale = new Vector3(
					tmpnextTire.transform.localScale.x * -1,
					tmpnextTire.transform.localScale.y,
					tmpnextTire.transform.localScale.z
				);
			}
		}
	}

	public void SetMainTexture()
	{
		CarInfo info = allCars[currentCar].GetComponent<CarInfo>();

		// A painted texture saved as a JPG named by the car ID in persistent data replaces the
		// stock body texture.
		String pathToFile = Application.persistentDataPath + "/" + info.ID + ".jpg";
		if (System.IO.File.Exists(pathToFile))
		{
			byte[] byteArray = System.IO.File.ReadAllBytes(pathToFile);

			Texture2D paintedTexture =
				new Texture2D(1024, 1024, TextureFormat.RGB24,
					false);
			// LoadImage resizes the texture to the image's own size, so 1024 only sets the
			// starting size.
			paintedTexture.LoadImage(byteArray);
			paintedTexture.Compress(false);
			paintedTexture.Apply();

			// A texture loaded here before is replaced; the stock texture and the paint canvas stay.
			Texture oldTexture = info.BodyRenderer.materials[info.matIndex].mainTexture;
			if (oldTexture is Texture2D && oldTexture != info.MainTexture.mainTexture) Destroy(oldTexture);
			info.BodyRenderer.materials[info.matIndex].mainTexture = paintedTexture;

			if (Config.DEBUG)
			{
				Debug.Log("Load texture from Disk");
			}
		}
		else
		{
			// Without a saved file the stock texture is restored.
			info.BodyRenderer.materials[info.matIndex].mainTexture = info.MainTexture.mainTexture;
		}


		// The reflection cubemap index is stored per car and copied into the global "renderer"
		// key.
		Config.RENDERER = PlayerPrefs.GetInt("renderer-" + info.ID, 0);

		PlayerPrefs.SetInt("renderer", Config.RENDERER);
		PlayerPrefs.Save();
		info.BodyRenderer.materials[info.matIndex].SetTexture("_Cube",
			(Texture) Resources.Load("renderer/cuberenderer" + Config.RENDERER));
	}

	public void OnClickRate()
	{
		// Only the first rate click plays the IAP feedback; every click opens the store page.
		if (PlayerPrefs.GetInt("already_rate", 0) == 0)
		{
			PlayerPrefs.SetInt("already_rate", 1);
			PlayerPrefs.Save();
			RetourIAP();
		}

		Application.OpenURL("market://details?id=" + Config.BundleID);
	}

	void LoadAndDisplayInt()
	{
		if (admobController != null)
		{
			// With PubHz 3, an interstitial is shown when the counter is 1, 4, 7 and so on. If
			// none is loaded at that point, the counter stays put so the next visit tries again,
			// while a load is requested.
			if (Config.nbMissionMenu % Config.PubHz == 1)
			{
				if (admobController.isInterstitielLoaded())
				{
					Config.nbMissionMenu++;
					ShowADSCanvas();
					admobController.showInterstitial();
				}
				else
				{
					admobController.loadInterstitial();
				}
			}
			else
			{
				if (!admobController.isInterstitielLoaded())
				{
					admobController.loadInterstitial();
				}

				Config.nbMissionMenu++;
			}
		}
	}

	void ShowADSCanvas()
	{
		// The garage UI is hidden for 0.2 s while the interstitial starts.
		CanvasADS.SetActive(true);
		CanvasCAR.SetActive(false);
		CanvasMenu.SetActive(false);

		Invoke("HideADSCanvas", 0.2f);
	}

	void HideADSCanvas()
	{
		CanvasADS.SetActive(false);
		CanvasCAR.SetActive(true);
		CanvasMenu.SetActive(true);
	}
}
