// The game's scenes, built in code as the Unity scene files would hold them: every field the scripts read
// is wired to an object carrying the components they fetch. Art is blank. The builders run while the
// engine holds back Awake, so wiring happens before any script runs.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	public static partial class Scenes
	{
		public static void RegisterAll()
		{
			Engine.RegisterScene("start", BuildStart);
			Engine.RegisterScene("scene_manager", BuildSceneManager);
			RegisterStory();
			RegisterEndings();
			RegisterStage();
		}

		static void BuildStart()
		{
			Obj("StartSceneManager").AddComponent<StartSceneManager>();
			Obj("LevelManager").AddComponent<LevelManager>();
			var ga = Obj("GoogleAnalytics").AddComponent<GoogleAnalytics>();
			ga.profileId = "UA-00000000-1";
			ga.appname = "tap-game";
			ga.appversion = Define.BUNDLE_VERSION;
			Obj("AdIdInitter").AddComponent<AdIdInitter>();
		}

		static void BuildSceneManager()
		{
			Obj("LevelManager").AddComponent<LevelManager>();
			Obj("SceneManager").AddComponent<SceneManager>();
		}

		// ---- helpers shared by the scene builders ----

		public static GameObject Obj(string name, Transform parent = null, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			if (!active) go.SetActive(false);
			return go;
		}

		public static GameObject Ui(string name, Transform parent = null, bool active = true)
		{
			var go = new GameObject(name, typeof(RectTransform));
			if (parent != null) go.transform.SetParent(parent, false);
			if (!active) go.SetActive(false);
			return go;
		}

		public static Text Label(string name, Transform parent, string text = "")
		{
			var t = Ui(name, parent).AddComponent<Text>();
			t.text = text;
			return t;
		}

		/// <summary>A button whose click calls a method of the target by name, as a listener set in the scene does.</summary>
		public static Button ButtonTo(string name, Transform parent, UnityEngine.Object target, string method, params object[] args)
		{
			var go = Ui(name, parent);
			go.AddComponent<Image>();
			var b = go.AddComponent<Button>();
			if (target != null) b.onClick.AddPersistentListener(target, method, args);
			return b;
		}

		public static GameObject MainCamera()
		{
			var cam = Obj("Main Camera");
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0, 0, -10);
			cam.AddComponent<Camera>();
			return cam;
		}

		/// <summary>A prefab, registered for Resources.Load when a path is given.</summary>
		public static GameObject Prefab(string path, Func<GameObject> build)
		{
			var go = Engine.Prefab(build);
			if (path != null) Resources.prefabs[path] = go;
			return go;
		}
	}
}
