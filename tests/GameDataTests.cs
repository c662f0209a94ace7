/*
 * Checks GameData's starting values (mission 1, level 1, 100 coins), and that asking for level 21
 * or mission 5 leaves level at 20 and mission at 4.
 */
using Xunit;

public class GameDataTests : Play
{
	[Fact]
	public void DefaultsAndCaps()
	{
		Assert.Equal(1, GameData.GetCurrentMission());
		Assert.Equal(1, GameData.GetCurrentLevel());
		Assert.Equal(100, GameData.GetRewardCoin());
		GameData.SetCurrentLevel(20);
		GameData.SetCurrentLevel(21);
		GameData.SetCurrentMission(4);
		GameData.SetCurrentMission(5);
		Assert.Equal(20, GameData.GetCurrentLevel());
		Assert.Equal(4, GameData.GetCurrentMission());
	}
}
