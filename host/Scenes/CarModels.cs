using UnityEngine;

namespace Host {
	// The showroom car models `carModel/Car1..10` (the garage and the menu load them): CarInfo with the stats and the
	// unlock terms, a body with its material (and a mesh collider the paint brush hits), and four wheels, the rear ones
	// (2 and 3) being those the smoke sits behind.
	public static partial class Scenes {
		// acc, speed, handling, coins to unlock, days to wait (0: no time lock).
		static readonly int[,] carModels = {
			{ 40, 45, 55, 0, 0 },
			{ 50, 55, 60, 1500, 0 },
			{ 55, 60, 45, 0, 3 },
			{ 60, 55, 65, 3000, 0 },
			{ 65, 65, 60, 5000, 0 },
			{ 70, 75, 55, 0, 7 },
			{ 75, 70, 75, 8000, 0 },
			{ 80, 85, 70, 12000, 0 },
			{ 90, 90, 80, 20000, 0 },
			{ 100, 95, 90, 35000, 0 },
		};

		static void CarModels () {
			for (int i = 0; i < carModels.GetLength (0); i++) {
				int n = i;
				Prefab ("carModel/Car" + (n + 1), () => CarModel (n));
			}
		}

		static GameObject CarModel (int i) {
			GameObject car = Obj ("Car" + (i + 1));
			CarInfo info = Add<CarInfo> (car);
			info.ID = "car" + (i + 1);
			info.Acc100 = carModels [i, 0];
			info.Speed100 = carModels [i, 1];
			info.Hand100 = carModels [i, 2];
			info.StarToUnlock = carModels [i, 3];
			if (carModels [i, 4] > 0) {
				info.TimeToUnlock = true;
				info.TimeToUnlockDay = carModels [i, 4];
			}

			GameObject body = Obj ("Body", car);
			body.transform.localPosition = new Vector3 (0f, 0.7f, 0f);
			body.transform.localScale = new Vector3 (1.8f, 1.1f, 4.2f);
			info.MainTexture = new Material (Shader.Find ("Standard"));
			info.MainTexture.mainTexture = new Texture2D (1, 1);
			MeshRenderer renderer = Add<MeshRenderer> (body);
			renderer.sharedMaterials = new [] { new Material (info.MainTexture) };
			info.BodyRenderer = renderer;
			info.matIndex = 0;
			Add<MeshCollider> (body).sharedMesh = new Mesh ();

			info.wheels = new Transform [4];
			for (int w = 0; w < 4; w++) {
				GameObject wheel = Obj ("Wheel" + w, car);
				wheel.transform.localPosition = new Vector3 (w % 2 == 0 ? -0.8f : 0.8f, 0.35f, w < 2 ? 1.3f : -1.3f);
				info.wheels [w] = wheel.transform;
			}
			return car;
		}
	}
}
