/// <summary>
/// Sizes and defaults that the save form is built with before the tables are read.
/// </summary>
public static class ResConstants
{
	public static int g_nDefaultUserCash = 20;
	public static int g_nCharTypeCount = 2;
	public static int g_nCostumeTypeCount = 10;
	public static int g_nBoosterMaxCount = 4;
	public static int g_nAchievementCount = (int)ResManager.ACName.NO;
}

/// <summary>
/// Which scene a NoticeManager serves: the menu, where the notice is a root panel, or the game.
/// </summary>
public enum NoticeUSE
{
	Shop,
	GameScene,
}

/// <summary>
/// One round's counts: lines passed (a round starts at 10), gold gained and the score.
/// </summary>
public class Stat
{
	public int nDistance;
	public int nGoldGain;
	public int nScore;
}
