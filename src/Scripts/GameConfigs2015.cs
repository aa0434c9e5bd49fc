/// <summary>
/// Three static flags, all false unless other code sets them.
/// </summary>
public static class GameConfigs2015
{
	public static bool ShowAchievementsOnSignIn;
	public static bool ShowLeaderBoardsOnSignIn;
	public static bool ShowSavedGamessOnSignIn;
}
