using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The page that takes coins to a table seat: it opens on the player's balance, the room's
/// minimum and maximum buy-in, and the game, room and chair the coins go to. Its confirm button
/// asks for that seat with the coins and closes the page.
/// </summary>
public class UITakeCoinPage : MonoBehaviour
{
	[SerializeField]
	private Text mTakeCoinText;

	[SerializeField]
	private Text mMinCoinText;

	[SerializeField]
	private Text mMaxCoinText;

	[SerializeField]
	private Button mConfirmButton;

	/// <summary>
	/// The coins to take, the game, the room and the chair of the seat asked for.
	/// </summary>
	internal long mTakeCoin;

	internal string mGameId;

	internal string mRoomId;

	internal int mChairId;

	private void Awake()
	{
		this.mConfirmButton.onClick.AddListener(this.OnConfirmClick);
	}

	/// <summary>
	/// Opens on the full balance, bounded by the room's minimum and maximum. The type, the sit-down
	/// flag and the last amount come as the seats pass them and change nothing here.
	/// </summary>
	public void InitTakeCoinInfo(long coin, long minGold, long maxGold, string gameId, string roomId, int type, int chairId, bool isSitDown, long lastCoin)
	{
		this.mTakeCoin = System.Math.Max(minGold, System.Math.Min(coin, maxGold));
		this.mGameId = gameId;
		this.mRoomId = roomId;
		this.mChairId = chairId;
		this.mTakeCoinText.text = NumberFormat.GroupThousands(this.mTakeCoin);
		this.mMinCoinText.text = NumberFormat.GroupThousands(minGold);
		this.mMaxCoinText.text = NumberFormat.GroupThousands(maxGold);
	}

	/// <summary>
	/// Enters the room at the seat's chair with the coins taken, then closes the page.
	/// </summary>
	private void OnConfirmClick()
	{
		LMMonoSingleton<LobbyManager>.GetInstance().RequestEnterRoom(this.mGameId, this.mRoomId, this.mTakeCoin, this.mChairId);
		UIManager.Close(UIManager.GetTakeCoinPanelName());
	}
}
