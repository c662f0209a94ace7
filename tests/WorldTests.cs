/*
 * Exercises enemies, NPC sellers, helpers and pickups in the GamePlay level. Most tests call
 * Level(1), place objects with move, advance time with wait, and then assert on health,
 * PlayerPrefs counters and which objects still exist. Hp reads HealthController.power, Ai reads
 * EnemyAiNew.power, and N counts live scene objects with a given name. Shown joins the names of
 * the glove panel's active entries, and Punch lands repeated fist touches on a target.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class WorldTests : Play
{
	static float Hp(string n) { return Get<HealthController>(n).power; }

	static float Ai(string n) { return Get<EnemyAiNew>(n).power; }

	static int N(string n) { return Engine.SceneObjects.Count(o => o.name == n); }

	// The glove panel's entries that are shown.
	static string Shown()
	{
		return string.Concat(Find("QuantaoContent").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
	}

	static void Punch(string n, int k)
	{
		// The fist is moved away after each touch, so k punches arrive as k separate contacts.
		for (int i = 0; i < k; i++) Do("touch Fist " + n, "move Fist 0 0 0");
	}

	// 14
	[Fact]
	public void BomberBlastsOnce()
	{
		Level(1);
		Do("move Bomber 10 11 1", "wait 4");
		// The blast takes 49 from the player's 100, and the Bomber is gone afterwards.
		Assert.Equal(51, Hp("Player1"));
		Assert.Null(Find("Bomber"));
	}

	// 15
	[Fact]
	public void SellerPanel()
	{
		Level(1);
		Do("touch Player1 NPC_Selling0");
		Assert.True(On("NPCPanel"));
		Do("click GiveUp");
		Assert.False(On("NPCPanel"));
		Do("move Player1 0 10 0", "touch Player1 NPC_Selling0", "click Join");
		Assert.False(On("NPCPanel"));
		// Joining spawns three chest clones and removes the seller.
		Assert.Equal(3, N("baoxiang(Clone)"));
		Assert.Null(Find("NPC_Selling0"));
	}

	// 16
	[Fact]
	public void HealerAndHostileIronMan()
	{
		Level(1);
		Do("move Bomber 10 11 1", "wait 3.5");
		Assert.Equal(51, Hp("Player1"));
		Do("move Player1 60 10 -328", "wait 1.1");
		// Standing at this spot for 1.1 s raises health from 51 to 79.
		Assert.Equal(79, Hp("Player1"));
	}

	// 17
	[Fact]
	public void HelicopterHitsHealerAndFalls()
	{
		Level(1);
		Assert.True(Find("Helicopter").transform.position.x < 1500);
		Do("move Helicopter 10 22 0", "wait 2.1");
		Assert.Equal(28, Get<Elves>("TreatmentElves").Hp);
		// Three player contacts followed by a Shot bring the helicopter down and raise the count
		// from 0 to 1.
		for (int i = 0; i < 3; i++) Do("touch Player1 Helicopter", "move Player1 0 10 0");
		Do("touch Shot Helicopter");
		Assert.Equal(1, PlayerPrefs.GetInt("FellingHelicopter"));
		Assert.True(On("Wreck"));
	}

	// 18
	[Fact]
	public void SnacksOpenGlovePanel()
	{
		Level(1);
		Do("touch Player1 snacks");
		Assert.True(On("QuantaoPanel"));
		// The panel shows entries 1 to 8, while snacks_1 in OtherPickups shows only entry 9.
		Assert.Equal("12345678", Shown());
	}

	// 19
	[Fact]
	public void ThrownCarHitsEnemies()
	{
		Load("GamePlay");
		Do("wait 1.4", "move Gangster(Clone) 60 10 -200");
		Assert.False(On("CarFire"));
		// At x 60 the gangster is out of the car's reach and keeps 150. Moved close, it loses 100
		// within 0.1 s and the car catches fire.
		Assert.Equal(150, Hp("Gangster(Clone)"));
		Do("move Gangster(Clone) 0 10 -150", "wait 0.1");
		Assert.Equal(50, Hp("Gangster(Clone)"));
		Assert.True(On("CarFire"));
	}

	[Fact]
	public void ShooterFiresHalfwayThroughItsClip()
	{
		Level(1);
		Do("move Shooter 15 11 0", "wait 0.4");
		Assert.Equal(0, N("TrueBullet(Clone)"));
		Assert.Equal(100, Hp("Player1"));
		Do("wait 0.2");
		Assert.Equal(1, N("TrueBullet(Clone)"));
		Do("wait 0.4");
		Assert.Equal(0, N("TrueBullet(Clone)"));
		// The bullet appears between 0.4 s and 0.6 s, is gone by 1.0 s and has taken 2 health.
		Assert.Equal(98, Hp("Player1"));
		Assert.Single(Get<Animator>("Shooter").runtimeAnimatorController.animationClips[0].events);
	}

	[Fact]
	public void LastEnemyHomesOnEnemyAndEndsAt120()
	{
		Level(1);
		Do("move Player1 20 10 16", "move LastEnemy 24 11 22", "wait 0.52");
		GameObject b = Find("Zibaozidan");
		Do("wait 0.12");
		// The homing shot is within 1.2 units of a point one unit above the enemy.
		Assert.True(Vector3.Distance(b.transform.position, Find("Enemy(Clone)").transform.position + Vector3.up) < 1.2f);
		Do("wait 0.2");
		Assert.Equal(80, Hp("Enemy(Clone)"));
		Assert.Single(Get<Animator>("LastEnemy").runtimeAnimatorController.animationClips[0].events);
		Do("wait 111");
		Assert.NotNull(Find("LastEnemy"));
		Do("wait 0.5");
		// With Level's 8 s wait included, LastEnemy is still present at 8 + 111.84 = 119.84 s and
		// gone at 120.34 s.
		Assert.Null(Find("LastEnemy"));
		Assert.Equal(1, N("NukeVerticalExplosionFire(Clone)"));
	}

	[Fact]
	public void TankRunsAtEnemyAndBlasts()
	{
		Level(1);
		Do("move Player1 20 10 16", "move Tank 30 11 20", "wait 0.7");
		Transform t = Find("Tank").transform;
		Assert.True(t.position.x < 25);
		Assert.True(t.Find("Blast").gameObject.activeSelf);
		// The tank has closed in from x 30 to below 25, and its blast has left the enemy at 0.
		Assert.Equal(0, Hp("Enemy(Clone)"));
		Do("wait 0.5");
		Assert.Null(Find("Tank"));
	}

	[Fact]
	public void PunchesAndTreeEnemies()
	{
		Level(1);
		// Seeds Unity's random generator so the outcome of the punches is repeatable.
		Random.InitState(1);
		Do("move Shooter 10 11 10", "move LastEnemy -10 11 10", "move Tank 10 11 -10");
		Punch("Shooter", 1);
		Assert.Equal(700, Ai("Shooter"));
		Punch("Shooter", 7);
		Assert.Equal(0, Ai("Shooter"));
		float hp = Hp("Player1");
		Do("wait 2");
		Assert.Equal(hp, Hp("Player1"));
		Assert.True(Hudscript.inst.TreeAttackBool);
		Punch("LastEnemy", 8);
		Punch("Tank", 8);
		Assert.True(Hudscript.inst.TreeExplosion);
		// Punching LastEnemy and Tank leaves two TreeEnemy clones, of types 3 and 4.
		Assert.Equal("34", string.Concat(Engine.SceneObjects.Where(o => o.name == "TreeEnemy(Clone)").Select(o => o.GetComponent<EnemyAiNew>().EnemyType).OrderBy(x => x)));
	}

	[Fact]
	public void DeformedPatrolsFiresAndDropsAttacker()
	{
		Level(1);
		Assert.Null(Find("NPC_Selling1"));
		Assert.Equal(100, Find("NpcDeformed").transform.position.x);
		Do("move Player1 116 16 -300", "wait 6");
		// At this spot the deformed NPC's fire takes 5 health in 6 s.
		Assert.Equal(95, Hp("Player1"));
		Punch("NpcDeformed", 10);
		GameObject a = Find("AttackElves(Clone)");
		Assert.Contains(a, Hudscript.inst.ElvesList);
		Assert.Equal(1, PlayerPrefs.GetInt("AttackElves"));
		Do("wait 0.6");
		// Within 0.6 s the new attack helper has brought the enemy down to 50.
		Assert.Equal(50, Hp("Enemy(Clone)"));
	}

	[Fact]
	public void MissileOutlivesThePlayer()
	{
		Level(1);
		Do("move Player1 116 16 -300", "wait 5.6");
		Assert.Equal(1, N("Missile(Clone)"));
		Object.Destroy(Find("Player1"));
		Do("wait 9");
		Assert.Equal(0, N("Missile(Clone)"));
		// Engine.Out writes to screen, so any exception text the orphaned missile logs would
		// appear here.
		Assert.DoesNotContain("Exception in Missile", screen.ToString());
	}

	[Fact]
	public void IronManTurnsFriendWhenSellerDies()
	{
		Level(1);
		Do("move Player1 60 10 -320", "wait 1.1");
		Punch("NPC_Selling4", 9);
		Assert.True(NPC.IsIronManNpc);
		Punch("NPC_Selling4", 1);
		Do("wait 0.1");
		GameObject m = Find("IronMan");
		// The tenth punch kills the seller, and IronMan becomes a type-3 helper that is saved in
		// its pref and added to ElvesList.
		Assert.Equal(3, m.GetComponent<Elves>().ElvesType);
		Assert.Equal(1, PlayerPrefs.GetInt("IronManElves"));
		Assert.Contains(m, Hudscript.inst.ElvesList);
		// A health bar follows IronMan, placed one unit above it.
		Assert.Contains(Engine.SceneObjects, o => o.GetComponent<HpFollow>()?.target == m && o.transform.position == m.transform.position + Vector3.up);
		Assert.Equal(100, Hp("Player1"));
	}

	[Fact]
	public void HelicopterNeedsThreeContactsAndCounts()
	{
		PlayerPrefs.SetInt("FellingHelicopter", 2);
		Level(1);
		Do("move Helicopter 10 22 0");
		for (int i = 0; i < 2; i++) Do("touch Player1 Helicopter", "move Player1 0 10 0");
		Do("touch Shot Helicopter", "touch Player1 Helicopter", "move Player1 0 10 0", "wait 0.5");
		Assert.Equal(2, PlayerPrefs.GetInt("FellingHelicopter"));
		Assert.True(Find("Helicopter").transform.position.y < 21);
		Do("touch EngineHit Helicopter", "move EngineHit 0 0 0", "touch EngineHit Helicopter", "move Shot 0 0 0", "touch Shot Helicopter");
		Assert.Equal(3, PlayerPrefs.GetInt("FellingHelicopter"));
	}

	[Fact]
	public void OtherPickups()
	{
		Level(1);
		Do("touch Player1 snacks_1");
		Assert.Equal("9", Shown());
		Do("touch Player1 IsSnacks", "wait 1.9");
		Assert.Equal("SnacksView", AbstractTargetFollower.inis.m_Target.name);
		Do("wait 0.2");
		// IsSnacks moves the camera follower to SnacksView by 1.9 s and back to Player1 by 2.1 s.
		Assert.Equal("Player1", AbstractTargetFollower.inis.m_Target.name);
		Do("touch Player1 JumpPickup", "touch Player1 Book", "wait 1");
		Assert.Equal(30, Get<ThirdPersonCharacter>("Player1").m_JumpPower);
		Assert.Null(Find("JumpPickup"));
		Assert.NotNull(Find("Book"));
		// With mode "0", the Book is not taken and the Walker stays at x 200.
		Assert.Equal(200, Find("Walker").transform.position.x);
	}

	[Fact]
	public void BookStartsWalkerInFreeRoam()
	{
		// Level writes "1" to the shijian pref, and with that the Book is taken and the Walker
		// starts.
		Level(1, 0, "1");
		// The walker and its way points may stand under a moved parent.
		Transform path = new GameObject("Path").transform;
		path.position = new Vector3(-1, 0, 0);
		Find("Walker").transform.parent = path;
		for (int i = 1; i <= 12; i++) Find("WayPoint" + i).transform.parent = path;
		Do("touch Player1 Book", "wait 1");
		Assert.Null(Find("Book"));
		Assert.Equal("Walker", AbstractTargetFollower.inis.m_Target.name);
		Assert.False(On("GameplayUI"));
		Do("wait 2.5");
		Assert.True(On("WalkerLanded"));
		Do("wait 4");
		Assert.Null(Find("Walker"));
		// The Walker lands 3.5 s after the touch and is gone after 7.5 s, when the UI and the
		// camera target are restored.
		Assert.True(On("GameplayUI"));
		Assert.Equal("Player1", AbstractTargetFollower.inis.m_Target.name);
	}

	[Fact]
	public void HelicopterDownsHealerThenShootsPlayer()
	{
		PlayerPrefs.SetInt("TreatmentElves", 1);
		Level(1);
		Do("move Helicopter 10 22 0", "wait 31.6");
		Assert.Null(Find("TreatmentElves"));
		Assert.Equal(0, N("ElvesBar(Clone)"));
		Assert.Equal(0, PlayerPrefs.GetInt("TreatmentElves"));
		// After 31.6 s the healer, its bar and its pref are cleared while the player is still
		// unharmed. Another 1.1 s costs 1 health.
		Assert.Equal(100, Hp("Player1"));
		Do("wait 1.1");
		Assert.Equal(99, Hp("Player1"));
	}
}
