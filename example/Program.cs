// The example that plays the engine's part: it registers the scenes, loads TitleScreen as the game
// does, then reads one command a line from standard input and runs the frames at a fixed step.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Game
{
	/// <summary>
	/// One frame at sixty frames a second, about 0.0167 seconds. Wait turns seconds into a whole
	/// number of frames of this length.
	/// </summary>
	public const float Step = 1 / 60f;
	// After a tap, a swipe or a key, the frames run on for this long, as a person's next move would wait.
	public const float Settle = 2f;
	/// <summary>
	/// This is the same writer that Start gives to Host.Out, so Command's replies and anything Host
	/// prints go to one stream. Start must run before any Command.
	/// </summary>
	static TextWriter output;

	public static void Start(string prefsFile, TextWriter writer)
	{
		// Host.Out is set before Reset, so anything printed while the prefs file loads goes to the
		// writer. Register adds the TitleScreen builder through Host.AddScene, and it runs before
		// the load that names that scene.
		output = Host.Out = writer;
		Host.Reset(prefsFile);
		Scenes.Register();
		Host.LoadScene("TitleScreen");
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// Every word after the command becomes a number, and a word that does not parse becomes
		// NaN, so the guards below can reject it. For example, "swipe 0 1 x 3" gives [0, 1, NaN,
		// 3] and falls through to default. The invariant culture makes "0.5" parse under any
		// locale.
		float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		switch (words[0])
		{
			// The target's world position becomes a screen point through the main camera. A Began
			// frame and then an Ended frame at that point make a two-frame tap.
			case "tap" when words.Length == 2:
				GameObject target = Named(words[1]);
				if (target == null) return;
				Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
				Touch(point, TouchPhase.Began);
				Touch(point, TouchPhase.Ended);
				Wait(Settle);
				break;
			// The four numbers are world coordinates. The swipe takes eleven frames: Began at
			// from, nine Moved frames at 10% to 90% of the way, then Ended at to. For example,
			// from x 0 to x 10 gives Moved frames at x 1 through 9.
			case "swipe" when numbers.Length == 4 && !numbers.Any(float.IsNaN):
				Vector3 from = Camera.main.WorldToScreenPoint(new Vector3(numbers[0], numbers[1], 0));
				Vector3 to = Camera.main.WorldToScreenPoint(new Vector3(numbers[2], numbers[3], 0));
				Touch(from, TouchPhase.Began);
				for (int i = 1; i < 10; i++) Touch(Vector3.Lerp(from, to, i / 10f), TouchPhase.Moved);
				Touch(to, TouchPhase.Ended);
				Wait(Settle);
				break;
			case "key" when words.Length == 2 && words[1] == "escape":
				Host.Frame(Step, null, KeyCode.Escape);
				Wait(Settle);
				break;
			// Only the x axis is set, and no frame runs. The tilt stays in place until the next
			// tilt command.
			case "tilt" when numbers.Length == 1 && !float.IsNaN(numbers[0]):
				Input.acceleration = new Vector3(numbers[0], 0, 0);
				break;
			// A NaN fails the >= 0 test as well, so an unparsed wait is reported as unknown.
			case "wait" when numbers.Length == 1 && numbers[0] >= 0:
				Wait(numbers[0]);
				break;
			case "call" when words.Length == 3:
				Call(words[1], words[2]);
				break;
			case "look":
				foreach (GameObject o in Host.ActiveObjects()) output.WriteLine(Describe(o));
				break;
			case "prefs":
				foreach (string pref in Host.Prefs()) output.WriteLine(pref);
				break;
			default:
				output.WriteLine("unknown command: " + line);
				break;
		}
	}

	static void Touch(Vector3 point, TouchPhase phase) =>
		Host.Frame(Step, new[] { new Touch { position = point, phase = phase } });

	static void Wait(float seconds)
	{
		// The frame count is rounded. For example, 2 seconds gives 120 frames and 0.01 seconds
		// gives round(0.6) = 1 frame. The loop stops early once Host.quit is set.
		for (int frame = 0; frame < Math.Round(seconds / Step) && !Host.quit; frame++) Host.Frame(Step);
	}

	static GameObject Named(string name)
	{
		GameObject found = GameObject.Find(name);
		// A missing object is reported here, so each caller only has to return on null.
		if (found == null) output.WriteLine("no active object named " + name);
		return found;
	}

	// What the engine's UI does on a button press: calls the named public method on the object.
	static void Call(string name, string method)
	{
		GameObject target = Named(name);
		if (target == null) return;
		foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
		{
			// Only public instance methods with no parameters match. The first component in
			// GetComponents order that has one is invoked, and no other component is called.
			MethodInfo found = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
			if (found == null) continue;
			found.Invoke(script, null);
			return;
		}
		output.WriteLine("no method " + method + " on " + name);
	}

	static string Describe(GameObject o)
	{
		Vector3 p = o.transform.position, s = o.transform.localScale;
		// Trailing zeros are dropped and the rotation is the z Euler angle. For example, a line
		// reads "PlayButton at (0, -1) rot 0 scale (1, 1) sprite play".
		string line = string.Format(CultureInfo.InvariantCulture, "{0} at ({1:0.##}, {2:0.##}) rot {3:0} scale ({4:0.##}, {5:0.##})",
			o.name, p.x, p.y, o.transform.rotation.eulerAngles.z, s.x, s.y);
		SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
		TextMesh text = o.GetComponent<TextMesh>();
		if (sprite != null && sprite.sprite != null) line += " sprite " + sprite.sprite.name;
		if (text != null) line += " text \"" + text.text + "\"";
		return line;
	}
}

public static class Program
{
	public static int Main(string[] args)
	{
		// The first argument, when given, is the prefs file path.
		Game.Start(args.Length > 0 ? args[0] : "playerprefs.txt", Console.Out);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null) Game.Command(line);
		// Prefs are saved after the loop, so they are saved on both ways out.
		PlayerPrefs.Save();
		return 0;
	}
}
