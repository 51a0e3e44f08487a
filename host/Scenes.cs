using System;
using UnityEngine;

// The game's scenes, made as the engine would load them from its scene files.
public static partial class Scenes
{
	public static bool Loaded;

	// The objects that live across scenes come with the first scene, as in the game's first scene file: a new engine has none.
	public static void Load(string name)
	{
		Console.WriteLine("Scene " + name);
		if (GameObject.FindGameObjectWithTag("Flurry") == null) Persistent();
		Loaded = true;
		if (name == "SceneEpiSelect") EpisodeSelect();
		else if (name.StartsWith("SceneEp")) Episode(int.Parse(name.Substring(7)));
		else if (name == "TutorialScene") Tutorial();
		else if (name == "UIMain") UIMain();
		else if (name == "SceneMenu") LevelMenu();
		else if (name == "IntermediateScene") Intermediate();
		else if (name == "IntroScene") Intro();
		else Debug.LogError("Level '" + name + "' is not known");
	}
}
