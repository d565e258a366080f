using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game 21's player panel: the seated player's face, name and balance, and the last spin's bet
/// and win in coins. A new balance is kept until the table shows it, after the drop.
/// </summary>
public class UIGame21PlayerInfo : MonoBehaviour
{
	/// <summary>
	/// The seconds the balance counts up to a new value.
	/// </summary>
	private const float COUNT_TIME = 0.5f;

	[SerializeField]
	private Image m_Head;

	[SerializeField]
	private Text m_NameText;

	[SerializeField]
	private Text m_CoinText;

	[SerializeField]
	private Text m_BetText;

	[SerializeField]
	private Text m_WinText;

	/// <summary>
	/// Shown when the seated player is the one logged in.
	/// </summary>
	[SerializeField]
	private GameObject m_SelfMark;

	private long mCoin;

	private long mShownCoin;

	/// <summary>
	/// Shows the seated player.
	/// </summary>
	public void SetPlayer(string icon, long jetton, string name)
	{
		this.m_Head.sprite = Resources.Load<Sprite>("Face/thumb_face_" + icon);
		this.m_NameText.text = name;
		this.SetCoin(jetton);
		this.ShowCoin(false);
	}

	/// <summary>
	/// Keeps the player's new balance; ShowCoin shows it.
	/// </summary>
	public void SetCoin(long coin)
	{
		this.mCoin = coin;
	}

	/// <summary>
	/// Shows the win in coins.
	/// </summary>
	public void SetWin(long win)
	{
		this.m_WinText.text = NumberFormat.GroupThousands(win);
	}

	/// <summary>
	/// Shows the bet in coins.
	/// </summary>
	public void SetBet(long bet)
	{
		this.m_BetText.text = NumberFormat.GroupThousands(bet);
	}

	/// <summary>
	/// Shows the kept balance: counted up from the shown one, or at once.
	/// </summary>
	public void ShowCoin(bool isCount)
	{
		DOTween.Kill(this, false);
		if (!isCount)
		{
			this.SetShownCoin(this.mCoin);
			return;
		}
		DOTween.To(() => (float)this.mShownCoin, (float value) => this.SetShownCoin((long)value), (float)this.mCoin, COUNT_TIME).SetTarget(this).OnComplete(() => this.SetShownCoin(this.mCoin));
	}

	/// <summary>
	/// Clears the bet and the win.
	/// </summary>
	public void ClearBetAndWin()
	{
		this.SetBet(0L);
		this.SetWin(0L);
	}

	/// <summary>
	/// Marks whether the seated player is the one logged in.
	/// </summary>
	public void SetSelfMark(bool isMyself)
	{
		this.m_SelfMark.SetActive(isMyself);
	}

	private void SetShownCoin(long coin)
	{
		this.mShownCoin = coin;
		this.m_CoinText.text = NumberFormat.GroupThousands(coin);
	}
}
