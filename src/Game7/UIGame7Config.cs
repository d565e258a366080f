using UnityEngine.UI;

namespace Game7
{
	/// <summary>
	/// Game 7's layout settings shared by its pages.
	/// </summary>
	public static class UIGame7Config
	{
		/// <summary>
		/// Gives the text the font size asked for, then shrinks it a point at a time until the text
		/// fits the width of its box.
		/// </summary>
		public static void AutoFixTextSize(Text text, int fontSize)
		{
			text.fontSize = fontSize;
			while (text.fontSize > 1 && text.preferredWidth > text.rectTransform.sizeDelta.x)
			{
				text.fontSize--;
			}
		}
	}
}
