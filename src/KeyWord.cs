/// <summary>
/// The keys and values the game keeps in PlayerPrefs, and the game kinds.
/// </summary>
public static class KeyWord
{
	public const string CONFIG_MUSIC_KEY = "CONFIG_MUSIC_KEY";

	/// <summary>
	/// The saved account.
	/// </summary>
	public const string ACCOUNT_KEY = "ACCOUNT";

	/// <summary>
	/// The saved password.
	/// </summary>
	public const string PASSWORD_KEY = "PASSWORD";

	/// <summary>
	/// The logo address of the login reply.
	/// </summary>
	public const string LOGO_URL_KEY = "LOGO_URL";

	/// <summary>
	/// Whether the account plays with chips: IS_CHIPS_YES for yes, IS_CHIPS_NO for no.
	/// </summary>
	public const string IS_CHIPS_KEY = "IS_CHIPS";

	public const int IS_CHIPS_YES = 1;

	public const int IS_CHIPS_NO = 0;

	public enum GameKind
	{
	}
}
