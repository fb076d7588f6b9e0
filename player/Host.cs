// The player's commands, shared by the console program and the tests: both step the same frames and
// press the same buttons. `look` prints what a person would see on the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
	/// <summary>
	/// Every field is static, so the console loop, Run and the tests all read and write the same
	/// quit flag and the same frame count; Start resets both.
	/// </summary>
	public static class Host
	{
		/// <summary>
		/// One fixed step of about 0.0167 s (60 per second). Frame advances the engine by it, and
		/// wait turns seconds into whole frames with it.
		/// </summary>
		public const float FrameTime = 1f / 60;
		public static bool quit;
		/// <summary>Frames the last command still needs before the next one is taken.</summary>
		public static int busyFrames;

		/// <summary>
		/// Must run before Frame or Execute. It clears the shared state, points preferences at the
		/// data folder, registers every scene builder and then builds start at once.
		/// </summary>
		public static void Start(string dataFolder, string noticeUrl)
		{
			quit = false;
			busyFrames = 0;
			PlayerPrefs.folder = dataFolder;
			// Adds a trailing slash when one is missing, so "notices" becomes "notices/" and later
			// paths can be appended directly; a null value keeps the existing root.
			if (noticeUrl != null) Define.SERVER_NOTICE_ROOT_URL = noticeUrl.EndsWith("/") ? noticeUrl : noticeUrl + "/";
			Scenes.RegisterAll();
			Engine.LoadLevelNow("start");
		}

		/// <summary>
		/// Counts the current command's frames down after each engine step and stops at zero, which
		/// is when the next command may be taken.
		/// </summary>
		public static void Frame()
		{
			Engine.Step(FrameTime);
			if (busyFrames > 0) busyFrames--;
		}

		/// <summary>Runs a command and the frames it takes, without waiting in real time (tests).</summary>
		public static void Run(string command)
		{
			// Execute may set busyFrames, and the loop then steps exactly that many frames.
			// Commands that set none, such as look, an unknown word or a usage message, step no
			// frame at all.
			Execute(command);
			while (busyFrames > 0) Frame();
		}

		public static void Execute(string line)
		{
			// Splits into at most two parts, the command word and the rest of the line as one
			// argument, so type keeps the spaces in its text. A blank line does nothing.
			var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return;
			string arg = parts.Length > 1 ? parts[1].Trim() : "";
			switch (parts[0])
			{
				case "look": Console.Write(Look()); break;
				case "tap":
					var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					// Both numbers are parsed with the invariant culture, so "12.5" reads the same
					// whatever the locale; anything other than exactly two numbers prints the
					// usage.
					if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y)) Tap(x, y);
					else Say("usage: tap X Y");
					break;
				case "touch": Touch(arg); break;
				case "click": Click(arg); break;
				case "toggle":
					// The value is flipped directly rather than through a tap. One frame follows
					// so the scene can react before the next command is taken.
					var toggle = Find<Toggle>(arg);
					if (toggle == null) Say("no toggle " + arg);
					else if (!toggle.IsUsable()) Say(arg + " can't be used now");
					else { toggle.isOn = !toggle.isOn; Say(arg + " is " + (toggle.isOn ? "on" : "off")); busyFrames = 1; }
					break;
				case "type":
					// Only the first space separates the name from the text, so "type name hello
					// world" sets "hello world"; with no text the field is emptied.
					var words = arg.Split(' ', 2);
					var field = Find<InputField>(words[0]);
					if (field == null) Say("no input field " + words[0]);
					else { field.text = words.Length > 1 ? words[1] : ""; busyFrames = 1; }
					break;
				case "yes":
				case "no":
					// Answer reports false when no dialog is open. One frame is stepped in either
					// case.
					if (!DialogManager.Instance.Answer(parts[0] == "yes")) Say("no dialog is open");
					busyFrames = 1;
					break;
				case "wait":
					// Rounded to whole frames with a minimum of one: wait 0.5 gives 0.5 / (1/60) =
					// 30 frames, while 0 or a negative value gives 1.
					if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) busyFrames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
					else Say("usage: wait SECONDS");
					break;
				case "pause":
					// Every script receives OnApplicationPause(true), and then preferences are
					// saved.
					Engine.Broadcast("OnApplicationPause", true);
					PlayerPrefs.Save();
					busyFrames = 1;
					break;
				case "resume":
					Engine.Broadcast("OnApplicationPause", false);
					busyFrames = 1;
					break;
				case "gui":
					GUI.Press(arg);
					busyFrames = 1;
					break;
				case "slide":
					var slide = arg.Split(' ');
					// The split is on single spaces, so "1  0.5" with two spaces gives three parts
					// and prints the usage. N must be an integer.
					if (slide.Length == 2 && int.TryParse(slide[0], out var number) && float.TryParse(slide[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var value)) { GUI.Slide(number, value); busyFrames = 1; }
					else Say("usage: slide N VALUE");
					break;
				case "quit":
					// The console loop checks quit right after Execute returns, and no frame is
					// set here, so no further frame runs after the broadcast and the save.
					Engine.Broadcast("OnApplicationQuit");
					PlayerPrefs.Save();
					quit = true;
					break;
				default: Say("unknown command: " + parts[0] + " (look, tap X Y, touch NAME, click NAME, toggle NAME, type NAME TEXT, yes, no, wait SECONDS, pause, resume, gui LABEL, slide N VALUE, quit)"); break;
			}
		}

		static void Say(string text) => Engine.output(text);

		static void Tap(float x, float y)
		{
			Input.Tap(x, y);
			busyFrames = 1;
		}

		/// <summary>Taps the first active object whose name or tag starts with the name, at its place on the screen
		/// (objects with a collider first, those on a layer of their own such as the pops' before the rest).</summary>
		static void Touch(string name)
		{
			// Matches a prefix of the name or the tag, so "ball" finds a ball_normal object. false
			// sorts before true, so objects with a Collider2D come first and then those on a
			// non-zero layer; OrderBy is stable, so ties keep scene order.
			var target = Engine.SceneObjects.Where(g => g.activeInHierarchy && (g.name.StartsWith(name) || g.tag.StartsWith(name)))
				.OrderBy(g => g.GetComponent<Collider2D>() == null).ThenBy(g => g.layer == 0).FirstOrDefault();
			if (target == null) { Say("nothing called " + name); return; }
			if (Camera.main == null) { Say("no camera"); return; }
			// Only a screen point is passed to Tap. Whatever lies at that point receives the tap,
			// not necessarily the object that was found.
			var p = Camera.main.WorldToScreenPoint(target.transform.position);
			Say("tap " + target.name + " at " + Math.Round(p.x) + " " + Math.Round(p.y));
			Tap(p.x, p.y);
		}

		static void Click(string name)
		{
			// onClick is invoked directly instead of tapping, so a button covered by another
			// object still fires; only IsUsable can stop it.
			var button = Find<Button>(name);
			if (button == null) Say("no button " + name);
			else if (!button.IsUsable()) Say(name + " can't be used now");
			else { button.onClick.Invoke(); busyFrames = 1; }
		}

		/// <summary>The active component on the object of that name (or, failing that, the first whose name starts with it).</summary>
		static T Find<T>(string name) where T : Component
		{
			// Only active objects count. An exact name wins over a prefix, so click ItemSlot1
			// picks ItemSlot1 even when ItemSlot12 comes earlier in the scene.
			var all = Engine.SceneObjects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).Where(c => c != null).ToList();
			return all.FirstOrDefault(c => c.name == name) ?? all.FirstOrDefault(c => c.name.StartsWith(name));
		}

		public static string Look()
		{
			// Walks the active objects in scene order and lists their non-empty texts and enabled
			// buttons, toggles, input fields and sliders. Newlines inside a text become " / ", so
			// each entry stays on one line.
			var s = new StringBuilder("scene: " + Application.loadedLevelName + "\n");
			foreach (var go in Engine.SceneObjects.Where(g => g.activeInHierarchy))
			{
				foreach (var c in go.GetComponents<Component>())
				{
					switch (c)
					{
						case Text t when t.enabled && t.text != "": s.Append("  text   " + go.name + ": " + t.text.Replace("\n", " / ") + "\n"); break;
						case Button b when b.enabled: s.Append("  button " + go.name + (b.interactable ? "" : " (can't be used)") + "\n"); break;
						case Toggle t when t.enabled: s.Append("  toggle " + go.name + ": " + (t.isOn ? "on" : "off") + "\n"); break;
						case InputField f when f.enabled: s.Append("  input  " + go.name + ": \"" + f.text + "\" at x " + Math.Round(go.transform.localPosition.x) + "\n"); break;
						case Slider sl when sl.enabled: s.Append("  slider " + go.name + ": " + sl.value.ToString("0.###", CultureInfo.InvariantCulture) + " of " + sl.maxValue.ToString("0.###", CultureInfo.InvariantCulture) + "\n"); break;
					}
				}
			}
			// Whatever labels GUI.drawn holds are joined on one line, and the open dialog, if any,
			// follows.
			if (GUI.drawn.Count > 0) s.Append("  gui    " + string.Join(" | ", GUI.drawn) + "\n");
			if (DialogManager.Instance.Current != null) s.Append("  dialog " + DialogManager.Instance.Current + "\n");
			return s.ToString();
		}
	}
}
