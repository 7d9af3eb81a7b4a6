using UnityEngine;

namespace Host {
	// The city's world ("World"): the ground, the props the distance managers hide and show, the breakable props, the
	// car's shadow and spray, the siren effect, the cosmetic props, and the reset button. Laid out around the first
	// spawn spot (-319, 41, -985), the car facing +z.
	public static partial class Scenes {
		static partial void CityWorldResources ();
		static partial void CityWorldResources () {
			// ManageMission.NoFuelObj: the out-of-fuel overlay LoadingRefuel shows before the refuel screen.
			Prefab ("CityPrefabs/NoFuel", () => {
				GameObject go = Picture ("NoFuel", null).gameObject;
				Add<NoFuel> (go);
				return go;
			});
		}

		static partial void CityWorldScene () {
			cityMissionManager.NoFuelObj = (GameObject)Resources.Load ("CityPrefabs/NoFuel");
			GameObject world = Obj ("World");
			// The distance managers: ManageObject (camera against the DistanceObject* markers) and ManageLimit.
			Add<ManageObject> (world);
			ManageLimit limit = Add<ManageLimit> (world);
			limit.thisGameobject = Obj ("Limit", world);

			// The ground the shadow, the traffic and the wheels cast onto: layer 9, its top at y 40.
			GameObject ground = Obj ("Ground", world);
			ground.layer = 9;
			ground.transform.position = new Vector3 (0f, 39f, 0f);
			Add<BoxCollider> (ground).size = new Vector3 (6000f, 2f, 6000f);

			CityCulled (world);
			CityBreakables (world);
			CityCarEffects (world);
			CityCosmetics (world);

			// The "ResetObject" button reloads the scene.
			Add<ForcedReset> (Obj ("ResetButton", null, typeof (GUITexture)));
		}

		static GameObject Prop (string name, GameObject parent, float x, float y, float z, params System.Type[] components) {
			GameObject go = Obj (name, parent, components);
			go.transform.position = new Vector3 (x, y, z);
			return go;
		}

		static MeshRenderer Painted (GameObject go) {
			MeshRenderer r = Add<MeshRenderer> (go);
			r.sharedMaterial = new Material (Shader.Find ("Standard"));
			r.sharedMaterial.mainTexture = new Texture2D (1, 1);
			return r;
		}

		// What the distance managers hide past their distance: a tower (DistanceObject), a bench (DistanceObjectMini, a
		// third of the distance), a barrier (DistanceObjectTrack, its own distance), a mission sign (DistanceObjectMission)
		// and a block whose lamps ManageObjectDetail switches by the player's distance.
		static void CityCulled (GameObject world) {
			Add<DistanceObject> (Prop ("Tower", world, -340f, 41f, -474f));
			Add<DistanceObjectMini> (Prop ("Bench", world, -330f, 41f, -810f));
			Add<DistanceObjectTrack> (Prop ("Barrier", world, -300f, 41f, -700f)).DistanceMax = 300f;
			Add<DistanceObjectMission> (Prop ("MissionSign", world, -250f, 41f, -650f));

			ManageObjectDetail block = Add<ManageObjectDetail> (Prop ("Block", world, -200f, 41f, -600f));
			block.DistanceMult = 0.8f;
			block.allActive = new [] { Obj ("Lamp1", block.gameObject), Obj ("Lamp2", block.gameObject) };
		}

		// Props the car breaks: a cone that AddRigidbody turns into a body when the car drives through it, and a barrel
		// held kinematic (tag "RigidKine") that the car's hit and BeginKine free, then AddGravity pulls down.
		static void CityBreakables (GameObject world) {
			GameObject cone = Prop ("Cone", world, -319f, 41f, -978f);
			BoxCollider trigger = Add<BoxCollider> (cone);
			trigger.isTrigger = true;
			trigger.size = new Vector3 (0.5f, 1f, 0.5f);
			Add<AddRigidbody> (cone).Masse = 20f;

			GameObject barrel = Prop ("Barrel", world, -319f, 41f, -974f);
			barrel.tag = "RigidKine";
			Add<BoxCollider> (barrel).size = new Vector3 (0.8f, 1.2f, 0.8f);
			Rigidbody body = Add<Rigidbody> (barrel);
			body.mass = 60f;
			body.isKinematic = true;
			Add<BeginKine> (barrel);
			Add<AddGravity> (barrel);
		}

		// The car's shadow plane and water spray (Ombre on the car finds them), the siren effect that follows the player,
		// the sparks sound, and a follow view behind the siren effect.
		static void CityCarEffects (GameObject world) {
			Painted (Obj ("OmbrePlane", world));
			GameObject spray = Obj ("SlipWater", world, typeof (AudioSource));
			Add<ParticleSystem> (Obj ("RCCWheelSlipWaterL", spray));
			Add<ParticleSystem> (Obj ("RCCWheelSlipWaterR", spray));

			// FollowPlayer first, so its OnDisable still finds the particles when the scene is unloaded.
			GameObject siren = Obj ("SirenEffect", world, typeof (FollowPlayer), typeof (ParticleSystem), typeof (AudioSource));
			Add<SparksEffect> (Obj ("Sparks", world, typeof (AudioSource)));

			SmoothFollow follow = Add<SmoothFollow> (Obj ("FollowView", world));
			follow.target = siren.transform;
		}

