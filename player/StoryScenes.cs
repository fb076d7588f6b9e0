// The story and ending scenes, and the prefabs they load.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using uTools;

namespace Player
{
	public static partial class Scenes
	{
		static void RegisterStory()
		{
			// The "[choice=SelectPanelTest]" panel: its buttons jump to the label named after them.
			Prefab("Prefab/ui/SelectPanelTest", () =>
			{
				var root = Ui("SelectPanelTest");
				root.AddComponent<Canvas>();
				var panel = root.AddComponent<StorySelectPanel>();
				ButtonTo("label1", root.transform, panel, "OnButtonClick", "label1");
				ButtonTo("label2", root.transform, panel, "OnButtonClick", "label2");
				return root;
			});
			// Story characters ("Prefab/chara_story/...") are the blank placeholders: the script needs nothing on them.
			Engine.RegisterScene("story", BuildStory);
		}

		static void BuildStory()
		{
			MainCamera().AddComponent<AspectCamera>();
			Obj("LevelManager").AddComponent<LevelManager>();
			var bg = Obj("Bg").AddComponent<SpriteRenderer>();
			var face = Obj("Face").AddComponent<SpriteRenderer>();
			var voice = Obj("TextVoice").AddComponent<AudioSource>();
			voice.clip = Resources.Load<AudioClip>("Sound/se/voice");

			var canvas = Ui("Canvas");
			canvas.AddComponent<Canvas>();
			var message = Label("MessageText", canvas.transform);
			var cursor = Ui("TapCursor", canvas.transform);
			cursor.AddComponent<Image>();
			// A black cover over everything; the first [fadeIn] toggles it clear, [fadeOut] back to black.
			var cover = Ui("FadeCover", canvas.transform).AddComponent<Image>();
			cover.color = Color.black;
			var fade = cover.gameObject.AddComponent<uTweenAlpha>();
			fade.from = 1f;
			fade.to = 0f;
			fade.duration = 1f;

			var story = Obj("StoryManager").AddComponent<StoryManager>();
			story.messageText = message;
			story.cursorImage = cursor;
			story.fadeCover = cover;
			story.bgSprite = bg;
			story.textAudio = voice;
			story.faceSprite = face;
			story.waitingFace = Resources.Load<Sprite>("Sprite/face/face_wait");
			story.randomFaceList = new List<Sprite> { Resources.Load<Sprite>("Sprite/face/face_01"), Resources.Load<Sprite>("Sprite/face/face_02") };
			Obj("StoryDebugManager").AddComponent<StoryDebugManager>();
		}

		static void RegisterEndings()
		{
			// The warp effect the loop button and the true-boss door play: done when its animation has run once.
			Prefab("Prefab/chara_story/storyCharaWarp", () =>
			{
				var go = Obj("storyCharaWarp");
				go.AddComponent<SpriteRenderer>();
				go.AddComponent<Animator>().length = 2f;
				go.AddComponent<Animation>();
				return go;
			});
			Engine.RegisterScene("ending", BuildEnding);
			Engine.RegisterScene("ending2", BuildEnding2);
			Engine.RegisterScene("ending3", BuildEnding3);
		}

		static void BuildEnding()
		{
			Obj("LevelManager").AddComponent<LevelManager>();
			var canvas = Ui("Canvas");
			canvas.AddComponent<Canvas>();
			var manager = Obj("EndingPasswordManager").AddComponent<EndingPasswordManager>();
			var field = Ui("PasswordInput", canvas.transform);
			field.transform.localPosition = new Vector3(0, -27, 0);
			field.AddComponent<Image>();
			manager.inputField = field.AddComponent<InputField>();
			manager.inputField.onValueChanged.AddPersistentListener(manager, "OnTextChange");
			field.AddComponent<uTweenPosition>();
			// The real list was inspector data that is lost; this word stands in for it.
			manager.passwordList = new List<string> { "rebirth" };
			ButtonTo("CheckButton", canvas.transform, manager, "CheckPassword");
		}

		static void BuildEnding2()
		{
			Obj("LevelManager").AddComponent<LevelManager>();
			var canvas = Ui("Canvas");
			canvas.AddComponent<Canvas>();
			var manager = Obj("EndingTwoManager").AddComponent<EndingTwoManager>();
			manager.tapCoverCanvas = Ui("TapCoverCanvas", canvas.transform);
			manager.tapCoverCanvas.AddComponent<Image>();
			ButtonTo("LoopButton", canvas.transform, manager, "OnButtonClick");
		}

		static void BuildEnding3()
		{
			Obj("LevelManager").AddComponent<LevelManager>();
			Obj("EndingThreeManager").AddComponent<EndingThreeManager>();
		}
	}
}
