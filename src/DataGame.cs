/// <summary>
/// The level the player chose, as the level chooser leaves it.
/// </summary>
public class DataGame
{
    /// <summary>
    /// 1-based: level 1 reads arrTimeLevel[0].
    /// </summary>
    public int iLevelChoose = 1;
    public bool isLevelBlock;
    public int currentLevel;
    public bool isLoadCurrentLevelLogin;
}
