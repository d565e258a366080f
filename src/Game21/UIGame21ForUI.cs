using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game 21's controls and texts: the back button, the bet menu and side buttons, the table's
/// texts, the level layers, and the free-game, coin-rain and level-change animations.
/// </summary>
public class UIGame21ForUI : MonoBehaviour
{
	/// <summary>
	/// The seconds of a layer or wing animation, and of the win counting up.
	/// </summary>
	private const float ANIM_TIME = 1f;

	/// <summary>
	/// The seconds the coin rain lasts.
	/// </summary>
	private const float COIN_RAIN_TIME = 2f;

	[SerializeField]
	private Button m_BackButton;

	[SerializeField]
	private Button m_BetMenuButton;

	[SerializeField]
	private GameObject m_BetMenu;

	/// <summary>
	/// The bet menu's items, and their texts; item i chooses the bet list's entry i.
	/// </summary>
	[SerializeField]
	private Button[] m_BetItems;

	[SerializeField]
	private Text[] m_BetItemTexts;

	[SerializeField]
	private Button m_BetAddButton;

	[SerializeField]
	private Button m_BetSubButton;

	[SerializeField]
	private Text m_UniqueIdText;

	[SerializeField]
	private Text m_RoomIdText;

	[SerializeField]
	private Text m_BetText;

	[SerializeField]
	private Text m_WinText;

	[SerializeField]
	private Text m_SymbolCountText;

	[SerializeField]
	private Text m_FreeTimesText;

	/// <summary>
	/// Shown while the free game is on.
	/// </summary>
	[SerializeField]
	private GameObject m_FreeGamePanel;

	/// <summary>
	/// Shown when the free game's mode is free spins (1) rather than one spin (0).
	/// </summary>
	[SerializeField]
	private GameObject m_FreeSpinMark;

	/// <summary>
	/// The layers of levels 1 to Game21Defines.LEVEL_COUNT, then the free game's.
	/// </summary>
	[SerializeField]
	private GameObject[] m_Layers;

	[SerializeField]
	private Transform m_Wing;

	[SerializeField]
	private GameObject m_CoinRain;

	[SerializeField]
	private Text m_CoinRainText;

	[SerializeField]
	private GameObject m_LevelChange;

	public event Action onBackEvent;

	public event Action<int> onBetChangeByMenuEvent;

	public event Action<int> onBetChangeBySideBtnEvent;

	private long mShownWin;

	public void Init()
	{
		this.m_BackButton.onClick.AddListener(() => this.onBackEvent?.Invoke());
		this.m_BetMenuButton.onClick.AddListener(() => this.m_BetMenu.SetActive(!this.m_BetMenu.activeSelf));
		this.m_BetAddButton.onClick.AddListener(() => this.onBetChangeBySideBtnEvent?.Invoke(1));
		this.m_BetSubButton.onClick.AddListener(() => this.onBetChangeBySideBtnEvent?.Invoke(-1));
		for (int i = 0; i < this.m_BetItems.Length; i++)
		{
			int index = i;
			this.m_BetItems[i].onClick.AddListener(delegate
			{
				this.CloseBetMenu();
				this.onBetChangeByMenuEvent?.Invoke(index);
			});
		}
		this.CloseBetMenu();
		this.StopAnimations();
	}

	/// <summary>
	/// Shows the game's number.
	/// </summary>
	public void SetUniqueId(string gameUniqueId)
	{
		this.m_UniqueIdText.text = gameUniqueId;
	}

	/// <summary>
	/// Shows the room's number.
	/// </summary>
	public void SetRoomId(string roomId)
	{
		this.m_RoomIdText.text = roomId;
	}

	/// <summary>
	/// Shows the bet.
	/// </summary>
	public void SetBet(int bet)
	{
		this.m_BetText.text = bet.ToString();
	}

	/// <summary>
	/// Shows the win at once.
	/// </summary>
	public void SetWin(long win)
	{
		DOTween.Kill(this.m_WinText, false);
		this.SetShownWin(win);
	}

	/// <summary>
	/// Counts the win up to the value.
	/// </summary>
	public void TweenWin(long win)
	{
		DOTween.Kill(this.m_WinText, false);
		DOTween.To(() => (float)this.mShownWin, (float value) => this.SetShownWin((long)value), (float)win, ANIM_TIME).SetTarget(this.m_WinText).OnComplete(() => this.SetShownWin(win));
	}

	/// <summary>
	/// Closes the bet menu.
	/// </summary>
	public void CloseBetMenu()
	{
		this.m_BetMenu.SetActive(false);
	}

