/*
 * Register gives EngineHost one builder per scene name, and a resource maker per path, so the
 * engine can build scenes and resources on demand. Each builder calls a partial method that is
 * written in its own scene file. The helpers below create named GameObjects, add components to
 * them, and wire UI buttons.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host {
	// The scenes and the resources the code loads. Each scene's builder creates what the code looks up or reads,
	// named as the code finds it, with the inspector values it uses and the buttons wired as the scene would.
	public static partial class Scenes {
		public static void Register () {
			EngineHost.RegisterScene ("Menu", BuildMenu);
			EngineHost.RegisterScene ("Garage", BuildGarage);
			EngineHost.RegisterScene ("City", BuildCity);
			RegisterResources ();
		}

		/// <summary>
		/// A partial method with no body anywhere is removed together with its calls, so its scene
		/// builds empty.
		/// </summary>
		static partial void MenuScene ();
		static partial void GarageScene ();
		static partial void CityScene ();
		static void BuildMenu () { MenuScene (); }
		static void BuildGarage () { GarageScene (); }
		static void BuildCity () { CityScene (); }

		static partial void MenuResources ();
		static partial void GarageResources ();
		static partial void CityResources ();
		static void RegisterResources () {
			Art ("MainGui", () => new GUISkin ());
			MenuResources ();
			GarageResources ();
			CityResources ();
		}

		// Helpers for the builders.
		public static void Art (string path, System.Func<Object> make) { EngineHost.RegisterResource (path, () => { Object o = make (); o.name = path.Substring (path.LastIndexOf ('/') + 1); return o; }); }
		/// <summary>
		/// Blank goes through Art, so "tex/Road" registers a 1x1 texture named "Road".
		/// </summary>
		public static void Blank (string path) { Art (path, () => new Texture2D (1, 1)); }
		/// <summary>
		/// Unlike Art, this does not rename the result, so the object keeps its Obj name, such as
		/// "Car3".
		/// </summary>
		public static void Prefab (string path, System.Func<GameObject> make) { EngineHost.RegisterResource (path, make); }

		public static GameObject Obj (string name, GameObject parent = null, params System.Type[] components) {
			var go = new GameObject (name, components);
			// With false, the child keeps its default local position, rotation and scale under the
			// parent.
			if (parent != null) go.transform.SetParent (parent.transform, false);
			return go;
		}
		public static T Add<T> (GameObject go) where T : Component { return go.AddComponent<T> (); }
		public static Text Label (string name, GameObject parent, string text = "") {
			Text t = Add<Text> (Obj (name, parent, typeof (RectTransform)));
			t.text = text;
			return t;
		}
		public static Image Picture (string name, GameObject parent) { return Add<Image> (Obj (name, parent, typeof (RectTransform))); }
		public static Button Press (string name, GameObject parent, UnityAction onClick) {
			Button b = Add<Button> (Obj (name, parent, typeof (RectTransform)));
			// A null action leaves a bare button that the caller can wire through the returned
			// value.
			if (onClick != null) b.onClick.AddListener (onClick);
			return b;
		}
	}
}