		// The props that only animate.
		static void CityCosmetics (GameObject world) {
			// Sprites facing the camera.
			BillBoard tree = Add<BillBoard> (Prop ("TreeSprite", world, -330f, 41f, -940f));
			tree.SameSize = true;
			tree.ClampSize = new Vector2 (1f, 4f);
			Add<BillBoardY> (Prop ("SignSprite", world, -308f, 43f, -950f)).OffsetY = 180f;
			Add<BillboardLook> (Prop ("LampFlare", world, -310f, 46f, -930f));

			// The ad board held upright on the camera, and the camera's culling distances for the small, medium and large decor.
			GameObject adBoard = Obj ("AdContainer", cityCamera);
			adBoard.transform.localPosition = new Vector3 (0f, 2f, 10f);
			Add<KeepUpright> (adBoard);
			Add<CameraCulling> (cityCamera);

			// Things that turn.
			Add<GRCamRotate> (Prop ("Turntable", world, -290f, 40f, -900f));
			Add<rotate> (Prop ("Windmill", world, -360f, 60f, -880f)).axis = new Vector3 (0f, 0f, 45f);
			Add<RotationWheel> (Prop ("FerrisWheel", world, -380f, 70f, -850f));
			Add<RotationModel> (Prop ("HeliRotor", world, -270f, 52f, -860f)).speed = 800f;

			// Water and road markings that scroll.
			TextureAnimator river = Add<TextureAnimator> (Prop ("River", world, -420f, 40f, -900f));
			Painted (river.gameObject);
			river.Speed = new Vector2 (0.2f, 0f);
			TextureAnimatorCascade fall = Add<TextureAnimatorCascade> (Prop ("Waterfall", world, -430f, 55f, -880f));
			Painted (fall.gameObject);
			fall.Speed = new Vector2 (0.5f, 0f);
			fall.frameSkip = 2;
			TextureAnimatorLac lake = Add<TextureAnimatorLac> (Prop ("Lake", world, -450f, 40f, -950f));
			Painted (lake.gameObject);
			lake.Speed = new Vector2 (1f, 0.7f);
			lake.Amplitude = new Vector2 (0.02f, 0.03f);
			GameObject arrows = Prop ("RoadArrows", world, -319f, 40.05f, -920f);
			Add<MeshFilter> (arrows).sharedMesh = new Mesh ();
			Painted (arrows);
			Add<Velnotia.TextureBlock.TextureScroller> (arrows).offsetSpeed = 0.5f;

			// A sign whose arrow pulses through its sprites, and the garage sign's reminder animation.
			GameObject sign = Prop ("GarageSign", world, -300f, 44f, -940f);
			Add<Canvas> (sign);
			SpriteAnimator pulse = Add<SpriteAnimator> (sign);
			pulse.myImage = Picture ("Arrow", sign);
			pulse.allSprite = new [] { Icon ("arrow0"), Icon ("arrow1"), Icon ("arrow2") };
			pulse.TimeInterval = 0.25f;
			Add<BuyWarning> (Obj ("BuyWarning", sign, typeof (Animation))).Hz = 3f;

			// A beacon of falling rings.
			Beacon beacon = Add<Beacon> (Prop ("MarkerBeacon", world, -300f, 40f, -880f));
			beacon.minY = 40f;
			beacon.maxY = 55f;
			beacon.Speed = 5f;
			for (int i = 0; i < 3; i++)
				Add<BeaconRing> (Prop ("Ring" + i, beacon.gameObject, -300f, 42f + 5f * i, -880f));

			// A man on the phone by the road.
			Add<ManAnim> (Prop ("Man", world, -325f, 40f, -955f, typeof (Animator), typeof (AudioSource)));

			// Detail the low-end build drops at load, and smoke and dust that clear away.
			DetailShow detail = Add<DetailShow> (Obj ("DetailShow", world));
			detail.allGameObject = new [] { Prop ("HighDetail1", world, -340f, 41f, -930f), Prop ("HighDetail2", world, -300f, 41f, -930f) };
			Add<DestroyTime> (Prop ("Smoke", world, -319f, 41f, -990f, typeof (ParticleSystem)));
			Add<DestroyObject> (Prop ("Dust", world, -315f, 41f, -990f, typeof (ParticleSystem))).destroyTime = 2f;
			Add<AutoDesactive> (Prop ("Flash", world, -319f, 44f, -960f));

			// A parked car whose wheels WheelAlignment sets on the ground.
			GameObject parked = Prop ("ParkedCar", world, -327f, 40.6f, -945f);
			Add<Rigidbody> (parked).mass = 1000f;
			for (int w = 0; w < 4; w++) {
				Vector3 at = new Vector3 (w % 2 == 0 ? -0.8f : 0.8f, 0f, w < 2 ? 1.3f : -1.3f);
				GameObject col = Obj ("WheelCollider" + w, parked);
				col.transform.localPosition = at;
				WheelCollider wc = Add<WheelCollider> (col);
				wc.radius = 0.4f;
				GameObject mesh = Obj ("Wheel" + w, parked);
				mesh.transform.localPosition = at + Vector3.up;
				Add<WheelAlignment> (mesh).CorrespondingCollider = wc;
			}
		}
	}
}
