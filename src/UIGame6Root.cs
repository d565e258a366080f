/*
 * Runs the screen of a seven-card poker game. It loads room state into properties, then keeps two
 * card views (mCardPoker and mSprotPoker), the chip panel and the user bar in step with the
 * server. MyStart subscribes to three global events and calls LoadRoomData. Each game message then
 * passes a sequence check against LogicSeq in HandleGameMessage before it reaches an On* handler.
 * Requests are serialised with JsonUtility and sent through UIManager.SendGameMessage with a
 * sub-command number. OnDestroy unsubscribes and stops the coroutines held in the Coroutine
 * fields, which StopAll also stops before each state change.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using Poker7Proto;
using Game6;

/// <summary>
/// Awake stores the instance that GetInstance returns. Most methods use the inspector-assigned
/// fields below without checking them for null, so those fields must all be set in the scene.
/// </summary>
public class UIGame6Root : MonoBehaviour
{
	//顶部事件区域
	[SerializeField]
	private Button mRulerButton;
	[SerializeField]
	private Button mExitButton;
	[SerializeField]
	private Button mSprotButton;
	[SerializeField]
	private Button mWinEffectButton;
	[SerializeField]
	private Button mCashierButton;
	[SerializeField]
	private Button mStopWinButoon;
	[SerializeField]
	private Text mRoomIdText;
	[SerializeField]
	private Text mPlayerNameText;
	[SerializeField]
	private Text mUniqueIdText;
	[SerializeField]
	private Text mTishiText;
	[SerializeField]
	private Text mViewModeText;
	[SerializeField]
	private Animator mExitAni;

	//中心事件区域
	[SerializeField]
	private UIGame6Poker mCardPoker;
	[SerializeField]
	private UIGame6Poker mSprotPoker;
	[SerializeField]
	private GameObject mCardPokerRoot;
	[SerializeField]
	private GameObject mSprotPokerRoot;

	[SerializeField]
	private UIGame6Chips mGameChips;
	[SerializeField]
	private UIGame6UserBar mUserBar;
	[SerializeField]
	private UIGame6ResultControl mGameResulet;

	//联运马
	[SerializeField]
	private Sprite[] mLYMNumAry;
	[SerializeField]
	private Sprite[] mLYMManAry;
	[SerializeField]
	private Sprite mLYMBtnCardSpt;
	[SerializeField]
	private Sprite mLYMBtnManSpt;

	//聚宝盆音乐
	[SerializeField]
	private AudioSource mEffectAudioSource;
	[SerializeField]
	private AudioClip m4kAudioClip;
	[SerializeField]
	private AudioClip m5kAudioClip;
	[SerializeField]
	private AudioClip mRoyalFlushAudioClip;
	[SerializeField]
	private AudioClip mStrFlushAudioClip;

	//聚宝盆背景音乐
	[SerializeField]
	private Sprite mWinEffectBGPlaySprite;
	[SerializeField]
	private Sprite mWinEffectBGMuteSprite;

	//所有卡图
	[SerializeField]
	private Sprite[] mAllCardsSpt;

	//聚宝盆显示
	private long mCurBonusCount;
	private int mCurState;

	/// <summary>
	/// The FUL value shown on the chip panel and passed to the edit page. SetFulValue maps 0 to 1
	/// before storing it, so the field holds 1 when the server sends 0.
	/// </summary>
	private int CurFulVal = 1;
	/// <summary>
	/// MyStart replaces this placeholder with CoinToCash and the chips placeholder with "1" in the
	/// scale tip.
	/// </summary>
	private readonly string INFO_CASH = "{CASH}";
	private readonly string INFO_CHIPS = "{CHIPS}";
	/// <summary>
	/// OnCallIn shows the bet/fold button only while this is true. Start states and dealt cards set
	/// it to true; the wait state, bet replies and results set it to false.
	/// </summary>
	private bool IsStart = true;
	/// <summary>
	/// Toggled by the win-effect button. While false, mEffectAudioSource is muted and
	/// SyncBackgroundSound keeps the background music running.
	/// </summary>
	private bool IsPlayBGEffectSound = true;
	/// <summary>
	/// LoadRoomData picks the state from the seat's player id. A null id gives NoPlayer, the
	/// logged-in account's id gives Player, and any other id gives Watcher.
	/// </summary>
	public enum eGameState
	{
		NoPlayer = 0,
		Player = 1,
		Watcher = 2
	}

	public eGameState mCurGameState = eGameState.Player;
	/// <summary>
	/// Seconds before the first wait-animation step and between later steps.
	/// </summary>
	private float waitTime = 1f;
	/// <summary>
	/// Each running coroutine is kept so that StopAll, ReleaseCoroutines or a new call can stop it.
	/// The handle is set to null after the coroutine stops, so later checks skip it.
	/// </summary>
	private Coroutine WaitAniCor;
	private Coroutine ShowCardCor;
	private Coroutine ShowCardCor2;
	private Coroutine SelecCardCor;
	private Coroutine SelecCardCor2;
	private Coroutine EndWinCor;
	/// <summary>
	/// OnStopWinClick sends its request only while this is true and the seat is in Player state. A
	/// no-win result, OnShowResult and WinAll set it to true; new hands and InitPlayerInfo clear
	/// it.
	/// </summary>
	private bool IsCountWin;

	//玩家当前状态
	private Poker7Proto.ChairStatus CurPlayerInfo;
	//游戏当前卡图状态
	internal enum enGameType
	{
		CARD = 0,
		SPROT = 1,
	}
	/// <summary>
	/// Tells which card view is visible; OnSportClick flips it between CARD and SPROT.
	/// </summary>
	private enGameType CurGameType;

	/// <summary>
	/// Card counts for the wait animation, one per step. It shows 1 to 7 cards and then 0, which
	/// empties the hand before the cycle repeats.
	/// </summary>
	private int[] tempIndex = new int[] { 1, 2, 3, 4, 5, 6, 7, 0 };

	/// <summary>
	/// The latest card list, taken from hole cards, dealt cards or a result. OnCompareCards
	/// rebuilds both views from it.
	/// </summary>
	public int[] CurCard;

	#region 对外方法及变量
	private static UIGame6Root _instance;
	public static UIGame6Root GetInstance()
	{
		return _instance;
	}

	/// <summary>
	/// Cash comes from the player's packet jetton, or the account coin when that is 0. Credit is
	/// the table's total jetton, which bets are checked against.
	/// </summary>
	public long Cash
	{
		get;
		set;
	}
	public long Credit
	{
		get;
		set;
	}
	public int Blind
	{
		get;
		private set;
	}
	public int CoinToCash
	{
		get;
		private set;
	}
	public int CallInCoin
	{
		get;
		private set;
	}
	/// <summary>
	/// Incremented by OnBetSent. Replaced by each server sequence that NeedRevert accepts, and set
	/// to -1 when one is rejected.
	/// </summary>
	public int LogicSeq
	{
		get;
		private set;
	}
	public int GameUniqueId
	{
		get;
		private set;
	}
	public int[] WinGet
	{
		get;
		private set;
	}
	public int[] BetLists
	{
		get;
		private set;
	}
	public int[] ExtraList
	{
		get;
		private set;
	}
	public string GameId
	{
		get;
		private set;
	}
	public string RoomId
	{
		get;
		private set;
	}
	public UnityEngine.Sprite[] AllCardSprites
	{
		get
		{
			return mAllCardsSpt;
		}
	}

	/// <summary>
	/// Card values use blocks of 16, with ranks 1 to 13 in each block. For example, 20 falls in 17
	/// to 29, so the rank is 20 - 16 = 4 and the path is "Poker/4H", loaded from Resources. Values
	/// between blocks (such as 14 or 30), 0, and anything above 61 return null.
	/// </summary>
	public static UnityEngine.Sprite GetCardSprite(int cardValue)
	{
		Sprite sprite = null;
		int number = 0;
		string suit = string.Empty;
		if (cardValue >= 1 && cardValue <= 13)
		{
			number = cardValue;
			suit = "D";
		}
		else if (cardValue >= 17 && cardValue <= 29)
		{
			number = cardValue - 16;
			suit = "H";
		}
		else if (cardValue >= 33 && cardValue <= 45)
		{
			number = cardValue - 32;
			suit = "C";
		}
		else if (cardValue >= 49 && cardValue <= 61)
		{
			number = cardValue - 48;
			suit = "S";
		}

		// number stays 0 when no range matched, so this single check covers every out-of-range
		// value.
		if (number == 0 || suit.Length == 0)
		{
			return null;
		}
		string path = "Poker/" + number + suit;
		sprite = Resources.Load(path, typeof(Sprite)) as Sprite;
		return sprite;
	}

	/// <summary>
	/// Must be called by the owner after Awake. It starts music, registers the three event handlers
	/// that OnDestroy removes, wires the button and result callbacks, and then loads the room.
	/// Setting SPROT just before OnSportClick means the first toggle always opens the CARD view and
	/// gives the button the mLYMBtnManSpt sprite.
	/// </summary>
	public void MyStart()
	{
		IsPlayBGEffectSound = true;

		// Allows only the two landscape orientations through auto-rotation.
		Screen.orientation = ScreenOrientation.AutoRotation;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortraitUpsideDown = false;

		LMMonoSingleton<SoundManager>.GetInstance().PlayMusic(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_BG), true);
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_GAME_IN));
		LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(6, HandleUpdateRoomDataEvent);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(9, HandleGameMessage);
		LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(14, HandleRoomEnter);
		AddButtonListeners();
		// The result control calls these back while it plays a result that OnCompareCards handed
		// to it.
		mGameResulet.mMurniWin = OnMurniWin;
		mGameResulet.mJpWin = OnJappyWin;
		mGameResulet.mFullWin = OnFullWin;
		mGameResulet.mOnlyWin = OnOnlyWin;
		mGameResulet.OnShowCard = HandleShowCard;
		mGameResulet.mShadowWin = OnShadowWin;

		mCashierButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().CanShowCashier());
		// A reskinned build hides the cashier even when CanShowCashier allows it.
		if (LMMonoSingleton<LoginManager>.GetInstance().IsReskin)
		{
			mCashierButton.gameObject.SetActive(false);
		}
		// This must run before the tip below, because the tip reads CoinToCash, which LoadRoomData
		// sets. For example, CoinToCash 100 produces the scale text with "100" for cash and "1"
		// for chips.
		LoadRoomData();
		LMMonoSingleton<LobbyManager>.GetInstance().GetCachedMessages().Clear();
		ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(StringKeyDefines.KEY_GAME6_INFO_SCALE).Replace(INFO_CASH, CoinToCash.ToString()).Replace(INFO_CHIPS, "1"));
		CurGameType = enGameType.SPROT;
		OnSportClick();
	}

	/// <summary>
	/// Locks the screen to landscape-left unless the device is held in portrait. In that case it
	/// allows both landscape sides through auto-rotation, as MyStart does.
	/// </summary>
	private void Awake()
	{
		_instance = this;
		if (Input.deviceOrientation != DeviceOrientation.Portrait && Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
		{
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else
		{
			Screen.orientation = ScreenOrientation.AutoRotation;
			Screen.autorotateToPortrait = false;
			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
			Screen.autorotateToPortraitUpsideDown = false;
		}
	}

	/// <summary>
	/// GetInstanceWithoutCreate keeps teardown from creating managers that are already gone. Music
	/// is resumed in case a win clip paused it. RemoveButtonListeners nulls the button fields, so
	/// it can run only once.
	/// </summary>
	private void OnDestroy()
	{
		if (LMMonoSingleton<SoundManager>.GetInstanceWithoutCreate() != null)
		{
			LMMonoSingleton<SoundManager>.GetInstance().ResumeMusic();
		}
		if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
		{
			LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(6, HandleUpdateRoomDataEvent);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(9, HandleGameMessage);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(14, HandleRoomEnter);
		}
		RemoveButtonListeners();
		ClearTexts();
		ReleaseCoroutines();
	}

	/// <summary>
	/// Escape opens the same exit confirmation as the exit button. Outside Windows, an
	/// accelerometer reading of at least 0.8 in either direction on x switches to the vertical
	/// layout, and on y to the horizontal layout. Both calls run in the same frame when both axes
	/// pass the threshold.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown(UnityEngine.KeyCode.Escape))
		{
			OnExitClick();
		}
		if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
		{
			if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
			{
				LMMonoSingleton<Game6.UIGame6PositionChange>.GetInstance().UIPositionChange(Game6.UIGame6PositionChange.enPositionType.VerticalScreen);
			}
			if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f)
			{
				LMMonoSingleton<Game6.UIGame6PositionChange>.GetInstance().UIPositionChange(Game6.UIGame6PositionChange.enPositionType.HorizontalScreen);
			}
		}
		SyncBackgroundSound();
	}

	/// <summary>
	/// callType 2 sends a call-out and any other value sends a call-in. DoCallCoin always uses a
	/// count of 1, whatever amounts are passed in.
	/// </summary>
	public void CallCoin(int callType)
	{
		if (callType == 2)
		{
			DoCallCoin(CoinToCash, CallInCoin, Credit, callType);
		}
		else
		{
			DoCallCoin(CoinToCash, CallInCoin, Cash, callType);
		}
	}
	private void DoCallCoin(int coinToCash, int callInCoin, long coin, int callType)
	{
		if (callType == 2)
		{
			SendCallOut(1);
		}
		else
		{
			SendCallIn(1);
		}
	}

	public void OpenEditFulPage()
	{
		ShowEditFulPage();
	}
	/// <summary>
	/// Opens the edit page with the current CurFulVal. Show may return null, and then nothing
	/// opens.
	/// </summary>
	private void ShowEditFulPage()
	{
		GameObject page = UIManager.Show(Game6.UIGame6Config.S_GAME6_EDITFULPAGE, false);
		if (page != null)
		{
			UIGame6EditFULPage editPage = page.GetComponent<UIGame6EditFULPage>();
			if (editPage != null)
			{
				editPage.OpenEidtFULPage(CurFulVal);
			}
		}
	}

	public int GetLogicSeq()
	{
		return LogicSeq;
	}

	public void ShowSaveButton()
	{
		mUserBar.ShowSaveButton();
	}
	#endregion

	#region 按钮事件
	/// <summary>
	/// Paired with RemoveButtonListeners, which removes these same six handlers.
	/// </summary>
	private void AddButtonListeners()
	{
		mRulerButton.onClick.AddListener(OnRulerClick);
		mSprotButton.onClick.AddListener(OnSportClick);
		mWinEffectButton.onClick.AddListener(OnWinEffectClick);
		mExitButton.onClick.AddListener(OnExitClick);
		mCashierButton.onClick.AddListener(OnCashierClick);
		mStopWinButoon.onClick.AddListener(OnStopWinClick);
	}

	/// <summary>
	/// Each button field is set to null after its listener is removed, so calling this a second
	/// time would throw.
	/// </summary>
	private void RemoveButtonListeners()
	{
		mRulerButton.onClick.RemoveListener(OnRulerClick);
		mRulerButton = null;
		mSprotButton.onClick.RemoveListener(OnSportClick);
		mSprotButton = null;
		mWinEffectButton.onClick.RemoveListener(OnWinEffectClick);
		mWinEffectButton = null;
		mExitButton.onClick.RemoveListener(OnExitClick);
		mExitButton = null;
		mCashierButton.onClick.RemoveListener(OnCashierClick);
		mCashierButton = null;
		mStopWinButoon.onClick.RemoveListener(OnStopWinClick);
		mStopWinButoon = null;
	}

	private void ClearTexts()
	{
		mRoomIdText = null;
		mPlayerNameText = null;
		mUniqueIdText = null;
	}

	/// <summary>
	/// Unlike StopAll, this leaves mGameResulet and mGameChips alone. It also drops the exit
	/// animator reference before stopping every tracked coroutine.
	/// </summary>
	private void ReleaseCoroutines()
	{
		mExitAni = null;

		if (WaitAniCor != null)
		{
			StopCoroutine(WaitAniCor);
		}
		WaitAniCor = null;
		if (ShowCardCor != null)
		{
			StopCoroutine(ShowCardCor);
		}
		ShowCardCor = null;
		if (ShowCardCor2 != null)
		{
			StopCoroutine(ShowCardCor2);
		}
		ShowCardCor2 = null;
		if (SelecCardCor != null)
		{
			StopCoroutine(SelecCardCor);
		}
		SelecCardCor = null;
		if (SelecCardCor2 != null)
		{
			StopCoroutine(SelecCardCor2);
		}
		SelecCardCor2 = null;
		if (EndWinCor != null)
		{
			StopCoroutine(EndWinCor);
		}
		EndWinCor = null;
	}

	/// <summary>
	/// A build whose identifier differs from NORMAL_APP_LIVE_ID, or one running as the Windows
	/// player, opens the bank panel: the vertical page when IsBankRequireRule is set, otherwise
	/// UIBankPage. Other builds open the Gartaro bank page. Each page is opened with the current
	/// RoomId.
	/// </summary>
	private void OnCashierClick()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_CLICK));
		UnityEngine.MonoBehaviour.print("cashier button click");
		if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			GameObject page = UIManager.Show(UIManager.GetBankPanelName(), false);
			if (page != null)
			{
				if (LoginManager.IsBankRequireRule)
				{
					UIBankPageForVertical verticalPage = page.GetComponent<UIBankPageForVertical>();
					if (verticalPage != null)
					{
						verticalPage.OpenBankPage(true, false, RoomId, false);
					}
				}
				else
				{
					UIBankPage bankPage = page.GetComponent<UIBankPage>();
					if (bankPage != null)
					{
						bankPage.OpenBankPage(true, false, RoomId);
					}
				}
			}
		}
		else
		{
			GameObject page = UIManager.Show(UIManager.GetBankGartaroPanelName(), false);
			if (page != null)
			{
				UIBankGartaroPage bankPage = page.GetComponent<UIBankGartaroPage>();
				if (bankPage != null)
				{
					bankPage.OpenBankPage(true, false, RoomId);
				}
			}
		}
	}

	/// <summary>
	/// The game function and game id are set before the confirmation box appears, and set again
	/// when the player confirms.
	/// </summary>
	private void OnExitClick()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_CLICK));
		LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(FuncType.enFunc_SevenPage);
		LMMonoSingleton<GameManager>.GetInstance().SetCurGameId(GameId);
		string title = LMMonoSingleton<LocManager>.GetInstance().GetString(LobbyTextKey.KEY_NOTICE_TITLE);
		string content = LMMonoSingleton<LocManager>.GetInstance().GetString(LobbyTextKey.KEY_ESCAPE_TABLE);
		ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, title, content, OnExitConfirm);
	}
	/// <summary>
	/// The message box page is closed on both OK and cancel. On OK, a wait mask covers the screen
	/// and a back-to-lobby command is sent. OnBackLobby closes the mask when the server reports a
	/// failure.
	/// </summary>
	private void OnExitConfirm(UIEventType eventType)
	{
		UIManager.Close(Game6.UIGame6Config.S_GAME6_TISHIPAGE);
		if (eventType == UIEventType.enUIEventType_OK)
		{
			LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(FuncType.enFunc_SevenPage);
			LMMonoSingleton<GameManager>.GetInstance().SetCurGameId(GameId);
			UIManager.Show(UIManager.UI_WAIT_MASK, false);
			string text = UnityEngine.JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY
			{
				cmd = (int)MsgDef.CMD_ROOM_BACKLOBBY
			});
			NetworkManager.Send(text, false);
		}
	}

	/// <summary>
	/// GetComponentsInChildren also returns components on the button object itself, so index 1 is
	/// the second Image found. When a win clip is playing, the music is changed at once instead of
	/// waiting for SyncBackgroundSound.
	/// </summary>
	private void OnWinEffectClick()
	{
		if (IsPlayBGEffectSound)
		{
			IsPlayBGEffectSound = false;
			mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGMuteSprite;
			mEffectAudioSource.mute = true;
			if (mEffectAudioSource.isPlaying)
			{
				LMMonoSingleton<SoundManager>.GetInstance().ResumeMusic();
			}
		}
		else
		{
			IsPlayBGEffectSound = true;
			mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGPlaySprite;
			mEffectAudioSource.mute = false;
			if (mEffectAudioSource.isPlaying)
			{
				LMMonoSingleton<SoundManager>.GetInstance().PauseMusic();
			}
		}
	}
	private void OnRulerClick()
	{
		UIManager.Show(Game6.UIGame6Config.S_GAME6_RULERPAGE, false);
	}
	/// <summary>
	/// The button always gets the sprite for the view that is currently hidden. Switching to SPROT
	/// sets mLYMBtnCardSpt, and switching to CARD sets mLYMBtnManSpt.
	/// </summary>
	private void OnSportClick()
	{
		if (enGameType.CARD == CurGameType)
		{
			mSprotPokerRoot.SetActive(true);
			mCardPokerRoot.SetActive(false);

			mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnCardSpt;
			CurGameType = enGameType.SPROT;
		}
		else if (enGameType.SPROT == CurGameType)
		{
			mSprotPokerRoot.SetActive(false);
			mCardPokerRoot.SetActive(true);

			mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnManSpt;
			CurGameType = enGameType.CARD;
		}
	}
	/// <summary>
	/// Sends a default CS_SUBS_SET_FULL under sub-command 14. SendFullSet uses sub-command 3 and
	/// fills in a card.
	/// </summary>
	private void OnStopWinClick()
	{
		if (IsCountWin && mCurGameState == eGameState.Player)
		{
			Poker7Proto.CS_SUBS_SET_FULL request = new Poker7Proto.CS_SUBS_SET_FULL();
			string text = UnityEngine.JsonUtility.ToJson(request);
			UIManager.SendGameMessage(MsgDef.CMD_GAME_MESSAGE, GameId, 14, text);
		}
	}
	#endregion

	#region 卡牌事件方法及变量
	/// <summary>
	/// Both views animate the same cards for the same duration. With 7 cards, the completion
	/// callbacks fix the hand and reveal the last three cards. With any other count, the bet/fold
	/// button is shown at once. Older animations are stopped first, so a new deal always replaces
	/// the one in progress.
	/// </summary>
	public void ShowCards(float duration, params int[] cardShow)
	{
		CurCard = cardShow;
		if (ShowCardCor != null)
		{
			StopCoroutine(ShowCardCor);
		}
		ShowCardCor = null;
		if (ShowCardCor2 != null)
		{
			StopCoroutine(ShowCardCor2);
		}
		ShowCardCor2 = null;
		if (cardShow.Length != 7)
		{
			mUserBar.ShowBetFoldButtonAfterSendCard();
		}
		ShowCardCor = StartCoroutine(mCardPoker.ShowCardAni2(cardShow, duration, delegate
		{
			if (cardShow.Length == 7)
			{
				mCardPoker.SetHandCard(cardShow);
				mCardPoker.ShowLastThreeCard(true);
			}
		}));
		ShowCardCor2 = StartCoroutine(mSprotPoker.ShowCardAni2(cardShow, duration, delegate
		{
			if (cardShow.Length == 7)
			{
				mSprotPoker.SetHandCard(cardShow);
				mSprotPoker.ShowLastThreeCard(true);
			}
		}));
	}

	/// <summary>
	/// The previous handles are overwritten without being stopped. Both callers run StopAll just
	/// before this, so those coroutines have already been stopped.
	/// </summary>
	private void SelectWinCards(params int[] cards)
	{
		SelecCardCor = StartCoroutine(mCardPoker.SelectWinCard(cards));
		SelecCardCor2 = StartCoroutine(mSprotPoker.SelectWinCard(cards));
	}

	/// <summary>
	/// StopAll(false) leaves the result control running, because this method is called from that
	/// control's own OnShowCard callback.
	/// </summary>
	private void HandleShowCard(int[] cards, int[] keyCards)
	{
		StopAll(false);
		mCardPoker.GetPokerFromServer(cards, false);
		mSprotPoker.GetPokerFromServer(cards, false);
		mCardPoker.ShowLastThreeCard(true);
		mSprotPoker.ShowLastThreeCard(true);
		SelectWinCards(keyCards);
	}

	/// <summary>
	/// An empty list is replaced with a fixed seven-value demo hand. WaitAnimationRoutine copies up
	/// to 7 values, so any list passed in needs at least seven.
	/// </summary>
	private void PlayWaitAnimation(params int[] cardShow)
	{
		if (cardShow.Length == 0)
		{
			cardShow = new int[] { 66, 1, 65, 2, 13, 61, 45 };
		}
		WaitAniCor = StartCoroutine(WaitAnimationRoutine(cardShow));
	}

	/// <summary>
	/// Loops until StopAll or ReleaseCoroutines stops it. After one waitTime, it shows 1 card, then
	/// 2, up to 7, then none, with one second per step, so one cycle takes 8 seconds.
	/// </summary>
	private IEnumerator WaitAnimationRoutine(int[] cards)
	{
		int[] shownCards = null;
		int index = 0;
		yield return new WaitForSeconds(waitTime);
		while (true)
		{
			int count = tempIndex[index++];
			// Wraps the index after the eighth entry, so the counts repeat.
			index = index % tempIndex.Length;
			shownCards = new int[count];
			Array.Copy(cards, shownCards, count);
			mCardPoker.ShowPokerAni(shownCards);
			mSprotPoker.ShowPokerAni(shownCards);
			yield return new WaitForSeconds(waitTime);
		}
	}

	/// <summary>
	/// The server's reply under sub-command 3 reaches OnSetFull, which closes the edit page and
	/// stores the new value.
	/// </summary>
	public void SendFullSet(int card)
	{
		Poker7Proto.CS_SUBS_SET_FULL request = new Poker7Proto.CS_SUBS_SET_FULL
		{
			card = card
		};
		string text = UnityEngine.JsonUtility.ToJson(request);
		UIManager.SendGameMessage(MsgDef.CMD_GAME_MESSAGE, GameId, 3, text);
	}
	#endregion

	#region 联运马
	/// <summary>
	/// UIGame6Config maps the index to a sprite index for each array and sets color. An index
	/// outside an array leaves that sprite null.
	/// </summary>
	public void GetSportModeImage(int index, out Sprite manSprite, out Sprite numSprite, out Color color)
	{
		manSprite = null;
		numSprite = null;
		int numIndex;
		int manIndex;
		Game6.UIGame6Config.GetSportModeImage(index, out numIndex, out manIndex, out color);
		if (0 <= numIndex && numIndex < mLYMNumAry.Length)
		{
			numSprite = mLYMNumAry[numIndex];
		}
		if (0 <= manIndex && manIndex < mLYMManAry.Length)
		{
			manSprite = mLYMManAry[manIndex];
		}
	}
	#endregion

	#region 聚宝盆音效
	/// <summary>
	/// Refuses to send when Credit is below Blind. For example, Credit 40 with Blind 50 returns
	/// false and sends nothing. SendBetDirect sends the same request without this check.
	/// </summary>
	public bool SendBet(int betType)
	{
		if (Credit < Blind)
		{
			return false;
		}
		UnityEngine.MonoBehaviour.print(DateTime.Now.Second + ":" + DateTime.Now.Millisecond + ":-----------------------send bet----------------------------------");
		Poker7Proto.CS_SUBS_SEND_BET request = new Poker7Proto.CS_SUBS_SEND_BET
		{
			betType = betType
		};
		string text = UnityEngine.JsonUtility.ToJson(request);
		UIManager.SendGameMessage(MsgDef.CMD_GAME_MESSAGE, GameId, 4, text);
		OnBetSent();
		return true;
	}

	public bool SendBetDirect(int betType)
	{
		Poker7Proto.CS_SUBS_SEND_BET request = new Poker7Proto.CS_SUBS_SEND_BET
		{
			betType = betType
		};
		string text = UnityEngine.JsonUtility.ToJson(request);
		UIManager.SendGameMessage(MsgDef.CMD_GAME_MESSAGE, GameId, 4, text);
		OnBetSent();
		return true;
	}

	/// <summary>
	/// Sends an empty CS_SUBS_SEND_BET body under sub-command 8.
	/// </summary>
	public void SendSave()
	{
		UnityEngine.MonoBehaviour.print("----------------------------send save-----------------------------");
		Poker7Proto.CS_SUBS_SEND_BET request = new Poker7Proto.CS_SUBS_SEND_BET();
		string text = UnityEngine.JsonUtility.ToJson(request);
		UIManager.SendGameMessage(MsgDef.CMD_GAME_MESSAGE, GameId, 8, text);
	}

	/// <summary>
	/// The lock page stays up until OnRefreshBalance closes it, when the sub-command 15 reply
	/// arrives.
	/// </summary>
	public void RequestRefreshBalance()
	{
		UIManager.Show(UIManager.UI_LOCK_PAGE, false);
		Poker7Proto.SC_SUBS_REFRESH_BALANCE request = new Poker7Proto.SC_SUBS_REFRESH_BALANCE();
		string text = UnityEngine.JsonUtility.ToJson(request);
		UIManager.SendGameMessage(MsgDef.CMD_GAME_MESSAGE, GameId, 15, text);
	}

	/// <summary>
	/// Builds the same body as SendCallIn, with the current Credit and the count, and differs only
	/// in using sub-command 2 instead of 1. Replies to both are handled by OnCallIn.
	/// </summary>
	public void SendCallOut(int count)
	{
		Poker7Proto.CS_SUBS_CALL_IN request = new Poker7Proto.CS_SUBS_CALL_IN
		{
			nowCoin = Credit,
			callCoinCount = count
		};
		string text = UnityEngine.JsonUtility.ToJson(request);
		UIManager.SendGameMessage(MsgDef.CMD_GAME_MESSAGE, GameId, 2, text);
		UnityEngine.MonoBehaviour.print("call out + " + text);
	}
	public void SendCallIn(int count)
	{
		Poker7Proto.CS_SUBS_CALL_IN request = new Poker7Proto.CS_SUBS_CALL_IN
		{
			nowCoin = Credit,
			callCoinCount = count
		};
		string text = UnityEngine.JsonUtility.ToJson(request);
		UIManager.SendGameMessage(MsgDef.CMD_GAME_MESSAGE, GameId, 1, text);
		UnityEngine.MonoBehaviour.print("call in + " + text);
	}

	/// <summary>
	/// Advancing LogicSeq by one keeps the reply inside the range that NeedRevert accepts, which is
	/// at most two ahead of the counter. The reconnect time is reset to now.
	/// </summary>
	private void OnBetSent()
	{
		mUserBar.HideBFButton();
		LogicSeq = LogicSeq + 1;
		NetworkManager.SetReconnectTime(Time.realtimeSinceStartup);
	}

	/// <summary>
	/// Names are matched exactly. The "m" prefix and "f" suffix variants map to the same sound, and
	/// "5K" has no "m" variant. An unmatched name plays nothing.
	/// </summary>
	internal void PlaySoundByName(string soundName)
	{
		if (string.IsNullOrEmpty(soundName))
		{
			return;
		}
		if (soundName.CompareTo("mROYAL") == 0 || soundName.CompareTo("mROYALf") == 0 || soundName.CompareTo("ROYAL") == 0 || soundName.CompareTo("ROYALf") == 0)
		{
			PlayJappySound(Game6.UIGame6Chips.enJoppyType.RoyalFlush);
		}
		else if (soundName.CompareTo("5K") == 0 || soundName.CompareTo("5Kf") == 0)
		{
			PlayJappySound(Game6.UIGame6Chips.enJoppyType.FiveOfKind);
		}
		else if (soundName.CompareTo("mSTR") == 0 || soundName.CompareTo("mSTRf") == 0 || soundName.CompareTo("STR") == 0 || soundName.CompareTo("STRf") == 0)
		{
			PlayJappySound(Game6.UIGame6Chips.enJoppyType.StraightFlush);
		}
		else if (soundName.CompareTo("m4K") == 0 || soundName.CompareTo("m4Kf") == 0 || soundName.CompareTo("4K") == 0 || soundName.CompareTo("4Kf") == 0)
		{
			PlayJappySound(Game6.UIGame6Chips.enJoppyType.FourOfKind);
		}
	}

	/// <summary>
	/// Only these four types have clips; any other value plays nothing.
	/// </summary>
	private void PlayJappySound(Game6.UIGame6Chips.enJoppyType jappyType)
	{
		if (jappyType == Game6.UIGame6Chips.enJoppyType.RoyalFlush)
		{
			PlayEffectClip(mRoyalFlushAudioClip);
		}
		else if (jappyType == Game6.UIGame6Chips.enJoppyType.FiveOfKind)
		{
			PlayEffectClip(m5kAudioClip);
		}
		else if (jappyType == Game6.UIGame6Chips.enJoppyType.StraightFlush)
		{
			PlayEffectClip(mStrFlushAudioClip);
		}
		else if (jappyType == Game6.UIGame6Chips.enJoppyType.FourOfKind)
		{
			PlayEffectClip(m4kAudioClip);
		}
	}

	/// <summary>
	/// Starting a win clip calls SoundManager.PauseMusic only while effect sound is enabled.
	/// SyncBackgroundSound then calls ResumeMusic once the clip ends.
	/// </summary>
	private void PlayEffectClip(AudioClip clip)
	{
		if (IsPlayBGEffectSound)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PauseMusic();
		}
		// AudioSource.Play restarts playback, so a new win clip replaces one that is still
		// playing.
		mEffectAudioSource.clip = clip;
		mEffectAudioSource.Play();
	}

	/// <summary>
	/// Runs every frame. It calls PauseMusic while a win clip plays and effects are on, and ResumeMusic
	/// when no clip plays or effects are off, each only when IsMusicPlaying reports the other state.
	/// </summary>
	private void SyncBackgroundSound()
	{
		if (mEffectAudioSource == null)
		{
			return;
		}
		if (IsPlayBGEffectSound)
		{
			if (mEffectAudioSource.isPlaying)
			{
				if (LMMonoSingleton<SoundManager>.GetInstance().IsMusicPlaying())
				{
					LMMonoSingleton<SoundManager>.GetInstance().PauseMusic();
				}
			}
			else if (!LMMonoSingleton<SoundManager>.GetInstance().IsMusicPlaying())
			{
				LMMonoSingleton<SoundManager>.GetInstance().ResumeMusic();
			}
		}
		else if (!LMMonoSingleton<SoundManager>.GetInstance().IsMusicPlaying())
		{
			LMMonoSingleton<SoundManager>.GetInstance().ResumeMusic();
		}
	}

	/// <summary>
	/// The big-win sound plays only above 100000. For example, 100000 plays the normal win sound
	/// and 100001 plays the big one.
	/// </summary>
	private void PlayWinSound(long winGold)
	{
		bool isBigWin = winGold > 100000L;
		if (isBigWin)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_GAME_WIN_BIG));
		}
		else
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_GAME_WIN));
		}
	}
	#endregion

	#region 公共方法
	/// <summary>
	/// Pass false to keep the result control running, as HandleShowCard does. Every tracked
	/// coroutine is stopped and its handle cleared, and the shadow bonus display is reset to 0.
	/// </summary>
	private void StopAll(bool stopResult = true)
	{
		if (mGameResulet != null && stopResult)
		{
			mGameResulet.Stop();
		}
		if (WaitAniCor != null)
		{
			StopCoroutine(WaitAniCor);
			WaitAniCor = null;
		}
		if (ShowCardCor != null)
		{
			StopCoroutine(ShowCardCor);
			ShowCardCor = null;
		}
		if (ShowCardCor2 != null)
		{
			StopCoroutine(ShowCardCor2);
			ShowCardCor2 = null;
		}
		if (SelecCardCor != null)
		{
			StopCoroutine(SelecCardCor);
			SelecCardCor = null;
		}
		if (SelecCardCor2 != null)
		{
			StopCoroutine(SelecCardCor2);
			SelecCardCor2 = null;
		}
		if (EndWinCor != null)
		{
			StopCoroutine(EndWinCor);
			EndWinCor = null;
		}
		if (mGameChips != null)
		{
			mGameChips.SetShadowBonusValue(0L);
		}
	}

	private void CloseSubPages()
	{
		UIManager.Close(Game6.UIGame6Config.S_GAME6_TIPSPAGE);
		UIManager.Close(Game6.UIGame6Config.S_GAME6_EDITFULPAGE);
		UIManager.Close(Game6.UIGame6Config.S_GAME6_CHIPSPAGE);
		UIManager.Close(UIManager.UI_WAIT_MASK);
	}

	/// <summary>
	/// The page is closed first so that it opens again with the new text instead of keeping the old
	/// one.
	/// </summary>
	public void ShowTips(string text)
	{
		UIManager.Close(Game6.UIGame6Config.S_GAME6_TIPSPAGE);
		GameObject page = UIManager.Show(Game6.UIGame6Config.S_GAME6_TIPSPAGE, false);
		if (page != null)
		{
			Game6.UIGame6TipsPage tipsPage = page.GetComponent<Game6.UIGame6TipsPage>();
			if (tipsPage != null)
			{
				tipsPage.OpenTipsPage(text);
			}
		}
	}
	#endregion

	#region 数据事件处理
	private void ShowMessageBox(MessageBoxType boxType, string title, string content, MessageBoxCallback callback)
	{
		GameObject page = UIManager.Show(Game6.UIGame6Config.S_GAME6_TISHIPAGE, false);
		Game6.UIGame6TishiPage tishiPage = page.GetComponent<Game6.UIGame6TishiPage>();
		if (tishiPage != null)
		{
			tishiPage.OpenMessageBox(boxType, title, content, callback);
		}
	}

	/// <summary>
	/// Any room-data update triggers a full reload through RefreshGame.
	/// </summary>
	private void HandleUpdateRoomDataEvent(int eventId, object data)
	{
		UnityEngine.Debug.Log("==========HandleUpdateRoomDataEvent=========");
		RefreshGame();
	}

	/// <summary>
	/// Runs in two passes. Sub-commands that carry a logicSeq are first checked by NeedRevert, and
	/// a rejected one stops here. Sub-commands 2, 5 and 13 skip the check. Sub-command 10 is only
	/// checked, which updates LogicSeq, and has no handler. Any sub-command not listed is ignored.
	/// </summary>
	private void HandleGameMessage(int eventId, object data)
	{
		Game6Message message = (Game6Message)data;
		bool needRevert = false;
		switch (message.subCmd)
		{
			case 1:
				needRevert = NeedRevert(message.callIn.logicSeq);
				break;
			case 3:
				needRevert = NeedRevert(message.setFull.logicSeq);
				break;
			case 4:
				needRevert = NeedRevert(message.sendBet.logicSeq);
				break;
			case 6:
				needRevert = NeedRevert(message.handCard.logicSeq);
				break;
			case 7:
				needRevert = NeedRevert(message.compareCards.logicSeq);
				break;
			case 9:
				needRevert = NeedRevert(message.gameStart.logicSeq);
				break;
			case 10:
				needRevert = NeedRevert(message.gameStatus.logicSeq);
				break;
			case 8:
				needRevert = NeedRevert(message.result.logicSeq);
				break;
			case 15:
				needRevert = NeedRevert(message.refreshBalance.logicSeq);
				break;
		}
		if (needRevert)
		{
			return;
		}
		switch (message.subCmd)
		{
			case 1:
				OnCallIn(message.callIn);
				break;
			case 2:
				OnCallIn(message.callIn);
				break;
			case 3:
				OnSetFull(message.setFull);
				break;
			case 4:
				OnSendBet(message.sendBet);
				break;
			case 5:
				OnSendBet(message.sendBet);
				break;
			case 6:
				OnSendHandCard(message.handCard);
				break;
			case 7:
				OnCompareCards(message.compareCards, false);
				break;
			case 9:
				OnGameStart(message.gameStart);
				break;
			case 13:
				OnBackLobby(message.backLobby);
				break;
			case 8:
				OnShowResult(message.result);
				break;
			case 15:
				OnRefreshBalance(message.refreshBalance);
				break;
		}
	}

	/// <summary>
	/// Accepts a server sequence equal to LogicSeq or up to two ahead of it, for example LogicSeq 5
	/// accepts 5, 6 and 7. Any other value, including one behind, sets LogicSeq to -1, calls NetworkManager.CloseConnection
	/// and drops the message. An accepted value replaces LogicSeq, so every accepted message
	/// resynchronises the counter.
	/// </summary>
	private bool NeedRevert(int seq)
	{
		UnityEngine.Debug.LogError("ISEQ:" + seq + ":" + LogicSeq);
		if (LogicSeq != seq && LogicSeq != seq - 1 && LogicSeq != seq - 2)
		{
			UnityEngine.Debug.LogError("ProcessNeedRevertGame:" + seq + ":" + LogicSeq);
			LogicSeq = -1;
			// Sets the reconnect time two seconds ahead of now before the connection is closed.
			NetworkManager.SetReconnectTime(Time.realtimeSinceStartup + 2f);
			NetworkManager.CloseConnection();
			return true;
		}
		LogicSeq = seq;
		return false;
	}

	/// <summary>
	/// On a reconnect whose non-zero sequence already equals LogicSeq, the state on screen is
	/// current and the reload is skipped. A sequence of 0, or a fresh entry, always reloads.
	/// </summary>
	private void HandleRoomEnter(int eventId, object data)
	{
		ClientProto.SC_CMD_ROOM_ENTER_body roomEnter = LMMonoSingleton<LobbyManager>.GetInstance().GetSelectGame();
		if (roomEnter == null)
		{
			return;
		}
		if (roomEnter.isReconnect)
		{
			ClientProto.FixRoomInfo fixRoomInfo = roomEnter.roomInfo;
			Poker7Proto.PveRoomPoker7Info roomData = UnityEngine.JsonUtility.FromJson<Poker7Proto.PveRoomPoker7Info>(fixRoomInfo.fixRoomPrivate);
			if (roomData.gameStatus.logicSeq != 0 && roomData.gameStatus.logicSeq == LogicSeq)
			{
				return;
			}
		}
		RefreshGame();
	}

	/// <summary>
	/// Stops animations and sub-pages before the reload, so old coroutines cannot draw over the
	/// freshly loaded state.
	/// </summary>
	private void RefreshGame()
	{
		StopAll(true);
		CloseSubPages();
		LoadRoomData();
	}

	/// <summary>
	/// Parses the room's private JSON into the properties. It then sets the seat role, resets both
	/// card views, the chips and the user bar, and picks the button layout from gameStatus. The
	/// reconnect flag is cleared after its tip is shown, so a later reload does not show the tip
	/// again.
	/// </summary>
	private void LoadRoomData()
	{
		ClientProto.SC_CMD_ROOM_ENTER_body roomEnter = LMMonoSingleton<LobbyManager>.GetInstance().GetSelectGame();
		if (roomEnter == null)
		{
			return;
		}
		ClientProto.FixRoomInfo roomInfo = roomEnter.roomInfo;
		if (roomInfo == null)
		{
			UnityEngine.Debug.LogError("RoomInfo is null !!");
		}
		string roomPrivate = roomInfo.fixRoomPrivate;
		if (roomPrivate == null)
		{
			UnityEngine.Debug.LogError("fixRoomPrivate is null !!");
		}
		Poker7Proto.PveRoomPoker7Info roomData = UnityEngine.JsonUtility.FromJson<Poker7Proto.PveRoomPoker7Info>(roomPrivate);
		Blind = roomData.blind;
		CoinToCash = roomData.coinToCash;
		CallInCoin = roomData.callInCoin;
		LogicSeq = roomData.gameStatus.logicSeq;
		CurPlayerInfo = roomData.gameStatus.nowPlayer;
		GameUniqueId = roomData.gameStatus.gameUniqueId;
		GameId = roomEnter.gameid;
		RoomId = roomEnter.roomid;
		CurCard = CurPlayerInfo.holeCards;
		Credit = CurPlayerInfo.totalJetton;
		// An allPacketJetton of 0 falls back to the account coin. For example, 0 with an account
		// coin of 300 gives Cash 300, and 250 gives Cash 250.
		if (CurPlayerInfo.allPacketJetton == 0L)
		{
			Cash = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin;
		}
		else
		{
			Cash = CurPlayerInfo.allPacketJetton;
		}
		WinGet = new int[roomData.gameStatus.mWinGet.Length];
		for (int i = 0; i < roomData.gameStatus.mWinGet.Length; i++)
		{
			WinGet[i] = roomData.gameStatus.mWinGet[i];
		}
		// When the seat has no bet list, BetLists keeps its previous contents.
		if (roomData.gameStatus.nowPlayer.betLists != null)
		{
			BetLists = new int[roomData.gameStatus.nowPlayer.betLists.Length];
			for (int i = 0; i < BetLists.Length; i++)
			{
				BetLists[i] = roomData.gameStatus.nowPlayer.betLists[i];
			}
		}
		mStopWinButoon.gameObject.SetActive(false);
		mTishiText.gameObject.SetActive(false);
		mViewModeText.gameObject.SetActive(false);
		mRoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(StringKeyDefines.KEY_GAME6_INFO_ROOM) + " " + RoomId;
		mPlayerNameText.text = CurPlayerInfo.playerNickName;
		mUniqueIdText.text = Game6.UIGame6Config.GetPeriodeStr(GameUniqueId);
		if (CurPlayerInfo.playerid != null && CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
		{
			mCurGameState = eGameState.Player;
			mGameChips.ShowCash();
		}
		else if (CurPlayerInfo.playerid == null)
		{
			mCurGameState = eGameState.NoPlayer;
			mTishiText.gameObject.SetActive(true);
			mGameChips.HideCash();
		}
		else
		{
			mGameChips.HideCash();
			mCurGameState = eGameState.Watcher;
			mViewModeText.gameObject.SetActive(true);
			ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(StringKeyDefines.KEY_GAME6_INFO_PALYING));
		}
		mCardPoker.Init(CurPlayerInfo.holeCards, false);
		mSprotPoker.Init(CurPlayerInfo.holeCards, false);
		mGameChips.Init(true);
		mGameChips.SetChipsInfo(roomData.gameStatus);
		mGameChips.SetTFBetValue(CoinToCash.ToString());
		mUserBar.Init(mCurGameState, true);
		// Status 0 sets up the same waiting layout as EnterWaitState: a looping demo hand, hidden
		// cash, and the first button set.
		if (roomData.gameStatus.gameStatus == 0)
		{
			IsStart = false;
			PlayWaitAnimation(new int[0]);
			mGameChips.HideCash();
			mUserBar.ShowCoinButton(false, false, 1);
			mUserBar.ShowBetFoldButton(true, false, false, false);
			mUserBar.ShowFulButton(false);
		}
		else if (roomData.gameStatus.gameStatus == Poker7GameState.enGameState_waitBet_1)
		{
			IsStart = true;
			mUserBar.ShowCoinButton(false, true, 2);
			mUserBar.ShowBetFoldButton(false, true, true, false);
			mUserBar.ShowFulButton(true);
			mCardPoker.ShowLogo(true);
			mSprotPoker.ShowLogo(true);
		}
		else if (roomData.gameStatus.gameStatus == Poker7GameState.enGameState_CompareCard)
		{
			CurCard = roomData.gameStatus.gameResult.cardList;
			Credit = roomData.gameStatus.gameResult.nowPlayer.totalJetton;
			mUserBar.ShowCoinButton(false, false, 3);
			Poker7Proto.SC_SUBS_GAME_STATUS gameStatus = roomData.gameStatus;
			mGameChips.SetChipsCount(Poker7GameState.enGameState_waitBet_3, false, gameStatus.nowPlayer.betLists);
			mGameChips.SetTFCrditValue(gameStatus.gameResult.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
			OnCompareCards(gameStatus.gameResult, true);
		}
		else if (roomData.gameStatus.gameStatus == Poker7GameState.enGameState_CompareCard_2)
		{
			CurCard = roomData.gameStatus.gameResult.cardList;
			Credit = roomData.gameStatus.gameResult.nowPlayer.totalJetton;
			mUserBar.ShowCoinButton(false, false, 3);
			Poker7Proto.SC_SUBS_GAME_STATUS gameStatus = roomData.gameStatus;
			mGameChips.SetChipsCount(Poker7GameState.enGameState_waitBet_3, false, gameStatus.nowPlayer.betLists);
			mGameChips.SetTFCrditValue(gameStatus.gameResult.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
			OnShowResult(gameStatus.gameResult);
		}
		else
		{
			IsStart = true;
			mUserBar.ShowCoinButton(false, false, 3);
			mUserBar.ShowBFButton();
			mUserBar.ShowFulButton(false);
		}
		if (roomEnter.isReconnect)
		{
			ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(StringKeyDefines.KEY_GAME6_REVERT_OVER));
			roomEnter.isReconnect = false;
		}
		// An empty seat takes the room's FUL setting; a seated player's own setting wins
		// otherwise.
		if (CurPlayerInfo.playerid == null)
		{
			SetFulValue(roomData.gameStatus.fullSet);
		}
		else
		{
			SetFulValue(CurPlayerInfo.fullSet);
		}
	}

	/// <summary>
	/// Shared setup for the wait and start states, reading the CurPlayerInfo that OnGameStart
	/// stored. Unlike LoadRoomData, it never picks NoPlayer, so a null player id becomes Watcher.
	/// </summary>
	private void InitPlayerInfo()
	{
		StopAll(true);
		CloseSubPages();
		mStopWinButoon.gameObject.SetActive(false);
		IsCountWin = false;
		mTishiText.gameObject.SetActive(false);
		CurCard = CurPlayerInfo.holeCards;
		mRoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(StringKeyDefines.KEY_GAME6_INFO_ROOM) + " " + RoomId;
		mPlayerNameText.text = CurPlayerInfo.playerNickName;

		mUniqueIdText.text = Game6.UIGame6Config.GetPeriodeStr(GameUniqueId);

		if (CurPlayerInfo.playerid != null && CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
		{
			mCurGameState = eGameState.Player;
			mViewModeText.gameObject.SetActive(false);
		}
		else
		{
			mCurGameState = eGameState.Watcher;
			mViewModeText.gameObject.SetActive(true);
		}
		mGameChips.SetJappyValue(WinGet);
		mCardPoker.Init(CurPlayerInfo.holeCards, false);
		mSprotPoker.Init(CurPlayerInfo.holeCards, false);
		mGameChips.Init(true);
		mUserBar.Init(mCurGameState, true);
		SetFulValue(CurPlayerInfo.fullSet);
	}

	private void EnterWaitState()
	{
		LMMonoSingleton<SoundManager>.GetInstance().StopEffects();
		InitPlayerInfo();
		PlayWaitAnimation(new int[0]);
		mUserBar.ShowCoinButton(false, false, 1);
		mUserBar.ShowBetFoldButton(true, false, false, false);
		mUserBar.ShowFulButton(false);
	}

	/// <summary>
	/// Sets up the same layout as LoadRoomData's waitBet_1 branch, and also shows the current
	/// Credit and clears the shadow bonus.
	/// </summary>
	private void EnterStartState()
	{
		LMMonoSingleton<SoundManager>.GetInstance().StopEffects();
		InitPlayerInfo();
		mGameChips.SetTFCrditValue(Credit, false, true, false, 0f, -1f, false);
		mUserBar.SetGameStart();
		mUserBar.ShowCoinButton(false, true, 2);
		mUserBar.ShowBetFoldButton(false, true, true, false);
		mUserBar.ShowFulButton(true);
		mCardPoker.ShowLogo(true);
		mSprotPoker.ShowLogo(true);
		mGameChips.SetShadowBonusValue(0L);
	}
	#endregion

	#region 接收数据方法
	/// <summary>
	/// A nowCoin of 0 plays the take-out sound. Otherwise the bet/fold button is shown while a hand
	/// is running. Credit and Cash then take the server values and are animated.
	/// </summary>
	private void OnCallIn(Poker7Proto.SC_SUBS_CALL_IN message)
	{
		if (message.nowCoin == 0L)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_CHIPS_TAKEOUT));
		}
		else if (IsStart)
		{
			mUserBar.ShowBFButton();
		}
		UIManager.Close(UIManager.UI_WAIT_MASK);
		Credit = message.nowCoin;
		Cash = message.allPacketJetton;
		mGameChips.SetTFCrditValue(message.nowCoin, true, true, false, 0f, -1f, false);
		mGameChips.SetCash(message.allPacketJetton, true);
	}

	private void OnSetFull(Poker7Proto.SC_SUBS_SET_FULL message)
	{
		UIManager.Close(UIManager.UI_WAIT_MASK);
		UIManager.Close(Game6.UIGame6Config.S_GAME6_EDITFULPAGE);
		SetFulValue(message.card);
	}

	/// <summary>
	/// Every bet reply stops animations and ends the running hand. Only betType 5 also updates
	/// Credit, Cash, the chip counts and the prizes from the message. Sub-commands 4 and 5 both
	/// arrive here.
	/// </summary>
	private void OnSendBet(Poker7Proto.SC_SUBS_SEND_BET message)
	{
		BetLists = new int[message.betLists.Length];
		for (int i = 0; i < BetLists.Length; i++)
		{
			BetLists[i] = message.betLists[i];
		}
		StopAll(true);
		mCardPoker.StopCardAnimator();
		mSprotPoker.StopCardAnimator();
		mGameChips.Init(false);
		IsStart = false;
		UIManager.Close(UIManager.UI_WAIT_MASK);
		if (message.betType == 5)
		{
			Credit = message.totalJetton;
			Cash = message.allPacketJetton;
			mGameChips.SetTFCrditValue(message.totalJetton, true, true, false, 0f, -1f, false);
			mGameChips.SetCash(message.allPacketJetton, false);
			mGameChips.SetChipsCount((Poker7GameState)message.mGameState, true, message.betLists);
			mGameChips.SetChipsPrize(message.murniWinGet);
		}
	}

	/// <summary>
	/// The dealing animation runs for 6.5 seconds. The seat role is worked out again from the
	/// stored player info, because a new hand can change who is watching.
	/// </summary>
	private void OnSendHandCard(Poker7Proto.SC_SUBS_SEND_HAND_CARD message)
	{
		StopAll(true);
		mCardPoker.StopCardAnimator();
		mSprotPoker.StopCardAnimator();
		CloseSubPages();
		IsCountWin = false;
		mTishiText.gameObject.SetActive(false);
		CurCard = message.cardList;
		if (CurPlayerInfo.playerid != null && CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0)
		{
			mCurGameState = eGameState.Player;
		}
		else
		{
			mCurGameState = eGameState.Watcher;
		}
		IsStart = true;
		ShowCards(6.5f, message.cardList);
		mUserBar.ShowFulButton(false);
	}

	/// <summary>
	/// winGold is the sum of the five win parts; for example, 0 + 0 + 0 + 0 + 0 = 0. When it is 0,
	/// IsCountWin is set at once so the stop-win request is available. Credit takes the server
	/// total rather than being increased.
	/// </summary>
	private void OnCompareCards(Poker7Proto.SC_SUBS_COMP_CARDS_RES message, bool isRevert = false)
	{
		StopAll(true);
		CloseSubPages();
		mUserBar.ShowFulButton(false);
		IsStart = false;
		long winGold = message.nowPlayer.jpWin + message.nowPlayer.murniWin + message.nowPlayer.winJetton + message.nowPlayer.fullWin + message.nowPlayer.shadowWin;
		Credit = message.nowPlayer.totalJetton;
		IsCountWin = false;
		mCardPoker.Init(CurCard, false);
		mSprotPoker.Init(CurCard, false);
		mGameChips.Init(false);
		mUserBar.ShowBetFoldButton(false, false, false, false);
		if (winGold <= 0L)
		{
			IsCountWin = true;
			mUserBar.ShowBetFoldButton(false, false, false, false);
		}
		// Passing this lets the result control call the On*Win and HandleShowCard callbacks set in
		// MyStart.
		mGameResulet.SetResultData(message, this, isRevert);
	}

	/// <summary>
	/// Status 0 enters the wait state with credit shown as 0, and waitBet_1 enters the start state.
	/// Any other status falls back to a full reload from the cached room entry.
	/// </summary>
	private void OnGameStart(Poker7Proto.SC_SUBS_GAME_START message)
	{
		CurPlayerInfo = message.nowPlayer;
		Credit = message.nowPlayer.totalJetton;
		GameUniqueId = message.gameUniqueId;
		mGameChips.SetChipsPrize(message.murniWinGet);
		if (message.gameStatus == 0)
		{
			EnterWaitState();
			mGameChips.SetTFCrditValue(0L, false, true, false, 0f, -1f, false);
		}
		else if (message.gameStatus == Poker7GameState.enGameState_waitBet_1)
		{
			IsStart = true;
			EnterStartState();
		}
		else
		{
			IsStart = true;
			CurPlayerInfo = message.nowPlayer;
			RefreshGame();
		}
	}

	/// <summary>
	/// On failure the wait mask closes and the reason is shown. On success, only a message naming
	/// this account acts. The coin is updated unless jetton is -999999999 or lower. The scene
	/// returns home only from CStateGame, and in vertical mode the screen orientation is restored.
	/// </summary>
	private void OnBackLobby(Poker7Proto.SC_SUBS_ROOM_BACKLOBBY message)
	{
		if (!message.result)
		{
			UIManager.Close(UIManager.UI_WAIT_MASK);
			GameManager.ShowMessageTips(message.reason, GameManager.MessageType.enType_Tip, string.Empty);
			return;
		}
		if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(message.levelPlayerId) == 0)
		{
			if (message.jetton > -999999999L)
			{
				LMMonoSingleton<LoginManager>.GetInstance().SetAllCoin(message.jetton);
			}
			if (GameStateManager.GetCurState() == "CStateGame")
			{
				GameStateManager.ChangeState("CStateHome", false);
				LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(string.Empty);
				LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(GameManager.GetBackReasonText(message.reason));
				UnityEngine.Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().GetBackReason() + ":");
				if (LoginManager.IsVerticalMode)
				{
					if (LMMonoSingleton<Game6.UIGame6PositionChange>.GetInstance().CurPositionType == Game6.UIGame6PositionChange.enPositionType.HorizontalScreen)
					{
						if (Input.deviceOrientation != DeviceOrientation.Portrait && Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
						{
							Screen.orientation = ScreenOrientation.LandscapeLeft;
						}
					}
					else
					{
						Screen.orientation = ScreenOrientation.Portrait;
					}
				}
			}
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_GAME_OUT));
		}
	}

	/// <summary>
	/// Closes the lock page opened by RequestRefreshBalance and shows the new packet balance.
	/// </summary>
	private void OnRefreshBalance(Poker7Proto.SC_SUBS_REFRESH_BALANCE message)
	{
		UIManager.Close(UIManager.UI_LOCK_PAGE);
		Cash = message.allPacketJetton;
		mGameChips.SetCash(message.allPacketJetton, false);
	}

	/// <summary>
	/// Unlike OnCompareCards, this adds winGold to the current Credit; for example, 500 plus a 120
	/// win gives 620. The stop-win button is shown only to a seated player. Each positive win part
	/// sets its display before EndWinRoutine plays the closing animations in order.
	/// </summary>
	private void OnShowResult(Poker7Proto.SC_SUBS_COMP_CARDS_RES message)
	{
		if (mCurGameState == eGameState.Player)
		{
			mStopWinButoon.gameObject.SetActive(true);
		}
		StopAll(true);
		CloseSubPages();
		LMMonoSingleton<SoundManager>.GetInstance().StopEffects();
		mUserBar.ShowFulButton(false);
		IsStart = false;
		long winGold = message.nowPlayer.jpWin + message.nowPlayer.murniWin + message.nowPlayer.winJetton + message.nowPlayer.fullWin + message.nowPlayer.shadowWin;
		Credit = Credit + winGold;
		IsCountWin = true;
		mGameChips.Init(false);
		mGameChips.SetChipsCount(Poker7GameState.enGameState_sendCard_4, false, BetLists);
		mUserBar.Init(eGameState.Watcher, false);
		mCardPoker.StopCardAnimator();
		mSprotPoker.StopCardAnimator();
		mCardPoker.ShowLastThreeCard(false);
		mSprotPoker.ShowLastThreeCard(false);
		SelectWinCards(message.ShowKeyCard);
		mUserBar.ShowBetFoldButton(false, false, false, false);
		if (message.nowPlayer.jpWin > 0L)
		{
			mGameChips.SetJappyValue(10 - message.cardType);
		}
		if (message.nowPlayer.shadowWin > 0L)
		{
			mGameChips.SetShadowBonusValue(message.nowPlayer.shadowWin);
		}
		if (message.nowPlayer.murniWin > 0L)
		{
			mGameChips.SetMurinWin(message.nowPlayer.murniWin, message.cardType, message.nowPlayer.winJetton);
		}
		if (message.nowPlayer.winJetton > 0L)
		{
			mGameChips.SetValueRed(10 - message.cardType, message.nowPlayer.winJetton);
		}
		LMMonoSingleton<SoundManager>.GetInstance().StopEffects();
		PlayWinSound(winGold);
		EndWinCor = StartCoroutine(EndWinRoutine(message));
	}
	#endregion

	#region 聚宝盆
	/// <summary>
	/// A cardType of 0 is treated as 1, so the start value is at most 9; for example, cardType 3
	/// gives 10 - 3 = 7. jpCardType is converted without that mapping. The sound plays when the
	/// chip animation's callback fires.
	/// </summary>
	private void OnJappyWin(int cardType, int jpCardType, long amount)
	{
		mCardPoker.ShowWinImg();
		mSprotPoker.ShowWinImg();
		UnityEngine.MonoBehaviour.print("jppy win");
		cardType = ((cardType == 0) ? 1 : cardType);
		Game6.UIGame6Chips.enJoppyType type = (Game6.UIGame6Chips.enJoppyType)(10 - cardType);
		Game6.UIGame6Chips.enJoppyType end = (Game6.UIGame6Chips.enJoppyType)(10 - jpCardType);
		mGameChips.PlayJappyBonus(type, end, amount, delegate
		{
			PlayJappySound(end);
		});
	}
	private void OnMurniWin(long murniWin, int cardType, long winJetton)
	{
		mCardPoker.ShowWinImg();
		mSprotPoker.ShowWinImg();
		mGameChips.SetMurinWin(murniWin, cardType, winJetton);
	}
	/// <summary>
	/// Sound keys are chosen by 10 - cardType; for example, cardType 8 gives 2, the straight-flush
	/// key. Values outside 0 to 3 play no card-type sound. The same difference is then cast to the
	/// jappy type for PlayJappySound.
	/// </summary>
	private void OnOnlyWin(long winJetton, int cardType)
	{
		if (10 - cardType == 0)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_CARDTYPE_ROYALFLUSH));
		}
		else if (10 - cardType == 1)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_CARDTYPE_5OFKIND));
		}
		else if (10 - cardType == 2)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_CARDTYPE_STRAIGHTFLUSH));
		}
		else if (10 - cardType == 3)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_CARDTYPE_4OFKIND));
		}

		PlayJappySound((Game6.UIGame6Chips.enJoppyType)(10 - cardType));
		mGameChips.SetOnlyWin(winJetton, cardType);
	}
	/// <summary>
	/// Plays the FUL sound and marks both card views before the chip panel shows the amount.
	/// </summary>
	private void OnFullWin(long amount)
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_FUL_GOLD));
		mCardPoker.ShowFulWin();
		mSprotPoker.ShowFulWin();
		mGameChips.SetFullWin(amount);
	}
	private void OnShadowWin(long amount)
	{
		mGameChips.SetShadowWin(amount);
	}
	/// <summary>
	/// Ends a won result: the credit counts up to the total the server gave, and the stop-win
	/// request becomes available (as OnCompareCards does at once for a result with no win).
	/// </summary>
	public void WinAll()
	{
		IsCountWin = true;
		mGameChips.SetTFCrditValue(Credit, true, true, false, 0f, -1f, false);
	}

	/// <summary>
	/// Plays the closing animations one after another in this order: jappy, full, murni, shadow,
	/// only. Each waits for the duration its chip call returns. The jappy step adds winJetton to
	/// its amount and then sets it to 0 in the message. For example, jpWin 1000 and winJetton 200
	/// give 1200, murni then receives 0, and the only-win step is skipped. StopAll ends the
	/// sequence early.
	/// </summary>
	private IEnumerator EndWinRoutine(Poker7Proto.SC_SUBS_COMP_CARDS_RES result)
	{
		if (result.nowPlayer.jpWin > 0)
		{
			UnityEngine.MonoBehaviour.print("jppy win");
			result.cardType = ((result.cardType == 0) ? 1 : result.cardType);
			var type = (Game6.UIGame6Chips.enJoppyType)(10 - result.cardType);
			var end = (Game6.UIGame6Chips.enJoppyType)(10 - result.jPCardType);

			float time = mGameChips.EndJappyWin(type, end, result.nowPlayer.jpWin + result.nowPlayer.winJetton);
			result.nowPlayer.winJetton = 0;
			yield return new WaitForSeconds(time);
		}
		if (result.nowPlayer.fullWin > 0)
		{
			mCardPoker.ShowFulWin();
			mSprotPoker.ShowFulWin();

			float time = mGameChips.EndFullWIn(result.nowPlayer.fullWin);
			yield return new WaitForSeconds(time);
		}
		if (result.nowPlayer.murniWin > 0)
		{
			mCardPoker.ShowWinImg();
			mSprotPoker.ShowWinImg();

			float time = mGameChips.EndMurinWin(result.nowPlayer.murniWin, result.cardType, result.nowPlayer.winJetton);
			yield return new WaitForSeconds(time);
		}
		if (result.nowPlayer.shadowWin > 0)
		{
			float time = mGameChips.EndShadowWin(result.nowPlayer.shadowWin);
			yield return new WaitForSeconds(time);
		}
		if (result.nowPlayer.winJetton > 0)
		{
			float time = mGameChips.EndOnlyWin(result.nowPlayer.winJetton, result.cardType);
			yield return new WaitForSeconds(time);
		}
		yield return null;
	}
	#endregion

	#region 修改牌型
	/// <summary>
	/// A value of 0 is stored and shown as 1; any other value is used as given.
	/// </summary>
	private void SetFulValue(int fulValue)
	{
		fulValue = (fulValue == 0) ? 1 : fulValue;
		CurFulVal = fulValue;
		mGameChips.SetFulShow(fulValue);
	}
	#endregion
}
