/// <summary>
/// The joker poker table's sounds; each plays the clip of its name.
/// </summary>
public enum Game30SoundKey
{
	FivePoker_CLICK,
	FivePoker_GAME_coinend,
	FivePoker_SlotsHit_LOOP,
	FivePoker_GAME_coin,
	FivePoker_GAME_OUT
}

/// <summary>
/// The poker tables' text keys; their names are the keys of the phrase table.
/// </summary>
public enum Game30TextKey
{
	KEY_GAME5POKER_BACKTITLE = 1
}
