// The scenes and Resources assets, as the editor would have made them: objects, components and
// inspector fields only. Art is a blank placeholder; no game logic lives here.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Builds every scene and Resources asset out of plain objects. Build is the scene callback
/// Game.Start hands to Engine.SceneBuilder, and RegisterAssets is the method passed to
/// Engine.Build. The private helpers below each create one object or component and return it, so
/// calls can nest. Only objects, components and fields are wired here; the behaviour lives in the
/// components added.
/// </summary>
public static class Scenes
{
	// --- building blocks ---

	static GameObject Obj(string name, Transform parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
	{
		// The parent is attached before localPosition is set, so x, y and z are relative to the
		// parent when one is given. The active flag is applied last, after the object is placed.
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent);
		g.transform.localPosition = new Vector3(x, y, z);
		g.SetActive(active);
		return g;
	}

	static GameObject Ui(string name, Transform parent = null, bool active = true)
	{
		// UI objects get a RectTransform but no position; only Obj places objects.
		GameObject g = new GameObject(name, typeof(RectTransform));
		if (parent != null) g.transform.SetParent(parent);
		g.SetActive(active);
		return g;
	}

	static Button Btn(string name, Transform parent, UnityAction click, bool active = true)
	{
		Button b = Ui(name, parent, active).AddComponent<Button>();
		// A null click leaves onClick empty, as for the sign-in panel's bottomButton and
		// DoubleButton.
		if (click != null) b.onClick.AddListener(click);
		return b;
	}

