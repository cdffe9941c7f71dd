// The example host: does Unity's part for the scripts on the stand-ins. It opens a scene (built by
// Scenes), then reads commands, one a line, that feed input, run frames, send the physics events
// and show what the scripts did.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using XInputDotNetPure;

/// <summary>
/// A Host is made once and Open is called before any command: Find, Player and ColliderOf search
/// only the scene that the last Open built, so an object name fails until a scene exists.
/// </summary>
public class Host
{
	/// <summary>The scenes by build index, for Application.LoadLevel.</summary>
	static readonly Dictionary<int, string> buildIndex = new Dictionary<int, string> { { 0, "menu" }, { 2, "game" } };

	readonly TextWriter output;
	/// <summary>
	/// The last value given for each pad control; a pad command changes one of them and then sends
	/// all three, so the other two keep their earlier values.
	/// </summary>
	float padLeft, padRight;
	bool padX;
	/// <summary>
	/// The builder name last opened, printed at the end of "show time"; it changes when a frame
	/// requests a level that buildIndex knows.
	/// </summary>
	public string Scene { get; private set; }

	/// <summary>Starts the program afresh: the scripts' static state, the input and the pads as at launch.</summary>
	public Host(TextWriter output)
	{
		this.output = output;
		// Makes the scripts' own number formatting and parsing use a dot as the decimal separator,
		// whatever the machine's locale, like the invariant parsing in Number.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.NewScene();
		// Every static field of that assembly's types that is neither const nor readonly gets its
		// type's default: 0 or false for value types, null otherwise. This lets a second Host in
		// the same process start from the same state.
		foreach (var field in typeof(FirstPersonOne).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
		// Sends the engine's log lines to the same writer as the command results, so both appear
		// in the order they happen.
		Engine.Log = output.WriteLine;
		Engine.ExceptionCount = 0;
		Input.Reset();
		GamePad.Reset();
		FMOD.EventSystem.Live.Clear();
	}

	public void Open(string scene)
	{
		// Clears the previous scene first, so a level load from Frame does not leave the old
		// objects for GameObject.Find to return.
		Engine.NewScene();
		// An unknown name throws KeyNotFoundException, which Run does not catch; Program checks
		// the name before the first Open, and both names in buildIndex are builders.
		Scenes.Builders[scene]();
		Scene = scene;
	}

	public void RunAll(TextReader commands)
	{
		string line;
		while ((line = commands.ReadLine()) != null) Run(line);
	}

	/// <summary>Runs one command; an error prints one line and the run goes on.</summary>
	public void Run(string line)
	{
		// A '#' starts a comment, so "frames 10 # wait" runs "frames 10", and a line holding only
		// a comment or spaces does nothing.
		int hash = line.IndexOf('#');
		var words = (hash >= 0 ? line.Substring(0, hash) : line).Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		try
		{
			Execute(words[0], words.Skip(1).ToArray());
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
		{
			output.WriteLine("error: " + line.Trim() + ": " + e.Message);
		}
	}

	void Execute(string command, string[] args)
	{
		switch (command)
		{
			case "frames":
				// A count of 0 or less runs no frame.
				for (int i = int.Parse(args[0]); i > 0; i--) Frame();
				break;
			case "press":
				Input.PressKey(Enum.Parse<KeyCode>(args[0]));
				break;
			case "hold":
			case "release":
				Input.SetButton(args[0], command == "hold");
				break;
			case "axis":
				Input.SetAxis(args[0], Number(args[1]));
				break;
			case "pad":
				if (args[0] == "left") padLeft = Number(args[1]);
				else if (args[0] == "right") padRight = Number(args[1]);
				else if (args[0] == "x") padX = args[1] == "down";
				else throw new ArgumentException("pad takes left, right or x");
				GamePad.Set(PlayerIndex.One, padLeft, padRight, padX);
				break;
			case "enter":
			case "exit":
				// The remaining words are joined with single spaces, so "enter Start Game" names
				// the object "Start Game"; the message goes to the Player object, with that
				// object's collider as argument, and is no error when nothing receives it.
				Player().SendMessage(command == "enter" ? "OnTriggerEnter" : "OnTriggerExit", ColliderOf(string.Join(" ", args)), SendMessageOptions.DontRequireReceiver);
				break;
			case "stand":
				// The last word counts as the lean only when there are at least two words and it
				// parses as a number: "stand Level1 0.5" passes 0.5, "stand Level1" passes 0.
				bool leans = args.Length > 1 && float.TryParse(args[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out _);
				Engine.Stand(Player(), ColliderOf(string.Join(" ", leans ? args[..^1] : args)), leans ? Number(args[^1]) : 0);
				break;
			case "fall":
				Engine.Fall(Player());
				break;
			case "move":
				// The last three words are x, y and z: "move Player 0 1.5 2" puts Player at (0,
				// 1.5, 2).
				Find(string.Join(" ", args[..^3])).transform.position = new Vector3(Number(args[^3]), Number(args[^2]), Number(args[^1]));
				break;
			case "send":
				// "send Player Jump" sends Jump with a null argument, while "send Player SetSpeed
				// 2" sends SetSpeed with 2 after a number is split off.
				bool hasNumber = float.TryParse(args[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float number);
				var names = hasNumber ? args[..^1] : args;
				Find(string.Join(" ", names[..^1])).SendMessage(names[^1], hasNumber ? number : null);
				break;
			case "show":
				Show(string.Join(" ", args));
				break;
			default:
				throw new ArgumentException("unknown command");
		}
	}

	void Frame()
	{
		Engine.Frame();
		// Checked after each frame, so a load requested during one frame opens its scene before
		// the next frame runs; an index missing from buildIndex is only reported.
		if (Engine.PendingLevel is int level)
		{
			output.WriteLine("Application.LoadLevel(" + level + "): opening " + (buildIndex.TryGetValue(level, out var scene) ? scene : "nothing, no scene has that index"));
			// Cleared before Open, so each request is handled once.
			Engine.PendingLevel = null;
			if (scene != null) Open(scene);
		}
	}

	/// <summary>
	/// "1e-3" and "-0.5" parse, but "1,5" throws FormatException, which Run reports.
	/// </summary>
	static float Number(string word) => float.Parse(word, NumberStyles.Float, CultureInfo.InvariantCulture);

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object named " + name);

	static GameObject Player() => Find("Player");

	static Collider ColliderOf(string name) => Find(name).GetComponent<Collider>() ?? throw new ArgumentException(name + " has no collider");

	void Show(string what)
	{
		switch (what)
		{
			case "gui":
				output.WriteLine("gui: " + (GUI.Drawn.Count == 0 ? "nothing" : string.Join("; ", GUI.Drawn)));
				break;
			case "sound":
				foreach (var system in FMOD.EventSystem.Live)
					output.WriteLine("sound: " + string.Join(", ", system.Groups) + ": " + string.Join("; ", system.Events.Select(e => e.Path + (e.Playing ? " playing" : " stopped")
						+ (e.Volume != 1 ? $" volume {e.Volume:0.##}" : "") + string.Concat(e.Parameters.Select(p => $" {p.Name}={p.Value:0.###}")))));
				if (FMOD.EventSystem.Live.Count == 0) output.WriteLine("sound: no event system");
				break;
			case "time":
				output.WriteLine(($"time: Time.time {Time.time:0.00}, Time.timeScale {Time.timeScale}, TimeMaster.g_fTimeControl {TimeMaster.g_fTimeControl:0.###}, ")
					+ ($"TimeMasterKeyboard.g_fTimeControl {TimeMasterKeyboard.g_fTimeControl:0.###}, MenuPause.g_bPauseGame {MenuPause.g_bPauseGame}, ")
					+ $"FirstPersonOne.g_isLockedControl {FirstPersonOne.g_isLockedControl}, SwitchTextures.g_nbRoomAchieved {SwitchTextures.g_nbRoomAchieved}, scene {Scene}");
				break;
			default:
				// Any other word names an object; a missing one prints "gone" rather than an
				// error, so a destroyed object can be checked.
				var go = GameObject.Find(what);
				if (go == null)
				{
					output.WriteLine(what + ": gone");
					break;
				}
				var text = new List<string> { "present", "position " + go.transform.position };
				if (go.rigidbody) text.Add("velocity " + go.rigidbody.velocity);
				if (go.renderer)
					text.Add("renderer " + (go.renderer.enabled ? "on" : "off") + ", texture " + (go.renderer.material.mainTexture?.name ?? "none")
						+ (go.renderer.material.name != null ? ", material " + go.renderer.material.name : "") + (go.GetComponent<SwitchAlphaParcours>() ? ", color " + go.renderer.material.color : ""));
				if (go.animation)
					foreach (AnimationState s in go.animation)
						text.Add(($"{s.name} {(s.enabled ? "enabled" : "disabled")} time {s.time:0.##} speed {s.speed:0.##}"));
				if (go.guiText) text.Add("text \"" + go.guiText.text.Replace("\n", "\\n") + "\"");
				if (go.audio)
				{
					text.Add("played [" + string.Join(", ", go.audio.played) + "]");
					// Cleared after printing, so each show of an object lists only the clips
					// played since its previous show.
					go.audio.played.Clear();
				}
				var scripts = go.GetComponents<MonoBehaviour>();
				if (scripts.Length > 0) text.Add("scripts " + string.Join(", ", scripts.Select(s => s.GetType().Name + (s.enabled ? "" : " (disabled)"))));
				output.WriteLine(what + ": " + string.Join("; ", text));
				break;
		}
	}
}
