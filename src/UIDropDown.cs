using UnityEngine;

/// <summary>
/// The language choice.
/// </summary>
public class UIDropDown : MonoBehaviour
{
	private static string mLanguage = "en";

	/// <summary>
	/// The language chosen.
	/// </summary>
	public static string GetLanguage()
	{
		return mLanguage;
	}
}
