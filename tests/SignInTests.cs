/*
 * Tests the daily sign-in panel and a few small gameplay behaviours by driving a fresh game with
 * scripted clicks and timed waits. The constructor loads MenuScene for every test. Open writes a
 * claim count and last-claim time into PlayerPrefs and then reopens the panel, so the panel starts
 * from that seeded state. RewardsByDay claims days 1 to 8 in turn, and Unlocks checks and clears
 * the two unlock prefs after each press. The last two tests load GamePlay and check camera, coin,
 * cover and animator values after set waits.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SignInTests : Play
{
	static int Coins { get { return GameData.GetRewardCoin(); } }

	static Button Claim { get { return Get<Button>("bottomButton"); } }

	// The panel (re)opened with a saved game of n days claimed, the last one `ago` days back.
	static void Open(int n, int ago)
	{
		PlayerPrefs.SetInt("SignNum", n);
		// A negative ago puts the last claim in the future, and 0 puts it today; OnceADay expects
		// both of these to keep the claim button disabled.
		PlayerPrefs.SetString("lastDay", DateTime.Now.AddDays(-ago).ToString());
		// Closes a panel that is already open, so the following click opens it again with the
		// prefs just written.
		if (Find("DailyCheck").activeSelf) Do("click SignInClose");
		Do("click SignIn");
	}

	public SignInTests() { Load("MenuScene"); }

	[Fact]
	public void SignIn()
	{
		Do("click SignIn", "click bottomButton");
		// Day 1 pays 1000 coins (see RewardsByDay), so the balance before claiming was 100.
		Assert.Equal(1100, Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("SignNum"));
		Assert.Equal("CheckOK", Find("1").transform.GetChild(2).GetComponent<Image>().sprite.name);
		Do("click DoubleButton", "click DoubleButton");
		// 1100 + 2 × 1000 = 3100: the first double press pays twice the day's reward, and the
		// second pays nothing.
		Assert.Equal(3100, Coins);
		TimeSpan left = TimeSpan.Parse(Get<Text>("Label").text);
		// The label counts down to midnight, and the test allows 2 seconds of drift.
		Assert.InRange((DateTime.Today.AddDays(1) - DateTime.Now - left).TotalSeconds, -2, 2);
		Do("click 3", "click 7");
		Assert.True(Find("Day3Panel").activeSelf && Find("Day7Panel").activeSelf);
	}

	[Fact]
	public void OnceADay()
	{
		Open(1, -1);
		Assert.False(Claim.interactable);
		Open(1, 1);
		Assert.True(Claim.interactable);
		Wait(0.1f);
		Assert.Equal("领取", Get<Text>("Label").text);
		Open(1, 0);
		Assert.False(Claim.interactable);
		Open(0, 1);
		// Pressing twice still gives a single 1000 claim on top of the 100 starting coins.
		Do("click bottomButton", "click bottomButton");
		Assert.Equal(1100, Coins);
	}

	// Unlocks set by the last press, then cleared.
	static void Unlocks(int d)
	{
		Assert.Equal(d == 3 ? 1 : 0, PlayerPrefs.GetInt("3Ultimate"));
		Assert.Equal(d == 7 ? 1 : 0, PlayerPrefs.GetInt("Ultimate"));
		PlayerPrefs.DeleteKey("3Ultimate");
		PlayerPrefs.DeleteKey("Ultimate");
	}

	[Fact]
	public void RewardsByDay()
	{
		int[] got = new int[9];
		for (int d = 1; d <= 8; d++)
		{
			Open(d - 1, 1);
			int c = Coins;
			Do("click bottomButton");
			got[d] = Coins - c;
			Unlocks(d);
			c = Coins;
			Do("click DoubleButton");
			Assert.Equal(2 * got[d], Coins - c);
			Unlocks(d);
		}
		// Days 3 and 7 pay no coins and set 3Ultimate or Ultimate instead. Day 8 pays 10000.
		Assert.Equal(new[] { 0, 1000, 2000, 0, 3000, 4000, 5000, 0, 10000 }, got);
		// After 30 claims the cycle restarts: the next press pays the day-1 amount and sets
		// SignNum back to 1.
		Open(30, 1);
		int before = Coins;
		Do("click bottomButton");
		Assert.Equal(1000, Coins - before);
		Assert.Equal(1, PlayerPrefs.GetInt("SignNum"));
	}

	[Fact]
	public void SmallBehaviours()
	{
		Constants.selectedCharacter = 1;
		Load("GamePlay");
		Camera cam = Get<Camera>("MinimapCamera");
		Transform coin = Find("Coin").transform;
		Image cover = Get<Image>("SpecialCover");
		float y = coin.eulerAngles.y;
		Wait(2.9f);
		Assert.Equal(60f, cam.fieldOfView);
		// 261 degrees in 2.9 s is 90 degrees per second.
		Assert.Equal(y + 261f, coin.eulerAngles.y, 1);
		// a tilted coin spins about its own up axis
		coin.rotation = Quaternion.Euler(0, 0, 30);
		Vector3 up = coin.up;
		// 1 - 0.855 = 0.145 drained in 2.9 s, which is 0.05 per second, so a full drain takes 20
		// s.
		Assert.Equal(0.855f, cover.fillAmount, 3);
		Assert.Equal(1.5f, Get<Animator>("Player2").speed);
		Wait(1.3f);
		Assert.Equal(0f, Vector3.Angle(up, coin.up), 1);
		// After 4.2 s the minimap field of view has dropped from 60 to 2, and the camera is aimed
		// at Player1.
		Assert.Equal(2f, cam.fieldOfView);
		Assert.InRange(Vector3.Angle(cam.transform.forward, Find("Player1").transform.position - cam.transform.position), 0f, 1f);
		// the last drain step, skipping 20 s of frames
		cover.fillAmount = 0.001f;
		Wait(0.04f);
		Assert.False(cover.gameObject.activeSelf);
		Assert.Equal(1f, cover.fillAmount);
	}

	[Fact]
	public void QuantaoSpeeds()
	{
		Constants.selectedCharacter = 2;
		Load("GamePlay");
		Wait(0.02f);
		Animator a = Get<Animator>("Player3");
		// Character 2's animator runs at 0.9 until 3Ultimate is set. The change shows within one
		// 0.02 s wait, so the pref is read while the game runs.
		Assert.Equal(0.9f, a.speed);
		PlayerPrefs.SetInt("3Ultimate", 1);
		Wait(0.02f);
		Assert.Equal(1.5f, a.speed);
		PlayerPrefs.DeleteKey("3Ultimate");
		Constants.selectedCharacter = 0;
		Load("GamePlay");
		a = Get<Animator>("Player1");
		a.speed = 2f;
		Wait(0.02f);
		Assert.Equal(2f, a.speed);
		PlayerPrefs.SetInt("Ultimate", 1);
		Wait(0.02f);
		// Player1 keeps a speed set from outside until Ultimate is set, and then its speed drops
		// to 1.
		Assert.Equal(1f, a.speed);
	}
}
