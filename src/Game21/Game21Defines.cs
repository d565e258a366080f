/// <summary>
/// Game 21's sounds. The values 1 to Game21Defines.LEVEL_COUNT are the levels' background music, cast from the level.
/// </summary>
public enum Game21Sound
{
	BIRDSPARTY_BUTTON_SPIN = 5,
	BIRDSPARTY_BET,
	BIRDSPARTY_WIN_FREE,
	BIRDSPARTY_BET_ADD,
	BIRDSPARTY_BG_FREE,
	BIRDSPARTY_LEVEL_CHANGE,
	BIRDSPARTY_COIN_RAINING
}

/// <summary>
/// Game 21's text keys.
/// </summary>
public enum Game21TextKey
{
	KEY_GAME17_OPEN_ROOM_TIPS,
	KEY_GAME17_FREEGAME_LEAVE_LIMIT
}

/// <summary>
/// Game 21's settings.
/// </summary>
public static class Game21Defines
{
	/// <summary>
	/// The number of levels; the free game is drawn on the layer after them.
	/// </summary>
	public const int LEVEL_COUNT = 4;

	/// <summary>
	/// The seconds before the next spin of a long press or of the free game.
	/// </summary>
	public const float AUTO_SPIN_DELAY = 1f;

	/// <summary>
	/// The seconds before the free-game and level animations start.
	/// </summary>
	public const float ANIM_DELAY = 0.5f;

	/// <summary>
	/// The number of columns (and rows) of a level's board: 3 on level 1, one more each level.
	/// </summary>
	public static int GetBoardSize(int level)
	{
		return level + 2;
	}
}
