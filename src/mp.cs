using System.Globalization;

/// <summary>
/// Number formats.
/// </summary>
public static class mp
{
	/// <summary>
	/// The number with thousands separators.
	/// </summary>
	public static string bds(long value)
	{
		return value.ToString("N0", CultureInfo.InvariantCulture);
	}
}
