/*
 * Runs the game without a player window: Main can load PlayerPrefs from a JSON file, has Commands
 * build scene 0, feeds each line of standard input to Commands.Run, and writes the prefs back at
 * the end of input. Commands holds at most one touch. Step hands that touch to Input before each
 * fixed 1/60 s Host.Step, then turns it Stationary, or drops it once it has been seen as Ended.
 * Press, Release, Tap, Drag and Wait are all built from Step, so every command moves time on by
 * whole frames. Show prints an object's components by reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. It builds scene 0, then runs the frame loop with the
/// commands read from standard input, one a line.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		// Prefs are used only with exactly two arguments, the first being --prefs; any other
		// arguments mean no load and no save.
		string prefsFile = args.Length == 2 && args[0] == "--prefs" ? args[1] : null;
		// A path to a file not yet there skips the load, but the save at the end still writes it.
		if (prefsFile != null && File.Exists(prefsFile))
			foreach (KeyValuePair<string, JsonElement> pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(prefsFile)))
				PlayerPrefs.All[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : (object)pair.Value.GetString();
		Commands commands = new Commands(Console.Out);
		commands.Start(0);
		string line;
		while ((line = Console.ReadLine()) != null) commands.Run(line);
		if (prefsFile != null) File.WriteAllText(prefsFile, JsonSerializer.Serialize(PlayerPrefs.All));
		return 0;
	}
}

/// <summary>
/// The user's commands: frames of 1/60 s and the touches typed.
/// </summary>
public class Commands
{
	public const float Frame = 1f / 60;
	readonly TextWriter output;
	Touch? touch;

	public Commands(TextWriter output) { this.output = output; }

	/// <summary>A fresh engine (saved prefs kept) starting in the given scene.</summary>
	public void Start(int scene)
	{
		// The prefs are copied before Host.Reset and written back after it, so loaded values
		// outlive the fresh engine.
		Dictionary<string, object> prefs = new Dictionary<string, object>(PlayerPrefs.All);
		Host.Reset();
		foreach (KeyValuePair<string, object> pair in prefs) PlayerPrefs.All[pair.Key] = pair.Value;
		Host.sceneBuilder = n => {
			Scenes.Build(n);
			output.WriteLine("scene " + n + " loaded");
		};
		Host.LoadLevel(scene);
	}

	public void Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		// Everything after the command word, joined with single spaces, is the object name: "tap
		// play   button" gives "play button".
		string name = string.Join(" ", words, 1, words.Length - 1);
		try {
			switch (words[0]) {
				// Seconds are parsed in the invariant culture, so "0.5" always means half a
				// second, which is 30 frames.
				case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
				case "tap": Tap(Point(name)); break;
				case "hold": Press(new Vector2(Screen.width / 2f, Screen.height / 2f)); break;
				case "release": Release(); break;
				// drag takes a one-word name and a pixel offset, as in "drag player 60".
				case "drag": Drag(Point(words[1]), float.Parse(words[2], CultureInfo.InvariantCulture)); break;
				case "show": Show(Find(name, false)); break;
				case "prefs":
					foreach (KeyValuePair<string, object> pair in PlayerPrefs.All) output.WriteLine(pair.Key + " = " + pair.Value);
					break;
				case "scene":
					output.WriteLine("scene " + Host.loadedLevel + ": " + string.Join(", ", Host.Objects.Where(o => o.activeInHierarchy).Select(o => o.name)));
					break;
				default: output.WriteLine("unknown command: " + words[0]); break;
			}
		} catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is InvalidOperationException) {
			output.WriteLine("error: " + e.Message);
		}
	}

	public void Wait(float seconds)
	{
		// Seconds round to the nearest frame count: 0.05 - 1/60 s is 2 frames, and anything under
		// half a frame runs none.
		for (int frames = (int)Math.Round(seconds / Frame); frames > 0; frames--) Step();
	}

	void Step()
	{
		// The touch goes to Input before the step, so scripts see it in that same frame.
		Input.SetTouches(touch.HasValue ? new[] { touch.Value } : new Touch[0]);
		Host.Step(Frame);
		if (touch.HasValue) {
			Touch t = touch.Value;
			t.phase = TouchPhase.Stationary;
			// Began and Moved last one frame and then read as Stationary; an Ended touch is
			// dropped after the one frame in which it is seen.
			touch = touch.Value.phase == TouchPhase.Ended ? (Touch?)null : t;
		}
	}

	public void Press(Vector2 position)
	{
		touch = new Touch { position = position, phase = TouchPhase.Began };
		Step();
	}

	public void Release()
	{
		if (!touch.HasValue) throw new InvalidOperationException("no touch is held");
		Touch t = touch.Value;
		t.phase = TouchPhase.Ended;
		touch = t;
		Step();
	}

	/// <summary>A touch that ends 0.05 s after it began.</summary>
	public void Tap(Vector2 position)
	{
		Press(position);
		// Press has already spent one frame, so 2 more run before the Ended frame, which comes 3
		// frames (0.05 s) after the Began one.
		Wait(0.05f - Frame);
		Release();
	}

	/// <summary>A touch moved dx pixels to the right over 0.5 s, then released.</summary>
	public void Drag(Vector2 position, float dx)
	{
		Press(position);
		// 30 Moved frames of 1/60 s make the 0.5 s. Each frame moves dx/30 further, so dx 60 moves
		// 2 pixels a frame, and the release happens 60 pixels right.
		for (int i = 1; i <= 30; i++) {
			touch = new Touch { position = position + new Vector2(dx * i / 30, 0), phase = TouchPhase.Moved };
			Step();
		}
		Release();
	}

	/// <summary>An object by name, active ones first.</summary>
	public static GameObject Find(string name, bool activeOnly)
	{
		// GameObject.Find is tried first. Only when activeOnly is false is Host.Objects searched
		// as well, and the first object there with that name wins.
		GameObject found = GameObject.Find(name) ?? (activeOnly ? null : Host.Objects.FirstOrDefault(o => o.name == name));
		if (found == null) throw new ArgumentException("no " + (activeOnly ? "active " : "") + "object " + name);
		return found;
	}

	/// <summary>The screen point of an object, kept inside the screen where the user can touch.</summary>
	static Vector2 Point(string name)
	{
		Vector3 point = Camera.main.WorldToScreenPoint(Find(name, true).transform.position);
		// Each axis is clamped to 1 .. size - 1, so an object left of the screen, at x = -20, is
		// tapped at x = 1.
		return new Vector2(Math.Clamp(point.x, 1, Screen.width - 1), Math.Clamp(point.y, 1, Screen.height - 1));
	}

	void Show(GameObject go)
	{
		output.WriteLine(go.name + ": active " + go.activeInHierarchy + ", position " + go.transform.position);
		foreach (Component c in go.GetComponents<Component>())
			output.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", Members(c)));
	}

	static IEnumerable<string> Members(Component c)
	{
		// Walks from the component's own type up its base types and stops at Behaviour,
		// MonoBehaviour or Component, so only game-level members print. DeclaredOnly lists each
		// member once, under the type that declares it.
		for (Type t = c.GetType(); t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType) {
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
			foreach (FieldInfo f in t.GetFields(flags)) yield return f.Name + " " + Format(f.GetValue(c));
			foreach (PropertyInfo p in t.GetProperties(flags))
				if (p.GetIndexParameters().Length == 0) yield return p.Name + " " + Format(p.GetValue(c));
		}
	}

	static string Format(object value)
	{
		// Engine objects print by name, or "null" when the object converts to false, as a
		// destroyed one does.
		if (value is UnityEngine.Object o) return o ? o.name : "null";
		if (value is Delegate d) return d.Method.Name;
		// Floats get up to three decimals, so 0.30000001 prints "0.3".
		if (value is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
		// Strings are enumerable too but print whole. Other collections print item by item through
		// this method, so nested lists nest their brackets.
		if (value is IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
		return value == null ? "null" : value.ToString();
	}
}
