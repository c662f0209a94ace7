/*
 * Plays the splash, menu and loading scenes with waits and named clicks. Scene names, the on/off
 * state of panels and the Constants selections are checked, along with the "open url" and "ad:"
 * lines the base class's screen writer collects. Menu's 3.1 s wait is what carries the splash on
 * to MenuScene; Splash shows the scene is still startLoading at 3.0 s.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Holds everything printed so far. BackButtons clears the underlying StringBuilder so that
	/// only one click's output is checked.
	/// </summary>
	string Out { get { return screen.ToString(); } }

	/// <summary>
	/// Takes child i by its place in the Transform's child list, not by name.
	/// </summary>
	static GameObject Kid(string n, int i) { return Find(n).transform.GetChild(i).gameObject; }

	static void Menu(params string[] clicks)
	{
		Wait(3.1f);
		foreach (string c in clicks) Do("click " + c);
	}

	[Fact]
	public void Splash()
	{
		Wait(0.5f);
		// The precision argument 1 rounds both values to one decimal place before comparing.
		Assert.Equal(100, Find("Spinner").transform.eulerAngles.z, 1);
		Wait(2.5f);
		Assert.Equal("startLoading", Engine.SceneName);
		Wait(0.1f);
		Assert.Equal("MenuScene", Engine.SceneName);
	}

	[Fact]
	public void MainMenu()
	{
		GameData.SetRewardCoin(250);
		Menu();
		Assert.Equal(" 250", Get<Text>("Wallet").text);
		Assert.True(On("LoadingPanel"));
		Wait(0.5f);
		// Title and Play are scaled above 1.1 half a second after the menu opens. The loading
		// panel is gone 2 s after it opens.
		Assert.True(Find("Title").transform.localScale.x > 1.1f && Find("Play").transform.localScale.y > 1.1f);
		Wait(1.5f);
		Assert.False(On("LoadingPanel"));
		Do("click MoreApps", "click RateUs", "click Exit");
		Assert.Contains("open url", Out);
		Assert.True(On("ExitScreen"));
		Assert.False(On("Play"));
		Do("click No", "click Play");
		Assert.False(On("ExitScreen"));
		Assert.True(On("PlayerSelection"));
		// Opening player selection prints a banner ad.
		Assert.Contains("ad: banner 1 shown", Out);
		Do("click PlayerBack", "click Exit", "click Yes");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void PlayerChoice()
	{
		Menu("Play", "Right", "Right");
		Assert.True(On("Character3"));
		Assert.False(On("Character1"));
		Do("click OK", "click Missions", "click MissionButton1", "click Level1");
		Wait(3.1f);
		Assert.True(On("Player3"));
		Assert.False(On("Player1"));
	}

	[Fact]
	public void ArrowEnds()
	{
		Menu("Play");
		PlayerSelection p = Get<PlayerSelection>("PlayerSelection");
		Assert.False(On("Left"));
		// At the first character Left is hidden, and calling leftBtnPressed directly does not
		// move. Two Right clicks reach index 2, where rightBtnPressed does not move either, so one
		// Left click gives 1.
		p.leftBtnPressed();
		Do("click Right", "click Right");
		Assert.False(On("Right"));
		p.rightBtnPressed();
		Do("click Left");
		Assert.Equal(1, Constants.selectedCharacter);
	}

	[Fact]
	public void Modes()
	{
		PlayerPrefs.SetString("shijian", "1");
		Menu("Play", "OK", "Missions");
		Assert.True(On("MissionSelection"));
		Assert.False(On("ModeSelection"));
		// Opening Missions sets shijian to "0", and FreeRoam sets it to "1" and loads
		// LoadingScene.
		Assert.Equal("0", PlayerPrefs.GetString("shijian"));
		Do("click MissionBack", "click FreeRoam");
		Assert.Equal("1", PlayerPrefs.GetString("shijian"));
		Assert.Equal("LoadingScene", Engine.SceneName);
	}

	[Fact]
	public void BackButtons()
	{
		Menu();
		Wait(2f);
		Do("click Play", "click PlayerBack");
		Assert.True(On("MenuBG") && On("Play") && On("LoadingPanel"));
		Assert.False(On("PlayerSelection"));
		Do("click Play", "click OK", "click ModeBack");
		Assert.True(On("PlayerSelection"));
		Assert.False(On("ModeSelection"));
		Do("click OK", "click Missions", "click MissionBack");
		Assert.True(On("ModeSelection"));
		Assert.False(On("MissionSelection"));
		Do("click Missions", "click MissionButton1");
		screen.GetStringBuilder().Clear();
		Do("click LevelBack");
		Assert.True(On("MissionSelection"));
		Assert.False(On("LevelSelection"));
		// Going back from level selection shows interstitial 1001; from Achievements it is 1000.
		Assert.Contains("ad: interstitial 1001 shown", Out);
	}

	[Fact]
	public void Missions()
	{
		GameData.SetCurrentMission(3);
		Menu("Play", "OK", "Missions");
		Assert.True(Get<Button>("MissionButton3").interactable && On("MissionBg3"));
		// With mission 3 reached, buttons up to 3 can be pressed and button 4 cannot. MissionBg3's
		// second child turns on between 0.1 and 0.6 s after the menu opens.
		Assert.False(Get<Button>("MissionButton4").interactable || On("MissionBg4") || Kid("MissionButton3", 0).activeSelf);
		Wait(0.1f);
		Assert.False(Kid("MissionBg3", 1).activeSelf);
		Wait(0.5f);
		Assert.True(Kid("MissionBg3", 1).activeSelf);
		Do("click MissionButton3");
		Assert.True(On("Mission3") && On("LevelSelection"));
		Assert.Equal(3, Constants.selectedMission);
		Assert.False(On("Mission1") || On("MissionSelection"));
	}

	[Fact]
	public void Levels()
	{
		GameData.SetCurrentMission(2);
		GameData.SetCurrentLevel(7);
		Menu("Play", "OK", "Missions", "MissionButton2");
		Assert.True(Kid("Level7", 0).activeSelf);
		Assert.False(Kid("Level6", 0).activeSelf || Kid("Level6", 1).activeSelf);
		Do("click Level8");
		// Level 8 lies past the reached level 7, so the click leaves selectedLevel at 1. Level 6
		// is taken and loads LoadingScene.
		Assert.Equal(1, Constants.selectedLevel);
		Do("click Level6");
		Assert.Equal(6, Constants.selectedLevel);
		Assert.Equal("LoadingScene", Engine.SceneName);
	}

	[Fact]
	public void Achievements()
	{
		Menu("Achievements");
		Assert.True(On("AchievementPanel"));
		Assert.Contains("ad: interstitial 1000 shown", Out);
		Do("click AchievementClose");
		Assert.False(On("AchievementPanel"));
	}

	[Fact]
	public void Loading()
	{
		Time.timeScale = 0;
		Load("LoadingScene");
		Wait(2.9f);
		// LoadingScene puts timeScale back to 1 by 2.9 s. It switches to GamePlay between 2.9 and
		// 3.1 s.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("LoadingScene", Engine.SceneName);
		Wait(0.2f);
		Assert.Equal("GamePlay", Engine.SceneName);
	}

	[Fact]
	public void NoAdsWhenPaid()
	{
		PlayerPrefs.SetString("PaymentSuccess", "100");
		Menu("Achievements", "AchievementClose", "Play", "OK", "Missions", "MissionButton1", "LevelBack");
		// With PaymentSuccess at "100", none of the paths that show ads elsewhere print any "ad: …
		// shown" line.
		Assert.DoesNotMatch("ad: .* shown", Out);
	}
}
