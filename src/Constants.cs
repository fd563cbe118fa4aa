/// <summary>
/// State shared across scenes: the level, character and bike chosen, and the kills counted against
/// the level's totals.
/// </summary>
public static class Constants {

	public static int selectedLevel = 1;
	public static int selectedCharacter;
	public static int selectedBike;
	public static int enemiesKilled;
	public static int enemyCoptersKilled;
	public static int enemyTanksKilled;
	public static int totalEnemies;
	public static int totalEnemyCopters;
	public static int totalEnemyTanks;
	public static bool isEscapeLevel;
	public static bool levelComplete;

	// Missions follow blocks of five levels.
	public static int selectedMission {
		get { return (selectedLevel - 1) / 5 + 1; }
	}
}
