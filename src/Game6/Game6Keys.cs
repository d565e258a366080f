/// <summary>
/// The seven-poker table's sounds; each name is the name of its clip.
/// </summary>
public enum LMSoundKeyDefines
{
	SevenPoker_BG,
	SevenPoker_GAME_IN,
	SevenPoker_CLICK,
	SevenPoker_GAME_WIN_BIG,
	SevenPoker_GAME_WIN,
	SevenPoker_GAME_LOSE,
	SevenPoker_GAME_BET,
	SevenPoker_GAME_FOLD,
	SevenPoker_GAME_OUT,
	SevenPoker_CHIPS_TAKEOUT,
	SevenPoker_CHIPS_REDEEM,
	SevenPoker_CHIPS_MOVETO_TABLE,
	SevenPoker_CARDTYPE_ROYALFLUSH,
	SevenPoker_CARDTYPE_5OFKIND,
	SevenPoker_CARDTYPE_STRAIGHTFLUSH,
	SevenPoker_CARDTYPE_4OFKIND,
	SevenPoker_FUL_GOLD,
	SevenPoker_JIPPY_LOOP,
	SevenPoker_JIPPY_WIN
}

/// <summary>
/// The seven-poker table's text keys; their names are the keys of the phrase table.
/// </summary>
public enum StringKeyDefines
{
	KEY_GAME6_INFO_SCALE,
	KEY_GAME6_INFO_ROOM,
	KEY_GAME6_INFO_PALYING,
	KEY_GAME6_INFO_NOCHIPS,
	KEY_GAME6_REVERT_OVER,
	KEY_GAME6_TEXT_CRDIT,
	KET_GAME6_TEXT_BET,
	KEY_GAME6_TEXT_FUL,
	KEY_GAME6_BUTTON_BET,
	KEY_GAME6_BUTTON_SAVE
}
