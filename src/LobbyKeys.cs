/// <summary>
/// The lobby's text keys; their names are the keys of the phrase table.
/// </summary>
public enum LocKeys
{
	KEY_STILL_AT_GAME
}

/// <summary>
/// The game tables' text keys.
/// </summary>
public enum TextKey
{
	KEY_GAME8BDDADU_RULESTitle
}

/// <summary>
/// The game tables' sound keys; each names its sound.
/// </summary>
public enum SoundKey
{
	BANDERDADU_UICLOSE
}
