/// <summary>
/// Choices and level state shared between the menu and the gameplay scene.
/// </summary>
public static class Constants
{
	// 1-based level number.
	public static int selectedLevel = 1;
	public static int selectedMission = 1;
	// 0-based index into LevelSpawner.Player; 0 is the default character.
	public static int selectedCharacter = 0;
	public static int enemiesKilled;
	public static int totalEnemies;
	public static bool levelComplete;
	public static bool isEscapeLevel;
}
