/// <summary>
/// The text keys of the lobby and the shared pages; their names are the keys of the phrase table.
/// </summary>
public enum LobbyTextKey
{
	KEY_REGISTER_SUCCESS = 1,
	KEY_NOTICE_TITLE,
	KEY_VERSION_IS_OLD,
	KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH,
	KEY_ESCAPE_TABLE,
	KEY_BACKPAGE_BACK_MAKESURE,
	FIVE_JIANGONGSHI
}

/// <summary>
/// Game 10's text keys.
/// </summary>
public enum LocType
{
}

/// <summary>
/// Game 19's text keys.
/// </summary>
public enum Game19TextKey
{
}

/// <summary>
/// The text kinds a game's LocManagerBase reads.
/// </summary>
public enum TextKind
{
}