	/// <summary>
	/// Fills the bet menu with the bet list.
	/// </summary>
	public void SetBetList(int[] bets)
	{
		for (int i = 0; i < this.m_BetItems.Length; i++)
		{
			bool has = bets != null && i < bets.Length;
			this.m_BetItems[i].gameObject.SetActive(has);
			this.m_BetItemTexts[i].text = has ? bets[i].ToString() : string.Empty;
		}
	}

	/// <summary>
	/// Shows the count of the level's symbol collected out of its total.
	/// </summary>
	public void SetSymbolCount(int count, int total)
	{
		this.m_SymbolCountText.text = count + "/" + total;
	}

	/// <summary>
	/// Shows the free spins used out of the total.
	/// </summary>
	public void SetFreeTimes(int used, int total)
	{
		this.m_FreeTimesText.text = used + "/" + total;
	}

	/// <summary>
	/// Shows the free game's mode: 0 one spin, 1 free spins.
	/// </summary>
	public void SetFreeGameMode(int freeGameOverride)
	{
		this.m_FreeSpinMark.SetActive(freeGameOverride == 1);
	}

	/// <summary>
	/// Ends the animations at once and hides their objects.
	/// </summary>
	public void StopAnimations()
	{
		DOTween.Kill(this, true);
		this.m_Wing.gameObject.SetActive(false);
		this.m_CoinRain.SetActive(false);
		this.m_LevelChange.SetActive(false);
	}

	/// <summary>
	/// Shows the layer of the state: the level's, or the free game's.
	/// </summary>
	public void ShowLayer(Game21GameState status, int level)
	{
		int layer = status == Game21GameState.enGameState_In_SmallGame ? Game21Defines.LEVEL_COUNT + 1 : level;
		for (int i = 0; i < this.m_Layers.Length; i++)
		{
			this.m_Layers[i].SetActive(i == layer - 1);
			this.m_Layers[i].transform.localPosition = Vector3.zero;
			this.m_Layers[i].transform.localScale = Vector3.one;
		}
		this.m_FreeGamePanel.SetActive(status == Game21GameState.enGameState_In_SmallGame);
	}

	/// <summary>
	/// Lets the bet be changed only by the player at the seat.
	/// </summary>
	public void SetBetInteractable(bool isMyself)
	{
		this.m_BetMenuButton.interactable = isMyself;
		this.m_BetAddButton.interactable = isMyself;
		this.m_BetSubButton.interactable = isMyself;
	}

	/// <summary>
	/// The free game's wing flies from one point to the other, then shows the free game's mode.
	/// </summary>
	public IEnumerator PlayWing(int freeGameOverride, Vector3 from, Vector3 to)
	{
		this.m_Wing.gameObject.SetActive(true);
		this.m_Wing.position = from;
		this.m_Wing.DOMove(to, ANIM_TIME).SetTarget(this);
		yield return new WaitForSeconds(ANIM_TIME);
		this.m_Wing.gameObject.SetActive(false);
		this.SetFreeGameMode(freeGameOverride);
	}

	/// <summary>
	/// The layer of one level (Game21Defines.LEVEL_COUNT + 1: the free game) gives way to another's, which grows in.
	/// </summary>
	public IEnumerator SwitchLayer(int fromLevel, int toLevel)
	{
		Transform to = this.m_Layers[toLevel - 1].transform;
		to.gameObject.SetActive(true);
		to.localScale = Vector3.zero;
		to.DOScale(1f, ANIM_TIME).SetTarget(this);
		yield return new WaitForSeconds(ANIM_TIME);
		GameObject from = this.m_Layers[fromLevel - 1];
		from.SetActive(false);
		from.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// The level's board falls out by the given height under the level-change banner.
	/// </summary>
	public IEnumerator PlayLevelChange(int level, float offsetY)
	{
		this.m_LevelChange.SetActive(true);
		Transform layer = this.m_Layers[level - 1].transform;
		layer.DOLocalMoveY(layer.localPosition.y - offsetY, ANIM_TIME).SetTarget(this);
		yield return new WaitForSeconds(ANIM_TIME);
		this.m_LevelChange.SetActive(false);
	}

	/// <summary>
	/// The coin rain with the free game's total win.
	/// </summary>
	public IEnumerator PlayCoinRain(long totalWin)
	{
		this.m_CoinRain.SetActive(true);
		this.m_CoinRainText.text = NumberFormat.GroupThousands(totalWin);
		yield return new WaitForSeconds(COIN_RAIN_TIME);
		this.m_CoinRain.SetActive(false);
	}

	private void SetShownWin(long win)
	{
		this.mShownWin = win;
		this.m_WinText.text = NumberFormat.GroupThousands(win);
	}
}
