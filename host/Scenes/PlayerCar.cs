using UnityEngine;

namespace Host {
	// The player's police car `car/Car1..10`, which StartUp instantiates as "Player" in the city: one build for every
	// number, with the body CarPhysics paints, four wheels for the tyres, the smoke, the light bar and siren, and the
	// input layers. Tagged "Player" on layer 8 (what the stars and triggers test).
	public static partial class Scenes {
		static void PlayerCars () {
			for (int i = 1; i <= 10; i++) {
				int n = i;
				Prefab ("car/Car" + n, () => PlayerCar (n));
			}
		}

		static GameObject PlayerCar (int n) {
			GameObject car = Obj ("Car" + n);
			car.tag = "Player";
			car.layer = 8;
			Add<Rigidbody> (car).mass = 1200f;
			Add<BoxCollider> (car).size = new Vector3 (2f, 1.5f, 4.5f);

			RCC_CarControllerV3 rcc = Add<RCC_CarControllerV3> (car);
			rcc.wheelModels = new Transform [4];
			for (int w = 0; w < 4; w++) {
				GameObject wheel = Obj ("Wheel" + w, car);
				wheel.transform.localPosition = new Vector3 (w % 2 == 0 ? -0.8f : 0.8f, 0.35f, w < 2 ? 1.3f : -1.3f);
				rcc.wheelModels [w] = wheel.transform;
			}
			rcc.wheelSmokes = new [] { Add<ParticleSystem> (Obj ("Smoke2", rcc.wheelModels [2].gameObject)), Add<ParticleSystem> (Obj ("Smoke3", rcc.wheelModels [3].gameObject)) };

			CarPhysics physics = Add<CarPhysics> (car);
			PlayerMove move = Add<PlayerMove> (car);
			// The shadow and the water spray under the car ("OmbrePlane" and "SlipWater" in the city).
			Add<Ombre> (car);

			GyroManage gyro = Add<GyroManage> (car);
			gyro.Gyrophare = Obj ("Gyrophare", car);
			gyro.Gyrophare.SetActive (false);
			gyro.Siren = Add<AudioSource> (car);

			CarInfoInGame info = Add<CarInfoInGame> (car);
			info.ID = "car" + n;
			GameObject body = Obj ("Body", car);
			MeshRenderer renderer = Add<MeshRenderer> (body);
			renderer.sharedMaterials = new [] { new Material (Shader.Find ("Standard")) };
			info.BodyRenderer = renderer;
			info.matIndex = 0;

			Add<InputClavier> (car);
			Add<InputGyro> (car);
			Add<InputTactil> (car);

			// Last, so the car's own parts are awake when it starts PlayerMove.
			PlayerMain main = Add<PlayerMain> (car);
			main.carPhysics = physics;
			main.playerMove = move;
			main.myGyro = gyro;
			main.InteriorHD = Obj ("InteriorHD", car);
			return car;
		}
	}
}
