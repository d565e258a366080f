using UnityEngine;

namespace Game6
{
	/// <summary>
	/// The seven-poker table's page ids, animation times and art tables.
	/// </summary>
	public static class UIGame6Config
	{
		/// <summary>
		/// Told on each step of a number count-up.
		/// </summary>
		public delegate void CountJumpDelegate();

		public const string S_GAME6_EDITFULPAGE = "UIGame6EditFULPage";

		public const string S_GAME6_TISHIPAGE = "UIGame6TishiPage";

		public const string S_GAME6_RULERPAGE = "UIGame6RulerPage";

		public const string S_GAME6_TIPSPAGE = "UIGame6TipsPage";

		public const string S_GAME6_CHIPSPAGE = "UIGame6ChipsPage";

		/// <summary>
		/// One fade of the JP text's flash.
		/// </summary>
		public const float TWEEN_JPTEXT_TIME = 0.3f;

		/// <summary>
		/// The whole jackpot chase, all laps together.
		/// </summary>
		public const float TWEEN_JAPPY_TIME_ALL = 4f;

		/// <summary>
		/// The full laps of the jackpot chase before the last one.
		/// </summary>
		public const int TWEEN_JAPPY_COUNT = 2;

		public const float TWEEN_FLASHING_TIME_IMG = 0.3f;

		public const float TWEEN_FLASHING_TIME_TEXT = 0.5f;

		/// <summary>
		/// A number count-up of fixed length.
		/// </summary>
		public const float TWEEN_PLAY_TIME = 1f;

		public const float TWEEN_BUTTON_FLY_TIME = 0.6f;

		/// <summary>
		/// The time to deal or turn one card.
		/// </summary>
		public const float TWEEN_SHOWCARD_TIME = 0.5f;

		/// <summary>
		/// The sport-mode art of a card code: the figure of its suit (manIndex 0-3 for D, H, C, S)
		/// and the number of its rank (numIndex 0-12 for 1-13), red for D and H, black for C and S.
		/// Codes outside the four suit ranges give -1 for both.
		/// </summary>
		public static void GetSportModeImage(int card, out int numIndex, out int manIndex, out Color color)
		{
			int suit = card / 16;
			int number = card % 16;
			bool isCard = suit < 4 && number >= 1 && number <= 13;
			numIndex = isCard ? number - 1 : -1;
			manIndex = isCard ? suit : -1;
			color = suit < 2 ? Color.red : Color.black;
		}

		/// <summary>
		/// The text of the round's number.
		/// </summary>
		public static string GetPeriodeStr(int gameUniqueId)
		{
			return "PERIODE " + gameUniqueId;
		}
	}
}
