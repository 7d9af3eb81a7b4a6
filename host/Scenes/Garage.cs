/*
 * Builds the garage scene from code. GarageResources registers several prefabs under their
 * resource paths: the car models, the painter's brush, decal and repaint entities, and the
 * OneDecal button. GarageScene then creates the start-up and event objects, the camera with
 * CamGarage, and one canvas per view wired to CamGarage's handlers. It also builds the tyre, smoke
 * and paint menus, the TexturePainter below the camera spots, and the toast. The tables below feed
 * the menu loops by index, so every table in a group must be at least as long as the one its loop
 * counts over. GarageScene reads OneDecal back through Resources.Load, using the path
 * GarageResources registers.
 */
using System.Collections.Generic;
using ProgressBar;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host {
	// The "Garage" scene: CamGarage on the camera with its canvases (car, tyres, smoke, buy, paint, ads, menu bar),
	// the painter, the toast, and the prefabs the garage loads (car models, paint brushes).
	public static partial class Scenes {
		// Prices of tyres tire/Tire0..5.
		static readonly int[] garageTirePrices = { 0, 0, 800, 1500, 2500, 4000 };
		/// <summary>
		/// The smoke tables are read in parallel by index: the smoke loop counts smokeColors, names
		/// row i from smokeNames [i] and prices it from smokePrices [i]. All three must keep the
		/// same order and at least as many entries as smokeColors. The first two colours cost
		/// nothing.
		/// </summary>
		static readonly string[] smokeNames = { "White", "Grey", "Red", "Blue", "Green", "Yellow" };
		static readonly Color[] smokeColors = { Color.white, new Color (0.4f, 0.4f, 0.4f), Color.red, new Color (0f, 0f, 1f), new Color (0f, 1f, 0f), Color.yellow };
		static readonly int[] smokePrices = { 0, 0, 600, 1000, 1500, 2500 };
		/// <summary>
		/// The paint tables pair by index too: the colour loop counts paintColors and names button
		/// i from paintNames [i], e.g. index 3 gives "ColorBlue" setting (0, 0, 1).
		/// </summary>
		static readonly string[] paintNames = { "White", "Black", "Red", "Blue", "Yellow" };
		static readonly Color[] paintColors = { Color.white, Color.black, Color.red, new Color (0f, 0f, 1f), Color.yellow };
		const int garageRenderers = 4;	// renderer/cuberenderer0..3
		/// <summary>
		/// Number of decal sprites made for the paint menu; they are named from 1, so slot 0 holds
		/// "decal1" and slot 5 "decal6".
		/// </summary>
		const int garageDecals = 6;

		static partial void GarageResources () {
			CarModels ();
			// Each painter entity is a bare object holding only a SpriteRenderer.
			Prefab ("TexturePainter-Instances/BrushEntity", () => Obj ("BrushEntity", null, typeof (SpriteRenderer)));
			Prefab ("TexturePainter-Instances/DecalEntity", () => Obj ("DecalEntity", null, typeof (SpriteRenderer)));
			Prefab ("TexturePainter-Instances/RepaintEntity", () => Obj ("RepaintEntity", null, typeof (SpriteRenderer)));
			// PaintMenu.DecalPrefab, a prefab the scene refers to (no resource path in the game).
			Prefab ("GaragePrefabs/OneDecal", () => {
				// The decal button's click goes to OneDecal.OnClickDecal on the same object, and
				// imgDecal is its child image.
				Button b = Press ("Decal", null, null);
				OneDecal decal = Add<OneDecal> (b.gameObject);
				decal.imgDecal = Picture ("DecalImage", b.gameObject);
				b.onClick.AddListener (decal.OnClickDecal);
				return b.gameObject;
			});
		}

		/// <summary>
		/// A named placeholder sprite: a 1x1 texture, a rect covering all of it and a centred
		/// pivot. Only the name tells one icon from another, e.g. "pointOn" and "pointOff".
		/// </summary>
		static Sprite Icon (string name) {
			Sprite s = Sprite.Create (new Texture2D (1, 1), new Rect (0f, 0f, 1f, 1f), new Vector2 (0.5f, 0.5f));
			s.name = name;
			return s;
		}

		/// <summary>
		/// A root-level marker at a world position; the garage uses them in pairs, a place for the
		/// camera and the point it looks at.
		/// </summary>
		static Transform Spot (string name, float x, float y, float z) {
			GameObject go = Obj (name);
			go.transform.position = new Vector3 (x, y, z);
			return go.transform;
		}

		/// <summary>
		/// A progress bar is a Picture with ProgressBarBehaviour added on the same object.
		/// </summary>
		static ProgressBarBehaviour Bar (string name, GameObject parent) {
			GameObject go = Picture (name, parent).gameObject;
			return Add<ProgressBarBehaviour> (go);
		}

		/// <summary>
		/// The slider's new value is dropped: changed takes no argument, so the handler receives no
		/// value from the event.
		/// </summary>
		static Slider Slide (string name, GameObject parent, float min, float max, UnityEngine.Events.UnityAction changed) {
			Slider s = Add<Slider> (Obj (name, parent, typeof (RectTransform)));
			s.minValue = min;
			s.maxValue = max;
			s.onValueChanged.AddListener (v => changed ());
			return s;
		}

		/// <summary>
		/// A menu row at height y; the tyre and smoke loops pass 600 - 80 i, so row 0 sits at 600
		/// and row 5 at 200.
		/// </summary>
		static GameObject Row (string name, GameObject parent, float y) {
			GameObject go = Obj (name, parent, typeof (RectTransform));
			go.transform.position = new Vector3 (0f, y, 0f);
			return go;
		}

		static partial void GarageScene () {
			Add<StartUp> (Obj ("StartUp")).FromInGame = false;
			Add<EventSystem> (Obj ("EventSystem"));

			// The camera: CamGarage, the music, and the effect sounds.
			GameObject cam = Obj ("Main Camera", null, typeof (Camera), typeof (AudioSource));
			cam.tag = "MainCamera";
			CamGarage g = Add<CamGarage> (cam);
			g.audioViewMove = Add<AudioSource> (Obj ("AudioViewMove", cam));
			g.audioSkidmark = Add<AudioSource> (Obj ("AudioSkidmark", cam));
			g.audioIAP = Add<AudioSource> (Obj ("AudioIAP", cam));
			// Custom views for the tyre, smoke and buy screens, each a camera position followed by
			// its look point.
			g.CustumView_Tire = Spot ("CamTire", -2.6f, 0.8f, 2.6f);
			g.CustumView_TireLook = Spot ("CamTireLook", -0.8f, 0.35f, 1.3f);
			g.CustumView_Smoke = Spot ("CamSmoke", 1.5f, 1.2f, -5.5f);
			g.CustumView_SmokeLook = Spot ("CamSmokeLook", 0f, 0.4f, -1.3f);
			g.CustumView_Buy = Spot ("CamBuy", 0f, 2.5f, 7f);
			g.CustumView_BuyLook = Spot ("CamBuyLook", 0f, 0.5f, 0f);
			g.SmokeParticles = new [] { Add<ParticleSystem> (Obj ("Smoke0")), Add<ParticleSystem> (Obj ("Smoke1")) };
			g.FPS = Obj ("FPS");
			// Ten slots that start null: the list's Count is 10, not 0.
			g.allCars = new List<GameObject> (new GameObject [10]);

			// The bar over every view: coins, the view buttons and back.
			GameObject menu = Obj ("CanvasMenu", null, typeof (Canvas));
			g.CanvasMenu = menu;
			g.CoinsUI = Label ("Coins", menu);
			g.viewMoveCarBT = Press ("ViewCar", menu, g.CustumCarBT);
			g.viewMoveTireBT = Press ("ViewTire", menu, g.CustumTireBT);
			g.viewMoveSmokeBT = Press ("ViewSmoke", menu, g.CustumSmokeBT);
			g.viewMoveBuyBT = Press ("ViewBuy", menu, g.CustumBuyBT);
			g.viewMovePaintBT = Press ("ViewPaint", menu, g.CustumPaintBT);
			// Back and Play both call clickBack, Back with 0 and Play with 1.
			Press ("Back", menu, () => g.clickBack (0));

			// The car view: browse, stats, lock, unlock and play.
			GameObject car = Obj ("CanvasCAR", null, typeof (Canvas));
			g.CanvasCAR = car;
			Press ("Previous", car, g.PreviousCar);
			Press ("Next", car, g.NextCar);
			g.progressAcc = Bar ("Acceleration", car);
			g.progressSpeed = Bar ("Speed", car);
			g.progressHand = Bar ("Handling", car);
			g.gameobjectLock = Picture ("Lock", car).gameObject;
			g.gameobjectLockTime = Obj ("LockTime", car, typeof (RectTransform));
			g.txtTimeUnlock = Label ("TimeUnlock", g.gameobjectLockTime);
			g.btUNLOCK = Press ("Unlock", car, g.clickUnlockCar).gameObject;
			g.txtStarU = Label ("Price", g.btUNLOCK);
			g.btPLAY = Press ("Play", car, () => g.clickBack (1)).gameObject;
			g.pointOn = Icon ("pointOn");
			g.pointOff = Icon ("pointOff");
			GameObject points = Obj ("Points", car, typeof (RectTransform));
			g.allPoints = new List<Image> ();
			// Ten indicator images, Point1 to Point10, each starting on pointOff.
			for (int i = 0; i < 10; i++) {
				Image p = Picture ("Point" + (i + 1), points);
				p.sprite = g.pointOff;
				g.allPoints.Add (p);
			}

			// Tyres.
			GameObject tires = Obj ("CanvasTIRE", null, typeof (Canvas));
			g.CanvasTIRE = tires;
			TireMenu tm = Add<TireMenu> (tires);
			tm.myGarage = g;
			tm.allTires = new TireOne [garageTirePrices.Length];
			for (int i = 0; i < garageTirePrices.Length; i++) {
				// Copy the index: the lambda captures a variable, and a for loop's i is one
				// variable shared by all passes. Without n, every tyre button would call
				// OnClickTire (6).
				int n = i;
				GameObject row = Row ("Tire" + i, tires, 600f - 80f * i);
				Add<Button> (row).onClick.AddListener (() => tm.OnClickTire (n));
				TireOne one = Add<TireOne> (row);
				one.ID = i;
				// Tyre i costs garageTirePrices [i], e.g. Tire3 costs 1500.
				one.CoinNeeded = garageTirePrices [i];
				one.goPrice = Obj ("Price", row, typeof (RectTransform));
				one.txtPrice = Label ("PriceText", one.goPrice);
				tm.allTires [i] = one;
			}
			tm.UnlockBT = Press ("UnlockTire", tires, tm.OnClickUnlockBT).gameObject;
			tm.BuyBT = Obj ("BuyTire", tires, typeof (RectTransform));

			// Tyre-smoke colours.
			GameObject smoke = Obj ("CanvasSMOKE", null, typeof (Canvas));
			g.CanvasSMOKE = smoke;
			SmokeMenu sm = Add<SmokeMenu> (smoke);
			sm.myGarage = g;
			sm.allColors = new SmokeColorOne [smokeColors.Length];
			for (int i = 0; i < smokeColors.Length; i++) {
				// As for the tyres, n gives each colour button its own index.
				int n = i;
				GameObject row = Row ("Smoke" + smokeNames [i], smoke, 600f - 80f * i);
				Add<Button> (row).onClick.AddListener (() => sm.OnClickColor (n));
				SmokeColorOne one = Add<SmokeColorOne> (row);
				one.ID = i;
				one.SmokeColor = smokeColors [i];
				one.CoinNeeded = smokePrices [i];
				one.goPrice = Obj ("Price", row, typeof (RectTransform));
				one.txtPrice = Label ("PriceText", one.goPrice);
				sm.allColors [i] = one;
			}
			sm.UnlockBT = Press ("UnlockSmoke", smoke, sm.OnClickUnlockBT).gameObject;
			sm.BuyBT = Obj ("BuySmoke", smoke, typeof (RectTransform));

			// Coins: rate, update, an ad.
			GameObject buy = Obj ("CanvasBUY", null, typeof (Canvas));
			g.CanvasBUY = buy;
			Add<BuyMenu> (buy).RatePanel = Press ("Rate", buy, g.OnClickRate);
			Press ("UpdateGame", buy, g.clickUpdateGame);
			Press ("AdCoins", buy, g.AddCoin);

			g.CanvasADS = Obj ("CanvasADS", null, typeof (Canvas));

			// Paint: the menu "PAINT" and the painter with its canvas camera.
			GameObject paintCanvas = Obj ("CanvasPAINT", null, typeof (Canvas));
			g.CanvasPAINT = paintCanvas;
			GameObject paint = Obj ("PAINT", paintCanvas, typeof (RectTransform));
			PaintMenu pm = Add<PaintMenu> (paint);
			g.myPainter = pm;
			pm.myGarage = g;
			pm.allRectDecal = new List<RectTransform> ();
			pm.txtSelectTool = Label ("Tool", paint);
			pm.flecheLeft = Press ("ToolLeft", paint, () => pm.OnClickSelectTool (-1)).gameObject;
			pm.flecheRight = Press ("ToolRight", paint, () => pm.OnClickSelectTool (1)).gameObject;
			Press ("Undo", paint, pm.OnUndo);
			Press ("Reset", paint, pm.ResetTexture);
			Press ("Save", paint, pm.SaveTexture);
			pm.ColorPicker = Obj ("ColorPicker", paint, typeof (RectTransform));
			for (int i = 0; i < paintColors.Length; i++) {
				// c is a fresh variable each pass, so each button sets its own colour rather than
				// the last one read.
				Color c = paintColors [i];
				Press ("Color" + paintNames [i], pm.ColorPicker, () => pm.SetColorPick (c));
			}
			pm.toolPaint = Obj ("ToolPaint", paint, typeof (RectTransform));
			pm.BrushColor = Picture ("BrushColor", pm.toolPaint);
			pm.BrushSize = Slide ("BrushSize", pm.toolPaint, 0.05f, 1f, pm.OnBrushSizeChanged);
			pm.toolDecal = Obj ("ToolDecal", paint, typeof (RectTransform));
			GameObject content = Obj ("DecalContent", pm.toolDecal, typeof (RectTransform));
			pm.ScrollContent = content.transform;
			// The same transform serves as ScrollContent and, cast, as ScrollContentSize. The cast
			// holds because the object was made with a RectTransform, which replaces its plain
			// Transform.
			pm.ScrollContentSize = (RectTransform)content.transform;
			// Loaded from the path GarageResources registers OneDecal under.
			pm.DecalPrefab = (GameObject)Resources.Load ("GaragePrefabs/OneDecal");
			pm.allDecals = new Sprite [garageDecals];
			for (int i = 0; i < garageDecals; i++) pm.allDecals [i] = Icon ("decal" + (i + 1));
			pm.SelectSprite = Picture ("DecalSelected", pm.toolDecal).rectTransform;
			pm.DecalRotation = Slide ("DecalRotation", pm.toolDecal, 0f, 360f, pm.OnDecalRotationChanged);
			pm.DecalSize = Slide ("DecalSize", pm.toolDecal, 0.1f, 10f, pm.OnDecalSizeChanged);
			pm.toolRender = Obj ("ToolRender", paint, typeof (RectTransform));
			for (int i = 0; i < garageRenderers; i++) {
				// Render buttons 0 to 3 match renderer/cuberenderer0..3 by index, again through a
				// copied n.
				int n = i;
				Press ("Render" + i, pm.toolRender, () => pm.OnCickRenderMaterial (n));
			}
			pm.toolRepaint = Obj ("ToolRepaint", paint, typeof (RectTransform));
			pm.RepaintColor = Picture ("RepaintColor", pm.toolRepaint);

			GameObject tp = Obj ("TexturePainter");
			// The painter stands at y -50, below all the camera spots, which lie between y 0.35
			// and 2.5.
			tp.transform.position = new Vector3 (0f, -50f, 0f);
			TexturePainter painter = Add<TexturePainter> (tp);
			pm.myTexturePainter = painter;
			painter.sceneCamera = cam.GetComponent<Camera> ();
			// The canvas camera draws into this 256x256 texture with a 24-bit depth buffer. An
			// orthographic size of 0.5 makes its view one world unit high.
			painter.canvasTexture = new RenderTexture (256, 256, 24);
			painter.canvasCam = Add<Camera> (Obj ("CanvasCamera", tp));
			painter.canvasCam.orthographic = true;
			painter.canvasCam.orthographicSize = 0.5f;
			painter.canvasCam.targetTexture = painter.canvasTexture;
			painter.brushContainer = Obj ("BrushContainer", tp);
			painter.brushCursor = Obj ("BrushCursor", tp, typeof (SpriteRenderer));
			painter.cursorPaint = Icon ("cursorPaint");
			painter.cursorDecal = Icon ("cursorDecal");
			painter.baseMaterial = new Material (Shader.Find ("Unlit/Texture"));

			// The toast over every view.
			GameObject toast = Obj ("Toast", null, typeof (Canvas));
			// The toast's text is a child label of its canvas.
			Add<Toast> (toast);
			Label ("ToastText", toast);
		}
	}
}
