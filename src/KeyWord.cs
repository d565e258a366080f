/// <summary>
/// The keys and values the game keeps in PlayerPrefs, and the game kinds.
/// </summary>
public static class KeyWord
{
	public const string CONFIG_MUSIC_KEY = "CONFIG_MUSIC_KEY";

	/// <summary>
	/// The saved account.
	/// </summary>
	public const string wv = "ACCOUNT";

	/// <summary>
	/// The saved password.
	/// </summary>
	public const string ww = "PASSWORD";

	/// <summary>
	/// The logo address of the login reply.
	/// </summary>
	public const string wy = "LOGO_URL";

	/// <summary>
	/// Whether the account plays with chips: xa for yes, xb for no.
	/// </summary>
	public const string wz = "IS_CHIPS";

	public const int xa = 1;

	public const int xb = 0;

	public enum GameKind
	{
	}
}
