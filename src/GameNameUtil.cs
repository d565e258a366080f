/// <summary>
/// The names of the games.
/// </summary>
internal static class GameNameUtil
{
	/// <summary>
	/// The name that the login's game list gives the game, or its id when the list does not hold it.
	/// </summary>
	public static string GetGameName(string gameId)
	{
		ClientProto.SC_CMD_GAMELIST_body gameList = LMMonoSingleton<LoginManager>.GetInstance().GetGameListBody();
		if (gameList != null && gameList.gamelist != null)
		{
			foreach (ClientProto.GameDefineInfo game in gameList.gamelist)
			{
				if (game.gameid == gameId)
				{
					return game.name;
				}
			}
		}
		return gameId;
	}
}
