using System.Linq;
using ClientProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The point game's sounds.
/// </summary>
public enum SoundDefine
{
	DOMINO_CLICK,
	DOMINO_TIME_OUT
}

/// <summary>
/// The page helpers of the point game: the info-detail page.
/// </summary>
public static class UIPageHelper
{
	public static string GetInfoDetailUIName()
	{
		return "InfoDetailForPointGame";
	}

	/// <summary>
	/// The object of the info-detail controller, which stays active, else null.
	/// </summary>
	public static GameObject GetInfoDetailUI()
	{
		PointGame.InfoDetailForPointGame detail = Object.FindObjectOfType<PointGame.InfoDetailForPointGame>();
		return detail != null ? detail.gameObject : null;
	}
}

/// <summary>
/// The UI root of the scene, under which the pages lie in drawing order.
/// </summary>
public class UGUIHelper : LMMonoSingleton<UGUIHelper>
{
	[SerializeField]
	private Transform mUIRoot;

	/// <summary>
	/// The page drawn in front: the last shown one under the UI root.
	/// </summary>
	public GameObject GetBehindRootForUI()
	{
		int index = this.mUIRoot.childCount - 1;
		while (!this.mUIRoot.GetChild(index).gameObject.activeSelf)
		{
			index--;
		}
		return this.mUIRoot.GetChild(index).gameObject;
	}

	/// <summary>
	/// The object when it is active, else null.
	/// </summary>
	public static GameObject GetComponentNoInActive(GameObject obj)
	{
		return obj.activeInHierarchy ? obj : null;
	}
}

/// <summary>
/// Money as the tables show it.
/// </summary>
public static class UtilityMethod
{
	public static string ProcessMoney(long money)
	{
		return NumberFormat.GroupThousands(money);
	}
}

namespace PointGame
{
	/// <summary>
	/// The point game's text keys.
	/// </summary>
	public enum Language
	{
		KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH,
		KEY_GAME5_FEE,
		KEY_GAME5_POINT
	}

	/// <summary>
	/// How a player bets in the point game.
	/// </summary>
	public enum ja
	{
	}

	/// <summary>
	/// The root of the point-game table: its size and seat places, the room's minimum coin, tips,
	/// head pictures, and the seat the player last asked to sit at.
	/// </summary>
	public class RootForPointGame : LMMonoSingleton<RootForPointGame>
	{
		/// <summary>
		/// The seat number taken from the name of the seat last clicked to sit down.
		/// </summary>
		public int mCurSitNum;

		[SerializeField]
		private int mRoomCount = 5;

		[SerializeField]
		private Transform[] mFiveSeats;

		[SerializeField]
		private Transform[] mSevenSeats;

		/// <summary>
		/// The number of seats at the table, 5 or 7.
		/// </summary>
		public int GetRoomCount()
		{
			return this.mRoomCount;
		}

		/// <summary>
		/// The place of a seat at a table of 5.
		/// </summary>
		public Transform GetFiveSeat(int index)
		{
			return this.mFiveSeats[index];
		}

		/// <summary>
		/// The place of a seat at a table of 7.
		/// </summary>
		public Transform GetSevenSeat(int index)
		{
			return this.mSevenSeats[index];
		}

		/// <summary>
		/// The minimum buy-in of the room entered.
		/// </summary>
		public long GetMinCoin()
		{
			SC_CMD_ROOM_ENTER_body room = LMMonoSingleton<LobbyManager>.GetInstance().GetSelectGame();
			return JsonUtility.FromJson<FixRoomTexasInfo>(room.roomInfo.fixRoomPrivate).minGold;
		}

		public void ShowTips(string text)
		{
			GameManager.ShowMessageTips(text, GameManager.MessageType.enType_Tip, string.Empty);
		}

		/// <summary>
		/// The head picture of an icon.
		/// </summary>
		public Texture GetTexture(string icon)
		{
			return Resources.Load<Texture>("Head/" + icon);
		}

		/// <summary>
		/// The room entered, where the coins taken go.
		/// </summary>
		public string GetRoomCfg()
		{
			return LMMonoSingleton<LobbyManager>.GetInstance().GetSelectGame().roomid;
		}
	}

	/// <summary>
	/// The rules of the point game's hands.
	/// </summary>
	public static class Point3DGameManager
	{
		/// <summary>
		/// The hand's points: the last digit of its cards' sum.
		/// </summary>
		public static string GetHandCardType(int[] handCards)
		{
			return LMMonoSingleton<LocManager>.GetInstance().GetString(Language.KEY_GAME5_POINT).Replace("{POINT}", (handCards.Sum() % 10).ToString());
		}
	}

	/// <summary>
	/// The chat bubble of a point-game seat.
	/// </summary>
	public class UIPointTalk : UIGame4Talk
	{
	}

	/// <summary>
	/// The chips of a point-game seat.
	/// </summary>
	public class UIPointPlayerChip : MonoBehaviour
	{
		/// <summary>
		/// How the chips move.
		/// </summary>
		public enum ChipState
		{
		}
	}

	/// <summary>
	/// The cards flying to a seat while they are dealt.
	/// </summary>
	public class UIPointSendCardAnimation : MonoBehaviour
	{
		public void Show()
		{
			base.gameObject.SetActive(true);
		}

		public void Hide()
		{
			base.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The result over a history row's head: a line in the middle.
	/// </summary>
	public class UIPointPlayerResult : MonoBehaviour
	{
		[SerializeField]
		private TextMesh mCenterText;

		public void SetCenterText(bool isShow, string text)
		{
			this.mCenterText.gameObject.SetActive(isShow);
			this.mCenterText.text = text;
		}

		public void ResetResult()
		{
			this.SetCenterText(false, string.Empty);
		}
	}

	/// <summary>
	/// The controller of the panel with a player's details, opened from a 3D seat. It stays active
	/// and shows or hides its panel, the info-detail page.
	/// </summary>
	public class InfoDetailForPointGame : MonoBehaviour
	{
		[SerializeField]
		private GameObject mPanel;

		[SerializeField]
		private Text mNameText;

		[SerializeField]
		private Text mCoinText;

		public void InitByMemberInfo(RoomMember member)
		{
			this.mPanel.SetActive(true);
			this.mNameText.text = member.name;
			this.mCoinText.text = UtilityMethod.ProcessMoney(member.jetton);
		}

		public void OnBtnCloseClick()
		{
			this.mPanel.SetActive(false);
		}
	}
}
