/*
 * Drives the GamePlay scene through the test base's helpers (Load, Do, Wait, Find, Get, On) and
 * checks fighting: level setup from the chosen level and character, punch damage by character and
 * bought items, glove and armour wear, an enemy's chase and attack, free-roam car waves, and
 * winning or losing with their coin and progress changes. Hit measures one punch by reading a
 * HealthController's power, moving the fist away and then onto the target, and running one Engine
 * frame. PlayerPrefs keys and the static Hudscript wear counters are set before Go, so the scene
 * finds them when it loads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class FightTests : Play
{
	// GamePlay just loaded, the strings not yet typed out.
	static void Go(int level, int c = 0)
	{
		// The choice goes into the static Constants before Load. LevelStart shows the character
		// index starts at 0: level 2 with c = 1 turns on Player2.
		Constants.selectedLevel = level;
		Constants.selectedCharacter = c;
		Load("GamePlay");
	}

	static HealthController[] All(string n)
	{
		// Names are matched exactly, so spawned copies are looked up as "Enemy(Clone)". Tests that
		// take e[0] and e[1] use the order FindObjectsOfType returns.
		return Object.FindObjectsOfType(typeof(HealthController)).Cast<HealthController>().Where(h => h.name == n).ToArray();
	}

	// A punch: the fist leaves, then lands on h; returns the damage.
	static float Hit(HealthController h)
	{
		// Power is read before the punch, so the result is only this hit's loss. A hit that does
		// nothing returns 0, as the second quick hit in HitCooldownAndFire does.
		float p = h.power;
		Do("move Fist 0 0 0");
		Find("Fist").transform.position = h.transform.position;
		// The fist lands on the target at its position, and this single frame is what the measured
		// loss covers.
		Engine.Frame();
		return p - h.power;
	}

	static float Hit(string n) { return Hit(Get<HealthController>(n)); }

	[Fact]
	public void LevelStart()
	{
		// RoleTime is stored before the scene loads. With RoleTime at 5, level 2 reports 75 s of
		// total time and a reward of 200.
		PlayerPrefs.SetInt("RoleTime", 5);
		Go(2, 1);
		Hudscript hud = Get<Hudscript>("HUD");
		Assert.Equal(75f, hud.totalTime);
		Assert.Equal(200, hud.levelReward);
		GameObject p = Find("Player2");
		Assert.True(p.activeSelf && !Find("Player1").activeSelf);
		Assert.True(p.transform.position == new Vector3(0, 10, 0));
		// Concat puts the two Enemy clones at 110 power ahead of the Gangster clone at 160.
		HealthController[] e = All("Enemy(Clone)").Concat(All("Gangster(Clone)")).ToArray();
		Assert.Equal(new[] { 110f, 110f, 160f }, e.Select(h => h.power));
		Assert.False(On("Finish"));
		// After 7 s the gameplay UI and the enemies' AI are still off. By 8 s the instruction is
		// typed out, the panel is gone, and every enemy's EnemyAI and NavMeshAgent are enabled.
		Wait(7);
		Assert.False(On("GameplayUI") || e[0].GetComponent<EnemyAI>().enabled);
		Wait(1);
		Assert.Equal("Mission 1, level 2: defeat every enemy before the time runs out.", Get<UnityEngine.UI.Text>("InstructionText").text);
		Assert.True(On("GameplayUI") && !On("InstructionPanel"));
		Assert.All(e, h => Assert.True(h.GetComponent<EnemyAI>().enabled && h.GetComponent<NavMeshAgent>().enabled));
	}

	[Fact]
	public void PunchKillsAndPays()
	{
		Level(1);
		HealthController e = Get<HealthController>("Enemy(Clone)");
		// One touch kills this enemy and raises the default 100 coins to 110. It also counts one
		// DeadEnemy and hides the enemy's minimap marker.
		Do("touch Fist Enemy(Clone)");
		Assert.True(e.isDead);
		Assert.Equal(110, GameData.GetRewardCoin());
		Assert.Equal(1, PlayerPrefs.GetInt("DeadEnemy"));
		Assert.False(e.GetComponent<bl_MiniMapItem>().markerShown);
	}

	[Fact]
	public void EnemyChasesAndAttacks()
	{
		GameObject p = Level(1);
		Object.Destroy(Find("TreatmentElves"));
		EnemyAI e = Get<EnemyAI>("Enemy(Clone)");
		Animator a = e.GetComponent<Animator>();
		System.Func<bool> hits = () => a.GetBool("isAttacking") || a.GetBool("leftPunch") || a.GetBool("rightPunch");
		Assert.False(e.isAlert);
		// Seeding Random makes the run repeat the same way each time.
		Random.InitState(1);
		Do("move Player1 20 10 13.5", "wait 0.5");
		// While the player's power is 0, the enemy reaches it and stands idle with isAttacking set
		// but no attack animation flag. Raising power back to 100 makes one frame start an attack.
		p.GetComponent<HealthController>().power = 0;
		Assert.True(e.isAlert && a.GetBool("isRunning"));
		Assert.True(e.GetComponent<NavMeshAgent>().destination == p.transform.position);
		// Half a second in, the enemy has moved below 19.5 on z toward the player. Two seconds
		// later it is within 2 units.
		Assert.True(e.transform.position.z < 19.5f);
		Do("wait 2");
		Assert.True(Vector3.Distance(e.transform.position, p.transform.position) < 2);
		Assert.True(a.GetBool("isIdle") && !hits() && e.isAttacking);
		p.GetComponent<HealthController>().power = 100;
		Engine.Frame();
		Assert.True(hits());
	}

	[Fact]
	public void FreeRoamCarsBringWave()
	{
		GameObject p = Level(1, 0, "1");
		// In this start the player stands at a fixed point, with the camera rig on it and no Enemy
		// clones.
		Assert.True(p.transform.position == new Vector3(188.78f, 10.57f, -293.94f));
		Assert.True(Find("CameraRig").transform.position == p.transform.position);
		Assert.Empty(All("Enemy(Clone)"));
		Assert.True(On("GameplayUI"));
		// Nine cars are hit first. After 0.1 s PEnemy3 has still not appeared, so it is the tenth
		// car that brings the wave.
		for (int i = 1; i < 10; i++) Do("touch Fist Car" + i);
		Do("wait 0.1");
		Assert.Null(Find("PEnemy3"));
		Do("touch Fist Car10", "wait 0.1");
		Assert.Null(Find("Car10"));
		// All ten hit cars leave a CarWreck clone. PEnemy3, PEnemy6 and PEnemy9 each come in at
		// 100 power.
		Assert.Equal(10, Engine.SceneObjects.Count(g => g.name == "CarWreck(Clone)"));
		Assert.Equal(new[] { 100f, 100f, 100f }, new[] { "PEnemy3", "PEnemy6", "PEnemy9" }.Select(n => Get<HealthController>(n).power));
		Assert.False(On("LevelFailed"));
	}

	[Fact]
	public void DamageByCharacterAndFlags()
	{
		string[] f = { "Ultimate", "UltimateIndex", "3Ultimate" };
		// On level 20, character 0 hits for 100, character 1 for 70 and character 2 for 150. Each
		// character's own flag in f adds 20, and the flag is reset to 0 so the next character
		// starts plain.
		float[] plain = { 100, 70, 150 }, up = { 120, 90, 170 };
		for (int c = 0; c < 3; c++)
		{
			Go(20, c);
			HealthController[] e = All("Enemy(Clone)");
			Assert.Equal(plain[c], Hit(e[0]));
			PlayerPrefs.SetInt(f[c], 1);
			Assert.Equal(up[c], Hit(e[1]));
			PlayerPrefs.SetInt(f[c], 0);
		}
	}

	[Fact]
	public void GloveAndArmourWear()
	{
		PlayerPrefs.SetInt("Ordinary", 1);
		PlayerPrefs.SetInt("Putongdouble", 1);
		// Both wear counters start one short of 150.
		Hudscript.durableIndex = 149;
		Hudscript.hujiaIndex = 149;
		Go(20);
		HealthController[] e = All("Enemy(Clone)");
		Assert.Equal(120f, Hit(e[0]));
		// The first hit adds 0.5 wear, shown as 149.5/150. The second hit reaches 150: it clears
		// Ordinary, sets durableIndex back to 0 and hides DurablePanel. The next hit with no glove
		// does 100.
		Assert.Equal("149.5/150", Get<UnityEngine.UI.Text>("DurableText").text);
		Assert.Equal(120f, Hit(e[1]));
		Assert.Equal(0, PlayerPrefs.GetInt("Ordinary"));
		Assert.Equal(0f, Hudscript.durableIndex);
		Assert.False(On("DurablePanel"));
		Assert.Equal(100f, Hit("Gangster(Clone)"));
		// Two gloves step past 150 at once.
		PlayerPrefs.SetInt("QuantaoThunder", 1);
		PlayerPrefs.SetInt("QuantaoTreatment", 1);
		Hudscript.durableIndex = 149;
		// Starting again from 149, a single hit with both gloves ends QuantaoThunder and sets the
		// counter back to 0.
		Hit("Gangster(Clone)");
		Assert.Equal(0, PlayerPrefs.GetInt("QuantaoThunder"));
		Assert.Equal(0f, Hudscript.durableIndex);
		// New armour: the bomber's 49 is halved, and the 150th hit breaks it.
		PlayerPrefs.SetInt("QuantaoArmor", 1);
		Do("move Bomber 0 11 8", "wait 3");
		// 100 − 24.5 = 75.5 after 3 s next to the bomber. That same hit is the 150th on the
		// armour, so QuantaoArmor and hujiaIndex both drop to 0.
		Assert.Equal(75.5f, Get<HealthController>("Player1").power);
		Assert.Equal(0, PlayerPrefs.GetInt("QuantaoArmor"));
		Assert.Equal(0, Hudscript.hujiaIndex);
	}

	[Fact]
	public void HitCooldownAndFire()
	{
		PlayerPrefs.SetInt("QuantaoFire", 1);
		Go(1);
		HealthController g = Get<HealthController>("Gangster(Clone)");
		Assert.Equal(100f, Hit(g));
		// A hit straight after the first deals 0. The fire then lowers the Gangster to 48 after 1
		// s and to 46 after another second, and the next hit kills it.
		Assert.Equal(0f, Hit(g));
		Wait(1);
		Assert.Equal(48f, g.power);
		Wait(1);
		Assert.Equal(46f, g.power);
		Hit(g);
		Assert.True(g.isDead);
	}

	[Fact]
	public void CompletesOnlyWhenAllDead()
	{
		Go(1);
		Do("touch Fist Enemy(Clone)", "wait 3.1");
		// The killed enemy is gone 3.1 s later. The Gangster still lives, so the level is not yet
		// complete.
		Assert.Null(Find("Enemy(Clone)"));
		Assert.False(On("LevelComplete"));
		// The Gangster takes two touches 1 s apart, with the fist moved away in between. The win
		// leaves 220 coins, level 2 and mission 1.
		Do("touch Fist Gangster(Clone)", "wait 1", "move Fist 0 0 0", "touch Fist Gangster(Clone)", "wait 3.1");
		Assert.True(On("LevelComplete"));
		Assert.Equal(220, GameData.GetRewardCoin());
		Assert.Equal(2, GameData.GetCurrentLevel());
		Assert.Equal(1, GameData.GetCurrentMission());
		// Every fifth level opens the next mission; a won level's 5 s timer stops.
		GameData.SetCurrentLevel(5);
		PlayerPrefs.SetInt("RoleTime", -80);
		Go(5, 2);
		Hit("Enemy(Clone)");
		Hit("Gangster(Clone)");
		Wait(1);
		Hit("Gangster(Clone)");
		// Two kills 1 s apart pay the level reward once.
		int coins = GameData.GetRewardCoin();
		Wait(7.2f);
		// Winning level 5 moves level to 6 and mission to 2. LevelFailed stays off even with
		// RoleTime at −80.
		Assert.Equal(coins + Get<Hudscript>("HUD").levelReward, GameData.GetRewardCoin());
		Assert.Equal(6, GameData.GetCurrentLevel());
		Assert.Equal(2, GameData.GetCurrentMission());
		Assert.False(On("LevelFailed"));
		// A death after the win is no kill and keeps the player.
		Get<HealthController>("Player3").HealthDeduct(100);
		Wait(3.1f);
		// The player is still there 3.1 s after that death.
		Assert.NotNull(Find("Player3"));
	}

	[Fact]
	public void PlayerDeathFails()
	{
		GameObject p = Level(1);
		Object.Destroy(Find("TreatmentElves"));
		HealthController h = p.GetComponent<HealthController>();
		Wait(0.1f);
		h.HealthDeduct(60);
		// 60 damage takes the player from 100 to 40. The second 60 a second later is fatal.
		Assert.Equal(40f, h.power);
		Wait(1);
		h.HealthDeduct(60);
		Assert.False(On("GameplayUI") || On("LevelFailed"));
		Wait(2.9f);
		Assert.False(On("LevelFailed"));
		Wait(0.2f);
		// LevelFailed appears between 2.9 and 3.1 s after the death, and the coins stay at the
		// default 100.
		Assert.True(On("LevelFailed"));
		Assert.Equal(100, GameData.GetRewardCoin());
	}

	[Fact]
	public void TimerFails()
	{
		PlayerPrefs.SetInt("RoleTime", -62);
		Go(1);
		Wait(5.9f);
		// With RoleTime at −62, Constants.levelComplete is already true at 5.9 s. LevelFailed
		// shows only between 5.9 and 6.1 s.
		Assert.True(Constants.levelComplete);
		Assert.False(On("LevelFailed"));
		Wait(0.2f);
		Assert.True(On("LevelFailed"));
	}
}
