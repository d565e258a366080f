using System.Globalization;

/// <summary>
/// Number formats.
/// </summary>
public static class NumberFormat
{
	/// <summary>
	/// The number with thousands separators.
	/// </summary>
	public static string GroupThousands(long value)
	{
		return value.ToString("N0", CultureInfo.InvariantCulture);
	}
}
