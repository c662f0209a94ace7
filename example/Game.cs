// The start: plays Unity's part on the engine stand-in. It builds the scenes (Scenes.cs), runs
// frames at a fixed step and turns a player's typed input into presses, moves and contacts.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	public const string FirstScene = "startLoading";

	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Program", "playerprefs.txt"));
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (!Do(line)) break;
		}
		PlayerPrefs.Save();
	}

	// A fresh start from the first scene; prefs is the saved-progress file (null keeps it in memory).
	public static void Start(string prefs = null)
	{
		Engine.Reset();
		PlayerPrefs.File = prefs;
		Engine.SceneBuilder = Scenes.Build;
		Engine.Build(Scenes.RegisterAssets);
		Engine.LoadScene(FirstScene);
	}

	// One line of input; false ends the run.
	public static bool Do(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		try
		{
			switch (w[0])
			{
			case "quit":
				return false;
			case "wait":
				Engine.Run(Number(w[1]));
				return true;
			case "click":
				Click(string.Join(" ", w.Skip(1)));
				return true;
			case "move":
				Need(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
				Engine.Frame();
				return true;
			case "touch":
				Touch(w[1], w[2]);
				return true;
			case "show":
				Engine.Out.WriteLine(Show(string.Join(" ", w.Skip(1))));
				return true;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			Engine.Out.WriteLine("? " + (e is ArgumentException ? e.Message : "can't read \"" + line + "\""));
			return true;
		}
		Engine.Out.WriteLine("? can't read \"" + line + "\" (wait S, click NAME, move NAME X Y Z, touch A B, show NAME, quit)");
		return true;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// The scene object of that name, a shown one first.
	public static GameObject Find(string name)
	{
		return Engine.SceneObjects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
	}

	static GameObject Need(string name)
	{
		GameObject g = Find(name);
		if (g == null) throw new ArgumentException("no object \"" + name + "\"");
		return g;
	}

	// A press on the shown button of that name.
	public static void Click(string name)
	{
		Button b = UnityEngine.Object.FindObjectsOfType(typeof(Button)).Cast<Button>().FirstOrDefault(x => x.name == name && x.isActiveAndEnabled && x.interactable);
		if (b == null) throw new ArgumentException("no button \"" + name + "\" to press");
		b.Press();
		Engine.Frame();
	}

	// Brings a onto b; the contact comes from the frame's physics, as after a move.
	public static void Touch(string a, string b)
	{
		Need(a).transform.position = Need(b).transform.position;
		Engine.Frame();
	}

	public static string Show(string name)
	{
		GameObject g = Need(name);
		string s = g.name + (g.activeInHierarchy ? " shown" : " hidden") + " at " + g.transform.position + ", rotation " + g.transform.eulerAngles;
		if (g.transform.localScale != Vector3.one) s += ", scale " + g.transform.localScale;
		Text text = g.GetComponent<Text>();
		Image image = g.GetComponent<Image>();
		HealthController health = g.GetComponent<HealthController>();
		EnemyAiNew enemy = g.GetComponent<EnemyAiNew>();
		Elves elves = g.GetComponent<Elves>();
		Camera camera = g.GetComponent<Camera>();
		Animator animator = g.GetComponent<Animator>();
		if (text != null) s += ", text \"" + text.text + "\"";
		if (image != null) s += ", fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture);
		if (health != null) s += ", health " + health.power.ToString(CultureInfo.InvariantCulture);
		if (enemy != null) s += ", health " + enemy.power.ToString(CultureInfo.InvariantCulture);
		if (elves != null) s += ", hp " + elves.Hp;
		if (camera != null) s += ", field of view " + camera.fieldOfView.ToString(CultureInfo.InvariantCulture);
		if (animator != null) s += ", animator speed " + animator.speed.ToString(CultureInfo.InvariantCulture);
		return s;
	}
}
