/// <summary>
/// One enemy of a level layout (levelDetails.enemies).
/// </summary>
[System.Serializable]
public class enemyData {
}