	static Text Txt(string name, Transform parent, string text = "")
	{
		Text t = Ui(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Img(string name, Transform parent) { return Ui(name, parent).AddComponent<Image>(); }

	static Collider Body(GameObject g, float radius, bool trigger = false)
	{
		// Every body here is the generic Collider with a radius; the one exception is each car's
		// EnemyKiller, which adds its own BoxCollider. A trigger flag left at false gives a solid
		// body.
		Collider c = g.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	static ParticleSystem Particles(string name, Transform parent, bool active = true) { return Obj(name, parent, active).AddComponent<ParticleSystem>(); }

	// A private [SerializeField] field, as the inspector sets it.
	static void Set(object target, string field, object value)
	{
		// Only instance fields that are not public are searched. A name that matches nothing gives
		// a null FieldInfo, and SetValue on it throws a NullReferenceException, so renaming one of
		// Missile's serialized fields means renaming the string passed here too.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	static GameObject Asset(string path, GameObject g)
	{
		Engine.Register(path, g);
		return g;
	}

	/// <summary>
	/// Reads back paths that RegisterAssets registers. Each Prefab call there sits below the Asset
	/// call for its path (Effects/Explosion before the missile, Effects/Blood before the melee
	/// enemies), and that order has to be kept.
	/// </summary>
	static GameObject Prefab(string path) { return Resources.Load<GameObject>(path); }

	static RuntimeAnimatorController Controller(string defaultState, params AnimationClip[] clips)
	{
		// Each call makes a new controller object, so no two animators share one.
		return new RuntimeAnimatorController { defaultState = defaultState, animationClips = clips };
	}

	// The shooters' attack clip fires NewEvent("end") halfway through each loop; death takes over.
	static RuntimeAnimatorController ShooterController()
	{
		AnimationClip death = new AnimationClip { name = "death", condition = "deathbool", length = 1f };
		AnimationClip attack = new AnimationClip { name = "attack", condition = "attackbool", length = 1f };
		// With a 1 s clip and the event at 0.5 s, NewEvent("end") comes at 0.5 s, 1.5 s, 2.5 s and
		// so on while the attack loops.
		attack.AddEvent(new AnimationEvent { functionName = "NewEvent", stringParameter = "end", time = 0.5f });
		return Controller("idle", death, attack);
	}

	// --- Resources and prefabs ---

	public static void RegisterAssets()
	{
		Engine.Register("UI/CheckOK", new Sprite { name = "CheckOK" });
		Engine.Register("UI/3", new Sprite { name = "3" });
		Engine.Register("UI/5", new Sprite { name = "5" });

		// The Signin template carries a Button and Day, Coins and Icon children; it is only
		// registered, never placed in a scene here.
		GameObject signin = Asset("UI/Signin", Ui("Signin"));
		signin.AddComponent<Button>();
		Txt("Day", signin.transform);
		Txt("Coins", signin.transform);
		Img("Icon", signin.transform);

		GameObject bar = Asset("UI/ElvesBar", Ui("ElvesBar"));
		// The bar's image is its own Bar child, and target is left unset. HpFollow destroys its
		// object on any Update that finds target null, so a copy must get its target before it
		// updates.
		bar.AddComponent<HpFollow>().imagebar = Img("Bar", bar.transform);

		Asset("Effects/Blood", Obj("Blood"));
		Asset("Effects/BloodStain", Obj("BloodStain"));
		Asset("Effects/Shou", Obj("Shou"));
		Asset("Effects/Explosion", Obj("Explosion"));
		Asset("Effects/NukeVerticalExplosionFire", Obj("NukeVerticalExplosionFire"));
		Asset("Prefabs/CarWreck", Obj("CarWreck"));
		Asset("Xiangzi/baoxiang", Obj("baoxiang"));

		// Enemy and Gangster are built asleep, and GangsterWave is built awake; GangsterWave's
		// object is also named Gangster, so copies of the two share a name.
		Asset("Prefabs/Enemy", Melee("Enemy", false));
		Asset("Prefabs/Gangster", Melee("Gangster", false));
		Asset("Prefabs/GangsterWave", Melee("Gangster", true));

		// The bullet is a 0.3-radius trigger with no Rigidbody of its own.
		GameObject bullet = Asset("Enemy/TrueBullet", Obj("TrueBullet"));
		bullet.AddComponent<TrueBullet>();
		Body(bullet, 0.3f, true);
		// Both tree-enemy assets come from the same NewEnemy build at the origin, y 11; they
		// differ only in EnemyType, 4 for the attack one and 3 for the explosion one.
		Asset("Enemy/TreeEnemyAttack", NewEnemy("TreeEnemy", 4));
		Asset("Enemy/TreeEnemyExplosion", NewEnemy("TreeEnemy", 3));

		// Path and name differ here: this Missile object sits at Enemy/daoadn, while Enemy/Missile
		// below holds the NpcDeformed.
		GameObject missile = Asset("Enemy/daoadn", Obj("Missile"));
		Body(missile, 0.5f, true);
		Missile m = missile.AddComponent<Missile>();
		// ExplosionPrefabs, MissileRenderer and MissileEffects are fields that are not public,
		// hence Set instead of plain assignment.
		Set(m, "ExplosionPrefabs", Prefab("Effects/Explosion"));
		Set(m, "MissileRenderer", missile.AddComponent<Renderer>());
		Set(m, "MissileEffects", new[] { Particles("Trail", missile.transform) });

		// NpcDeformed's patrol routes, one per ID.
		string[] routes = { "Enemy/objPos", "Enemy/objPos_1", "Enemy/objPos_2" };
		// Route r has five points, 6 apart on x from 100 to 124, at y 10 and z -300 - 40r: -300
		// for objPos, -340 for objPos_1 and -380 for objPos_2. The points are children of the
		// route, so these numbers are relative to the route object, which Obj leaves at the
		// origin.
		for (int r = 0; r < routes.Length; r++)
		{
			GameObject route = Asset(routes[r], Obj("objPos"));
			// ToArray runs the Select at once, while r still holds this route's index; a deferred
			// query would read r after the loop had moved on.
			route.AddComponent<ObjPos>().ObjPospos = Enumerable.Range(0, 5)
				.Select(i => Obj("RoutePoint" + i, route.transform, true, 100 + 6 * i, 10, -300 - 40 * r)).ToArray();
		}

		GameObject deformed = Asset("Enemy/Missile", Obj("NpcDeformed"));
		// Layer 16 is shared with the enemies built by NewEnemy.
		deformed.layer = 16;
		Body(deformed, 1f);
		deformed.AddComponent<Animator>();
		deformed.AddComponent<bl_MiniMapItem>();
		NpcDeformed d = deformed.AddComponent<NpcDeformed>();
		d.daodaoPos = Obj("Launcher", deformed.transform, true, 0, 3, 0);
		d.healthBar = Img("HealthBar", deformed.transform).gameObject;
		d.Shou = Prefab("Effects/Shou");
		// Runpos is five empty slots; nothing here fills them.
		d.Runpos = new GameObject[5];

		// The companion template is ElvesType 1 at the origin. The scene's IronMan (type 4) and
		// TreatmentElves (type 2) are built separately in GamePlay.
		Asset("Elves/AttackElves", Companion("AttackElves", 1));

		// Registers LevelDetails/lvl1 to lvl21, one Level object each.
		for (int n = 1; n <= 21; n++) Asset("LevelDetails/lvl" + n, Level(n));
	}

	// Levels 1-20 are missions; 21 holds free roam's gangster wave.
	static GameObject Level(int n)
	{
		// Level 4, for example, has two enemies with health 130, one gangster with health 180, an
		// 80 s timer, reward 400 and the text "Mission 1, level 4". Level 21 has no enemies, three
		// gangsters with health 100 and timer 0.
		GameObject g = Obj("lvl" + n);
		LevelDetails l = g.AddComponent<LevelDetails>();
		l.player = Obj("PlayerStart", g.transform, true, 0, 10, 0).transform;
		// Odd levels get one enemy and even levels two: level 3 gives 1 + 2 % 2 = 1, and level 4
		// gives 1 + 3 % 2 = 2.
		int enemies = n == 21 ? 0 : 1 + (n - 1) % 2;
		l.enemies = Enumerable.Range(0, enemies).Select(i =>
		{
			// A first enemy starts at x 20 and a second at x -20, both at y 10 and z 20, relative
			// to the level object.
			EnemyData e = Obj("EnemyStart" + i, g.transform, true, 20 - 40 * i, 10, 20).AddComponent<EnemyData>();
			e.health = 90 + 10 * n;
			e.reward = 10;
			return e;
		}).ToArray();
		l.gangsters = Enumerable.Range(0, n == 21 ? 3 : 1).Select(i =>
		{
			GangstersData e = Obj("GangsterStart" + i, g.transform, true, 0, 10, 30 + 10 * i).AddComponent<GangstersData>();
			// Mission gangsters have 140 + 10n health (150 on level 1, 340 on level 20). Free
			// roam's three have 100 each and start at z 30, 40 and 50.
			e.health = n == 21 ? 100 : 140 + 10 * n;
			return e;
		}).ToArray();
		// Levels 1 to 20 get 60 + 5n seconds (65 to 160). Level 21 gets 0, and Hudscript only
		// counts down a totalTime above 0.
		l.timer = n == 21 ? 0 : 60 + 5 * n;
		l.reward = 100 * n;
		// Five levels make a mission: (n - 1) / 5 + 1 gives mission 1 for levels 1 to 5 and
		// mission 2 for level 6.
		l.mainString = new[] { "Mission " + ((n - 1) / 5 + 1) + ", level " + n + ": defeat every enemy before the time runs out." };
		return g;
	}

	// A melee enemy; a wave's gangsters come awake and chasing.
	static GameObject Melee(string name, bool awake)
	{
		GameObject g = Obj(name);
		g.tag = "Enemy";
		// Reaches chest height (y + 1), where bullets aim.
		Body(g, 1f);
		g.AddComponent<Animator>();
		g.AddComponent<bl_MiniMapItem>();
		g.AddComponent<AudioSource>();
		NavMeshAgent agent = g.AddComponent<NavMeshAgent>();
		// awake switches the NavMeshAgent and EnemyAI together; the sleeping prefabs have both
		// off.
		agent.enabled = awake;
		HealthController h = g.AddComponent<HealthController>();
		h.reward = 10;
		h.healthBar = Img("HealthBar", g.transform).gameObject;
		// The death sound is the AudioSource added above, so that AddComponent must stay ahead of
		// this GetComponent or it returns null.
		h.deathSound = g.GetComponent<AudioSource>();
		EnemyAI ai = g.AddComponent<EnemyAI>();
		ai.enabled = awake;
		ai.followThreshold = 8;
		ai.attackThreshold = 2;
		ai.bloodSplashEffect = Prefab("Effects/Blood");
		ai.mouth = Obj("Mouth", g.transform, true, 0, 1.6f, 0).transform;
		// The arms and leg are small 0.2 triggers at the enemy's origin, and All_colliders_disable
		// is called only after all three are assigned.
		ai.L_Arm = Body(Obj("L_Arm", g.transform), 0.2f, true).gameObject;
		ai.R_Arm = Body(Obj("R_Arm", g.transform), 0.2f, true).gameObject;
		ai.Leg = Body(Obj("Leg", g.transform), 0.2f, true).gameObject;
		ai.All_colliders_disable();
		return g;
	}

	// The new enemies (EnemyAiNew): 1 bomber, 2 shooter, 3 tank, 4 the last enemy.
	static GameObject NewEnemy(string name, int type, float x = 0, float z = 0)
	{
		GameObject g = Obj(name, null, true, x, 11, z);
		g.layer = 16;
		Body(g, 1f);
		// Every type, from bomber to last enemy, gets the shooter controller.
		g.AddComponent<Animator>().runtimeAnimatorController = ShooterController();
		g.AddComponent<bl_MiniMapItem>();
		EnemyAiNew e = g.AddComponent<EnemyAiNew>();
		e.EnemyType = type;
		e.healthBar = Img("HealthBar", g.transform).gameObject;
		e.bloodSplashEffect = Prefab("Effects/Blood");
		e.mouth = Obj("Mouth", g.transform, true, 0, 2, 0);
		e.TrueEnemyAttackSystem = Particles("AttackSystem", g.transform, false).gameObject;
		e.TreeEnemyObjMesh = Obj("Mesh", g.transform);
		e.TreeEnemyObjMesh.AddComponent<Renderer>();
		// The blast is a separate inactive child with a 10-radius trigger carrying EnemyExplosion.
		// ExplosionEffect and AttackSystem also start hidden.
		e.Collider = Obj("Blast", g.transform, false);
		Body(e.Collider, 10f, true);
		e.Collider.AddComponent<EnemyExplosion>();
		e.ExplosionEffect = Obj("ExplosionEffect", g.transform, false);
		return g;
	}

	static GameObject Companion(string name, int type, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = Obj(name, null, true, x, y, z);
		// Gravity is off, so a companion stays at the height it is placed. obj points back at the
		// companion itself.
		g.AddComponent<Rigidbody>().useGravity = false;
		g.AddComponent<Animator>();
		Elves e = g.AddComponent<Elves>();
		e.ElvesType = type;
		e.obj = g;
		e.AttackSystem = Particles("AttackSystem", g.transform).gameObject;
		e.HitSystem = Particles("HitSystem", g.transform).gameObject;
		// Attack and hit particles start active; explosion and combustion particles start hidden.
		e.ExplosionSystem = Particles("ExplosionSystem", g.transform, false).gameObject;
		e.CombustionSystem = Particles("CombustionSystem", g.transform, false).gameObject;
		return g;
	}

	// --- scenes ---

	public static void Build(string scene)
	{
		// The names must match Game.FirstScene for the first load. An unknown name only logs an
		// error and builds nothing.
		if (scene == "startLoading") Splash();
		else if (scene == "MenuScene") Menu();
		else if (scene == "LoadingScene") Loading();
		else if (scene == "GamePlay") GamePlay();
		else Debug.LogError("no scene named " + scene);
	}

	static void Splash()
	{
		// The loader sits on the Splash UI object, with its bar, text and spinner as its children.
		startLoading s = Ui("Splash").AddComponent<startLoading>();
		s.loadingBar = Img("LoadingBar", s.transform);
		s.loadingText = Txt("LoadingText", s.transform, "Loading...");
		s.imagebg = Img("Spinner", s.transform);
	}

	static void Loading()
	{
		LoadingScene s = Ui("Loading").AddComponent<LoadingScene>();
		s.loadingBar = Img("LoadingBar", s.transform);
		s.imagebg = Img("Spinner", s.transform);
		s.percentage = Txt("Percentage", s.transform);
	}

	static void Menu()
	{
		GameObject menuObject = Obj("Menu");
		Menu m = menuObject.AddComponent<Menu>();
		// Menu's audio sources sit on children of the Menu object, while the UI goes on a separate
		// Canvas object.
		m.BGMusic = Obj("BGMusic", menuObject.transform).AddComponent<AudioSource>();
		m.ButtonClickSound = Obj("ClickSound", menuObject.transform).AddComponent<AudioSource>();
		Transform canvas = Ui("Canvas").transform;
		m.menuBG = Ui("MenuBG", canvas);
		m.title = Ui("Title", canvas);
		m.Wallet = Txt("Wallet", canvas);
		// playBtn is also the first entry of menuBtns, so the array holds six buttons with Play at
		// index 0.
		m.playBtn = Btn("Play", canvas, m.OnPlayBtnPressed).gameObject;
		m.menuBtns = new[]
		{
			m.playBtn,
			Btn("Exit", canvas, m.OnExitPressed).gameObject,
			Btn("MoreApps", canvas, m.MoreApps).gameObject,
			Btn("RateUs", canvas, m.OnRateUs).gameObject,
			Btn("Achievements", canvas, m.chengjiu).gameObject,
			Btn("SignIn", canvas, m.OnDailyCheck).gameObject,
		};
		m.loadingPanel = Ui("LoadingPanel", canvas);
		m.loadingBar = Img("LoadingBar", m.loadingPanel.transform);
		m.loadingzhuan = Img("LoadingSpinner", m.loadingPanel.transform);
		m.loadingText = Txt("LoadingText", m.loadingPanel.transform, "Loading...");

		// The exit, mode, selection, achievement and sign-in screens all start hidden. At first
		// only the background, title, wallet, main buttons and loading panel are shown.
		m.exitScreen = Ui("ExitScreen", canvas, false);
		Btn("Yes", m.exitScreen.transform, m.OnExitYes);
		Btn("No", m.exitScreen.transform, m.OnExitNo);

		m.xuanze = Ui("ModeSelection", canvas, false);
		Btn("Missions", m.xuanze.transform, m.Renwu);
		Btn("FreeRoam", m.xuanze.transform, m.pohuai);
		Btn("ModeBack", m.xuanze.transform, () => m.OnBackBtnPressed("pohuai"));

		m.PlayerSelectionScreen = Ui("PlayerSelection", canvas, false);
		PlayerSelection p = m.PlayerSelectionScreen.AddComponent<PlayerSelection>();
		p.Characters = new[] { Ui("Character1", p.transform), Ui("Character2", p.transform), Ui("Character3", p.transform) };
		p.leftBtn = Btn("Left", p.transform, p.leftBtnPressed).gameObject;
		p.rightBtn = Btn("Right", p.transform, p.rightBtnPressed).gameObject;
		// OK hides character choice and shows mode selection directly, without a Menu method.
		Btn("OK", p.transform, () =>
		{
			m.PlayerSelectionScreen.SetActive(false);
			m.xuanze.SetActive(true);
		});
		Btn("PlayerBack", p.transform, () => m.OnBackBtnPressed("PlayerSelection"));

		m.MissionSelectionScreen = Ui("MissionSelection", canvas, false);
		MissionSelection ms = m.MissionSelectionScreen.AddComponent<MissionSelection>();
		ms.levelsContent = new GameObject[4];
		ms.BgContent = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// mission is copied inside the loop so each lambda keeps its own number; capturing i
			// instead would give every button the after-loop value, i + 1 = 5.
			int mission = i + 1;
			Button b = Btn("MissionButton" + mission, ms.transform, () => m.OnMissionPressed(mission));
			// Mission buttons start non-interactable with a Lock child. Game.Click skips a button
			// that is not interactable, so a mission can be pressed only once something enables
			// its button.
			b.interactable = false;
			Ui("Lock", b.transform);
			ms.levelsContent[i] = b.gameObject;
			ms.BgContent[i] = Ui("MissionBg" + mission, ms.transform, false);
			Ui("Frame", ms.BgContent[i].transform);
			Ui("Blink", ms.BgContent[i].transform);
		}
		Btn("MissionBack", ms.transform, () => m.OnBackBtnPressed("MissionSelection"));

		m.LevelSelectionScreen = Ui("LevelSelection", canvas, false);
		LevelIndex li = m.LevelSelectionScreen.AddComponent<LevelIndex>();
		GameObject[] groups = Enumerable.Range(1, 4).Select(k => Ui("Mission" + k, li.transform, false)).ToArray();
		m.Mission1 = groups[0];
		m.Mission2 = groups[1];
		m.Mission3 = groups[2];
		m.Mission4 = groups[3];
		li.levels = new GameObject[20];
		for (int i = 0; i < 20; i++)
		{
			int level = i + 1;
			// Buttons go five to a mission group: level 7 has i = 6 and lands under groups[1],
			// Mission2. level is copied per pass for the same reason as mission above.
			Button b = Btn("Level" + level, groups[i / 5].transform, () => li.LevelSelect(level));
			b.interactable = false;
			// Each level button has a hidden New marker and a Lock, and starts locked like the
			// mission buttons.
			Ui("New", b.transform, false);
			Ui("Lock", b.transform);
			li.levels[i] = b.gameObject;
		}
		Btn("LevelBack", li.transform, () => m.OnBackBtnPressed("LevelSelection"));

		m.AchievementPlane = Ui("AchievementPanel", canvas, false);
		Btn("AchievementClose", m.AchievementPlane.transform, m.chengjiuClose);

		m.DailyCheckPlane = Ui("DailyCheck", canvas, false);
		DailyCheckPlane d = m.DailyCheckPlane.AddComponent<DailyCheckPlane>();
		Transform bg = Ui("Bg", d.transform).transform;
		// bottomButton has no click handler and a Label text child; DoubleButton starts hidden and
		// also has no handler.
		Txt("Label", Btn("bottomButton", bg, null).transform);
		d.dublebutton = Btn("DoubleButton", bg, null, false).gameObject;
		// Parentobj is an empty Days container.
		d.Parentobj = Ui("Days", d.transform);
		d.BG = Ui("Day7Panel", d.transform, false);
		Btn("Day7Close", d.BG.transform, d.OnCloseBg);
		d.BG1 = Ui("Day3Panel", d.transform, false);
		Btn("Day3Close", d.BG1.transform, d.OnCloseBg3);
		Btn("SignInClose", d.transform, d.OnClose);
	}

	static void GamePlay()
	{
		// The HUD.
		Hudscript h = Ui("HUD").AddComponent<Hudscript>();
		Transform hud = h.transform;
		// Gameplay UI and controls start hidden; the instructions object and the walker are handed
		// these same two objects.
		h.gameplayUI = Ui("GameplayUI", hud, false);
		h.healthBar = Img("HealthBar", h.gameplayUI.transform);
		h.controlFreakUI = Ui("Controls", hud, false);
		h.rewardText = Txt("RewardText", hud);
		h.QuantaoPanel = Ui("QuantaoPanel", hud, false);
		h.QuantaoPanelContent = Ui("QuantaoContent", h.QuantaoPanel.transform);
		// The glove panel's content holds children named 1 to 9, while SelectImage holds Select1
		// to Select9 at indices 0 to 8.
		for (int i = 1; i <= 9; i++) Ui(i.ToString(), h.QuantaoPanelContent.transform);
		h.SelectImage = Enumerable.Range(1, 9).Select(i => Ui("Select" + i, h.QuantaoPanel.transform)).ToArray();
		h.durableNumberPanel = Ui("DurablePanel", hud, false);
		h.durableNumberText = Txt("DurableText", h.durableNumberPanel.transform);
		h.levelCompletePanel = Ui("LevelComplete", hud, false);
		h.levelFailedPanel = Ui("LevelFailed", hud, false);
		SpecialAttackLoading special = Ui("SpecialAttack", hud).AddComponent<SpecialAttackLoading>();
		special.loadingCover = Img("SpecialCover", special.transform);

		instructions ins = Obj("Instructions").AddComponent<instructions>();
		ins.text = Txt("InstructionText", Ui("InstructionPanel", hud).transform);
		ins.gamescreen = h.gameplayUI;
		ins.controlFreakUI = h.controlFreakUI;
		// An untouched inspector array: empty, not null (free roam never sets it).
		ins.mainString = new string[0];

		// The three characters, all hidden until LevelSpawner places the chosen one.
		GameObject[] players = Enumerable.Range(1, 3).Select(Player).ToArray();

		LevelSpawner spawner = Obj("LevelSpawner").AddComponent<LevelSpawner>();
		// Player1 to Player3 sit at indices 0 to 2, so a Constants.selectedCharacter of 0 picks
		// Player1.
		spawner.Player = players;
		spawner.Enemy = Prefab("Prefabs/Enemy");
		spawner.Gangster = Prefab("Prefabs/Gangster");
		// Both wave fields get the same awake GangsterWave prefab.
		spawner.EnemyJiangcha = Prefab("Prefabs/GangsterWave");
		spawner.GangsterJiangcha = Prefab("Prefabs/GangsterWave");
		spawner.finish = Obj("Finish");
		spawner.ins = ins;
		spawner.Liftables = Obj("Liftables");

		// The scripted walker, its way points and the camera follower.
		JuQingNPC walker = Obj("Walker", null, true, 200, 31.17f, -255).AddComponent<JuQingNPC>();
		walker.tag = "JQNPC";
		walker.gameObject.AddComponent<Animator>();
		walker.gameObject.AddComponent<Rigidbody>();
		Body(walker.gameObject, 0.5f);
		// The walker starts at (200, 31.17, -255), and its twelve way points run along x in steps
		// of 0.75, from 200.75 to 209, at the same height and z.
		walker.wayPoints = Enumerable.Range(1, 12).Select(i => Obj("WayPoint" + i, null, true, 200 + 0.75f * i, 31.17f, -255).transform).ToArray();
		walker.Ui = h.gameplayUI;
		walker.caozuoUi = h.controlFreakUI;
		walker.prop_1 = Obj("WalkerProp", null, false);
		walker.instance = Obj("WalkerLanded");
		AbstractTargetFollower follower = Obj("CameraRig").AddComponent<AbstractTargetFollower>();
		// The follower's targets are the walker first, then a fixed SnacksView point at (170, 20,
		// -240).
		follower.targets = new[] { walker.transform, Obj("SnacksView", null, true, 170, 20, -240).transform };

		// Pickups.
		Body(Obj("Book", null, true, 150, 10, -250), 1f).gameObject.AddComponent<Pengzhuang>().gameObject.AddComponent<bl_MiniMapItem>();
		// The pickups line up along x from 150 to 175, 5 apart, at y 10 and z -250, each as a
		// solid 1-radius body.
		Body(Obj("snacks", null, true, 160, 10, -250), 1f).gameObject.AddComponent<prop>();
		Body(Obj("snacks_1", null, true, 165, 10, -250), 1f).gameObject.AddComponent<prop>();
		Body(Obj("IsSnacks", null, true, 170, 10, -250), 1f).gameObject.AddComponent<prop>();
		Body(Obj("JumpPickup", null, true, 175, 10, -250), 1f).gameObject.AddComponent<Propwad>();

		// NPCs: type 1 sells, NPC_Selling1 turns into an NpcDeformed, NPC_Selling4 rouses IronMan.
		NPC seller = Npc("NPC_Selling0", 1, false, 120, -280);
		// Only the seller gets an NPC panel, placed on the HUD, with Join and GiveUp wired to its
		// handlers.
		seller.NPCPanel = Ui("NPCPanel", hud, false);
		Btn("Join", seller.NPCPanel.transform, seller.OnText);
		Btn("GiveUp", seller.NPCPanel.transform, seller.Onfangqi);
		Npc("NPC_Selling1", 2, true, 100, -300);
		// On the route's first leg: a leg is walked for 6 s at 3 units a second.
		Body(Obj("MissilePos", null, true, 118, 10, -300), 1f, true);
		Npc("NPC_Selling4", 3, true, 60, -340);
		// IronMan sits 8 units from NPC_Selling4 along z, at (60, 12.57, -332).
		Companion("IronMan", 4, 60, 12.57f, -332);
		// TreatmentElves stays at the origin and is the only entry the HUD's ElvesList gets here.
		h.ElvesList.Add(Companion("TreatmentElves", 2));

		// The helicopter and what can down it: a shot (layer 8) and an engine hit (layer 12).
		GameObject heli = Obj("Helicopter", null, true, 1500, 22, 0);
		// The helicopter starts far out at x 1500, floating with gravity off. Its smoke, fire and
		// wreck children start hidden, while its gunfire particles are active.
		Body(heli, 2f);
		heli.AddComponent<Animator>();
		heli.AddComponent<Rigidbody>().useGravity = false;
		heli.AddComponent<Renderer>();
		Helicopter copter = heli.AddComponent<Helicopter>();
		copter.jiedian = Obj("Marker", heli.transform);
		copter.kaihuo = Particles("Gunfire", heli.transform);
		copter.texiao = Obj("Smoke", heli.transform, false);
		copter.texiao1 = Obj("Fire", heli.transform, false);
		copter.texiao2 = Obj("Wreck", heli.transform, false);
		// The shot and engine-hit bodies are placed apart from the helicopter, at x -500 and -520,
		// y 10.
		Body(Obj("Shot", null, true, -500, 10, 0), 0.3f).gameObject.layer = 8;
		Body(Obj("EngineHit", null, true, -520, 10, 0), 0.3f).gameObject.layer = 12;

		// Traffic: ten cars to punch and one already thrown.
		for (int i = 1; i <= 10; i++) Car("Car" + i, 50 + 10 * i, -200, false);
		// Car1 to Car10 sit at x 60 to 150 along z -200. ThrownCar is the only car built with
		// thisCarIsThrown set.
		Car("ThrownCar", 0, -150, true);

		// The four new enemies share x 2000 and are spaced 40 apart in z, from 0 to 120.
		NewEnemy("Bomber", 1, 2000, 0);
		NewEnemy("Shooter", 2, 2000, 40);
		NewEnemy("Tank", 3, 2000, 80);
		NewEnemy("LastEnemy", 4, 2000, 120);

		Camera minimap = Obj("MinimapCamera", null, true, 0, 50, 0).AddComponent<Camera>();
		// The minimap's LookAtCamera is given players[0], Player1.
		minimap.gameObject.AddComponent<LookAtCamera>().Player = players[0];
		ObjectRotation coin = Obj("Coin", null, true, 10, 10, -10).AddComponent<ObjectRotation>();
		// The coin spins about y at speed 90.
		coin.y = true;
		coin.speed = 90;
	}

	static GameObject Player(int n)
	{
		// Players are built hidden and tagged Player; Hudscript.Start finds the player by that
		// tag.
		GameObject g = Obj("Player" + n, null, false);
		g.tag = "Player";
		// Reaches chest height (y + 1), where bullets aim.
		Body(g, 1f);
		g.AddComponent<Rigidbody>();
		// The Grounded controller has Grounded as its default state and no clips.
		g.AddComponent<Animator>().runtimeAnimatorController = Controller("Grounded");
		g.AddComponent<AudioSource>();
		HealthController h = g.AddComponent<HealthController>();
		h.isPlayer = true;
		// Hudscript reads this power at Start as the full value, so the player's bar fill is power
		// / 100.
		h.power = 100;
		h.playerMouth = Obj("Mouth", g.transform, true, 0, 1.6f, 0);
		h.bloodStain = Prefab("Effects/BloodStain");
		h.HPobj = Obj("HP", g.transform, false);
		// As with the melee enemies, this reuses the AudioSource added above.
		h.deathSound = g.GetComponent<AudioSource>();
		g.AddComponent<Quantao>();
		g.AddComponent<ThirdPersonCharacter>();
		g.AddComponent<CarLift>();
		// The punching hand, raised above an enemy's body.
		GameObject fist = Obj("Fist", g.transform, true, 0, 1.6f, 1);
		// The fist is a 0.5 trigger one unit in front of the player at y 1.6, and its
		// KillEverything gets the fist's own AudioSource as CarExplosion.
		Body(fist, 0.5f, true);
		fist.AddComponent<KillEverything>().CarExplosion = fist.AddComponent<AudioSource>();
		return g;
	}

	static NPC Npc(string name, int type, bool selling, float x, float z)
	{
		GameObject g = Obj(name, null, true, x, 10, z);
		// NPCs use layer 14, apart from the enemies' 16.
		g.layer = 14;
		Body(g, 1f);
		g.AddComponent<bl_MiniMapItem>();
		NPC n = g.AddComponent<NPC>();
		n.NpcType = type;
		n.IsSelling = selling;
		n.healthBar = Img("HealthBar", g.transform).gameObject;
		n.Shou = Prefab("Effects/Shou");
		return n;
	}

	static void Car(string name, float x, float z, bool thrown)
	{
		GameObject g = Obj(name, null, true, x, 10, z);
		g.tag = "Car";
		Body(g, 1.5f);
		g.AddComponent<Rigidbody>();
		// Each car's wreck is the shared Prefabs/CarWreck asset.
		g.AddComponent<NavMeshMovementTraffic>().DestructionPrefab = Prefab("Prefabs/CarWreck");
		ThrowingCarModule t = g.AddComponent<ThrowingCarModule>();
		t.thisCarIsThrown = thrown;
		t.Fire = Obj("CarFire", g.transform, false);
		t.enemyKiller = Obj("EnemyKiller", g.transform);
		// EnemyKiller's BoxCollider starts disabled and is then made a trigger of radius 2. The
		// AddComponent must come first, since the next two lines fetch the collider with
		// GetComponent.
		t.enemyKiller.AddComponent<BoxCollider>().enabled = false;
		t.enemyKiller.GetComponent<BoxCollider>().isTrigger = true;
		t.enemyKiller.GetComponent<BoxCollider>().radius = 2f;
		t.explosion = g.AddComponent<AudioSource>();
	}
}
