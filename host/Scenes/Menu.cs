using UnityEngine;

namespace Host {
	// The "Menu" scene: the showroom car, the play buttons, the tips popups and the links.
	public static partial class Scenes {
		static partial void MenuScene () {
			Add<StartUp> (Obj ("StartUp")).FromInGame = false;

			GameObject showroom = Obj ("Showroom");
			GameObject car = Obj ("Car", showroom);
			CarMenu carMenu = Add<CarMenu> (car);
			carMenu.SmokeParticles = new [] { Add<ParticleSystem> (Obj ("Smoke0", car)), Add<ParticleSystem> (Obj ("Smoke1", car)) };
			Add<ManAnimMenu> (Obj ("Man", showroom, typeof (Animator)));

			GameObject canvas = Obj ("Canvas");
			ManageMenu menu = Add<ManageMenu> (canvas);
			Press ("Normal", canvas, menu.ToStandard);
			Press ("Drift", canvas, menu.ToRacer);

			OppoBtnClick links = Add<OppoBtnClick> (canvas);
			Press ("MoreGames", canvas, links.MoreGame);
			Press ("Privacy", canvas, links.yinsi);
			Press ("CustomerService", canvas, links.CCTS);

			// The health tips, shown by HWBtnClick.Start; their OK button hides them for the rest of the run.
			HWBtnClick health = Add<HWBtnClick> (canvas);
			health.tips = Obj ("HealthTips", canvas);
			Press ("HealthTipsOK", health.tips, health.ChangeIsOpen).onClick.AddListener (() => health.tips.SetActive (false));
			health.tips.SetActive (false);

			// The anti-addiction tip, shown at start; TimeTips shows it again 60 s after it is closed.
			TimeTips time = Add<TimeTips> (canvas);
			time.tipsGameObject = Obj ("PlayTimeTips", canvas);
			Press ("PlayTimeTipsOK", time.tipsGameObject, () => time.tipsGameObject.SetActive (false));

			// The rest reminder outlives the scene, with its own panel.
			TimerTips rest = Add<TimerTips> (Obj ("TimerTips"));
			rest.tp = Obj ("RestTips", rest.gameObject);
			Press ("RestTipsOK", rest.tp, rest.hidingTips);
			rest.tp.SetActive (false);
		}
	}
}
