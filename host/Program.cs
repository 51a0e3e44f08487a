// Does the engine's part for the game: builds its scenes, runs frames of 1/30 s and takes the player's commands from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// Numbers that Command parses and Show prints follow the invariant culture, with a dot as
		// the decimal mark.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		// Application.LoadLevel goes through Scenes.Load, so this must be set before the first
		// load.
		Engine.SceneLoader = Scenes.Load;
		// The first argument names the starting scene; with no argument, UIMain is loaded.
		Application.LoadLevel(args.Length > 0 ? args[0] : "UIMain");
		Engine.Frame();
		Engine.Frame();
		string line;
		// The loop ends at the end of input or when the engine reports a quit.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			// A blank line skips Command but still lets a freshly loaded scene run its frames
			// below.
			if (words.Length > 0) Command(words);
			// As in the engine, a new scene's Start methods run before the player can touch it.
			while (Scenes.Loaded && !Engine.QuitRequested)
			{
				Scenes.Loaded = false;
				Engine.Frame();
			}
		}
	}

	static void Command(string[] words)
	{
		switch (words[0])
		{
			case "press":
				GameObject target = Make.Find(words[1]);
				if (target == null) Console.WriteLine("No object " + words[1]);
				else if (words.Length > 3) target.SendMessage(words[2], words[3]);
				else target.SendMessage(words[2]);
				Engine.Frame();
				break;
			case "key":
				KeyCode key;
				// The key name is matched without regard to case. An unknown name still advances
				// one frame.
				if (Enum.TryParse(words[1], true, out key)) Engine.PressKey(key);
				Engine.Frame();
				break;
			case "touch":
			case "drag":
			case "release":
				// Touch and drag hold the pointer down at X Y, and release lifts it at that point.
				Engine.SetPointer(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0), words[0] != "release");
				Engine.Frame();
				break;
			case "wait":
				// Wait runs the engine for the given seconds instead of a single frame; show and
				// prefs run no frame at all.
				Engine.Run(float.Parse(words[1]));
				break;
			case "scene":
				Application.LoadLevel(words[1]);
				Engine.Frame();
				break;
			case "show":
				GameObject shown = Make.Find(words[1]);
				if (shown == null) Console.WriteLine("No object " + words[1]);
				else Show(shown.transform, "");
				break;
			case "prefs":
				foreach (KeyValuePair<string, string> pair in Engine.Prefs()) Console.WriteLine(pair.Key + " = " + pair.Value);
				break;
			default:
				Console.WriteLine("Commands: press OBJECT METHOD [ARG], key KEY, touch|drag|release X Y, wait SECONDS, scene NAME, show OBJECT, prefs");
				break;
		}
	}

	/// <summary>
	/// Prints the object and then its children, each level indented two more spaces. The text, the
	/// sprite, the alpha when below 1 and the rotation when nonzero are added.
	/// </summary>
	static void Show(Transform t, string indent)
	{
		GameObject go = t.gameObject;
		string line = indent + go.name + (go.activeSelf ? "" : " (inactive)") + " " + t.position + " scale " + t.localScale;
		TextMesh text = go.GetComponent<TextMesh>();
		if (text != null) line += " \"" + text.text + "\"";
		tk2dSprite sprite = go.GetComponent<tk2dSprite>();
		if (sprite != null) line += " sprite " + sprite.CurrentSprite.name + (sprite.color.a < 1 ? " alpha " + sprite.color.a.ToString("F2") : "");
		if (t.eulerAngles.z != 0) line += " rotation " + t.eulerAngles.z.ToString("F0");
		Console.WriteLine(line);
		foreach (Transform child in t) Show(child, indent + "  ");
	}
}
