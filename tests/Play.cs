using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh through example/, as the program does, with statics and prefs reset.
public abstract class Play
{
	protected readonly StringWriter screen = new StringWriter();

	protected Play()
	{
		Constants.selectedLevel = 1;
		Constants.selectedMission = 1;
		Constants.selectedCharacter = 0;
		Constants.levelComplete = false;
		KillEverything.diduizhi = 0;
		KillEverything.diduizhi_1 = 0;
		Hudscript.durableIndex = 0;
		Hudscript.hujiaIndex = 0;
		Hudscript.quantaoID = 0;
		Hudscript.TrueDie = 0;
		NPC.IsIronManNpc = false;
		NPC.IsIronManNpcDeath = false;
		Engine.Out = screen;
		Game.Start();
	}

	protected static void Wait(float seconds) { Engine.Run(seconds); }

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines) Game.Do(line);
	}

	protected static GameObject Find(string name) { return Game.Find(name); }

	protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

	protected static bool On(string name) { return Find(name).activeInHierarchy; }

	// Straight into a scene, as its loader would hand over.
	protected static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	// GamePlay with the level's strings typed out and the enemies awake.
	protected static GameObject Level(int level, int character = 0, string mode = "0")
	{
		Constants.selectedLevel = level;
		Constants.selectedCharacter = character;
		PlayerPrefs.SetString("shijian", mode);
		Load("GamePlay");
		Wait(8f);
		return GameObject.FindGameObjectWithTag("Player");
	}
}
