using System.Collections.Generic;

/// <summary>
/// Goes from page to page and keeps the pages gone through, so that LAST goes back to the page
/// before.
/// </summary>
public static class UISystem
{
	/// <summary>
	/// The id that GotoUI takes for the page before the current one.
	/// </summary>
	public const string LAST = "LAST";

	private static readonly List<string> mHistory = new List<string>();

	/// <summary>
	/// Closes the current page and shows the page of the id, or with LAST the page before.
	/// </summary>
	public static void GotoUI(string id)
	{
		if (mHistory.Count > 0)
		{
			UIManager.Close(mHistory[mHistory.Count - 1]);
		}
		if (id != LAST)
		{
			mHistory.Add(id);
		}
		else if (mHistory.Count > 0)
		{
			mHistory.RemoveAt(mHistory.Count - 1);
		}
		if (mHistory.Count > 0)
		{
			UIManager.Show(mHistory[mHistory.Count - 1], false);
		}
	}
}
