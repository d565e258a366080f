using System;
using System.Globalization;

/// <summary>
/// Number formats shared by the tables.
/// </summary>
public static class ShortNumberFormat
{
	/// <summary>
	/// A number in its short form: thousands as K, millions as M, billions as B, cut (not rounded)
	/// to two decimals. For example 1500 is "1.5K", -2345678 is "-2.34M" and 999 stays "999".
	/// </summary>
	public static string NumberLongShort(long value)
	{
		string[] units = { "", "K", "M", "B" };
		int unit = 0;
		double scale = 1d;
		while (unit < units.Length - 1 && Math.Abs((double)value) >= scale * 1000d)
		{
			scale *= 1000d;
			unit++;
		}
		return (Math.Truncate(value * 100d / scale) / 100d).ToString("0.##", CultureInfo.InvariantCulture) + units[unit];
	}
}
