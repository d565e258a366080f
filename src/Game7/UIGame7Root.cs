using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
	/// <summary>
	/// The root of game 7's table. The data pages reach it through Instance to learn which scene
	/// the table shows, to ask the server for a past round's detail, and to underline a text.
	/// </summary>
	public class UIGame7Root : MonoBehaviour
	{
		/// <summary>
		/// The scenes the table can show; the data panel opens its default page only in Main.
		/// </summary>
		public enum enBigScenceStatus
		{
			Main
		}

		/// <summary>
		/// Game 7's id in the game messages.
		/// </summary>
		private const string GameId = "7";

		/// <summary>
		/// The sub command of the request for a past round's detail.
		/// </summary>
		private const int SUBS_QUERY_ROOM_HISTROY_DETAIL = 8;

		/// <summary>
		/// The table now running, set when it wakes.
		/// </summary>
		public static UIGame7Root Instance { get; private set; }

		private UIGame7Root.enBigScenceStatus mCurScenceStatus = UIGame7Root.enBigScenceStatus.Main;

		private void Awake()
		{
			Instance = this;
		}

		public UIGame7Root.enBigScenceStatus GetCurScenceStatus()
		{
			return this.mCurScenceStatus;
		}

		/// <summary>
		/// Asks the server for the detail of one past round: its period, its bet type and its room.
		/// </summary>
		public void SendHistoryDetail(int period, string type, int roomId)
		{
			CS_SUBS_QUERY_ROOM_HISTROY_DETAIL request = new CS_SUBS_QUERY_ROOM_HISTROY_DETAIL();
			request.periode = period;
			request.type = type;
			request.roomId = roomId;
			UIManager.SendGameMessage(MsgDef.CMD_GAME_MESSAGE, GameId, SUBS_QUERY_ROOM_HISTROY_DETAIL, JsonUtility.ToJson(request));
		}

		/// <summary>
		/// Underlines a text: a copy of it, laid on it as its child, holds a row of "_" as wide as
		/// the text.
		/// </summary>
		public void AddXiahuaxian(Text text)
		{
			Text underline = Object.Instantiate(text, text.transform);
			underline.name = "xiahuaxian";
			underline.transform.localPosition = Vector3.zero;
			underline.text = "_";
			underline.text = new string('_', Mathf.CeilToInt(text.preferredWidth / underline.preferredWidth));
		}
	}
}
