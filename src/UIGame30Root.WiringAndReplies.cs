using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The rest of the joker poker table (game 30): its state, the widgets of both layouts (the
/// landscape ones end in S), the handlers it registers, and the odds and jackpot displays.
/// </summary>
public partial class UIGame30Root
{
    /// <summary>
    /// The table's state; the odds buttons listen only in Normal.
    /// </summary>
    public enum TableState
    {
        Normal
    }

    /// <summary>
    /// The hand's state: Gaming while a hand is played, 0 otherwise.
    /// </summary>
    public enum HandState
    {
        Gaming = 1
    }

    /// <summary>
    /// The game messages that carry the jackpot query's reply and the answer to leaving the table.
    /// </summary>
    private const int SUBS_QUERY_JACKPOT = 19;

    private const int SUBS_LEAVE = 3;

    private static UIGame30Root _instance;

    #region 状态
    private TableState state;

    private HandState mGameState;

    private int mLogicSeq;

    /// <summary>
    /// The room's bet type; a bet is sent divided by it (GetBetByRoomType).
    /// </summary>
    private int curRoomType;

    /// <summary>
    /// The odds the player may choose, one row each in the odds lists.
    /// </summary>
    private List<int> betArry = new List<int>();

    private int myOdds;

    private long myWinCoin;

    /// <summary>
    /// The indexes of the cards held.
    /// </summary>
    private List<int> myCard = new List<int>();

    /// <summary>
    /// The winning hand type, 0 for none.
    /// </summary>
    private int cardWinType;

    private bool isDeal;

    private bool animaEnd;

    /// <summary>
    /// Whether an odds list is open.
    /// </summary>
    private bool openOdd;

    /// <summary>
    /// The jackpots last shown: local and online.
    /// </summary>
    private int localStart;

    private int onlineStart;
    #endregion

    #region 界面
    /// <summary>
    /// The hand-type art, by hand type.
    /// </summary>
    [SerializeField]
    private Sprite[] txtType;

    /// <summary>
    /// The jackpot banner's art: 0 the small jackpot, 1 the big one.
    /// </summary>
    [SerializeField]
    private Sprite[] bounsRew;

    [SerializeField]
    private GameObject testObj;

    [SerializeField]
    private GameObject winCardType;

    [SerializeField]
    private GameObject winCardTypeS;

    /// <summary>
    /// The odds table's rows, hand type 1 first.
    /// </summary>
    [SerializeField]
    private GameObject[] cardTypeOdds;

    [SerializeField]
    private GameObject[] cardTypeOddsS;

    /// <summary>
    /// The five cards, with their hold marks.
    /// </summary>
    [SerializeField]
    private Image[] fiveHold;

    [SerializeField]
    private Image[] fiveHoldS;

    [SerializeField]
    private Button[] fiveHoldBtn;

    [SerializeField]
    private Button[] fiveHoldBtnS;

    [SerializeField]
    private Button changeOdds;

    [SerializeField]
    private Button changeOddsS;

    [SerializeField]
    private Button maxOdds;

    /// <summary>
    /// The odds lists; each child is a row.
    /// </summary>
    [SerializeField]
    private GameObject oddsScroll;

    [SerializeField]
    private GameObject oddsScrollS;

    [SerializeField]
    private GameObject BigBounsS;

    /// <summary>
    /// The jackpot counters.
    /// </summary>
    [SerializeField]
    private Text localJackpot;

    [SerializeField]
    private Text onlineJackpot;

    [SerializeField]
    private Text localJackpotS;

    [SerializeField]
    private Text onlineJackpotS;

    /// <summary>
    /// The start and save buttons, the back buttons of the portrait and landscape layouts, and
    /// the cash button.
    /// </summary>
    [SerializeField]
    private Button startBtn;

    [SerializeField]
    private Button saveBtn;

    [SerializeField]
    private Button backBtn;

    [SerializeField]
    private Button backBtnS;

    [SerializeField]
    private Button cashBtn;
    #endregion

    /// <summary>
    /// Starts the table once the game state shows it: registers the room-data and game-message
    /// handlers, reads the room, lets the odds buttons listen and joins the other buttons: the
    /// cards' hold or release their card (ToggleHold), the landscape odds one opens its dropdown
    /// (OnOddsDropdownClick), start and save send their requests (OnStartClick, OnSaveClick), back
    /// leaves (OnBackClick, OnBackClickS), cash banks (OnCashClick).
    /// </summary>
    internal void MyStart()
    {
        _instance = this;
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(6, HandleUpdateRoomDataEvent);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(9, OnCommonMessage);
        ReadRoomData();
        RefreshOddsList();
        ListenOddsButtons(true);
        for (int i = 0; i < 5; i++)
        {
            int index = i;
            fiveHoldBtn[i].onClick.AddListener(() => ToggleHold(index));
            fiveHoldBtnS[i].onClick.AddListener(() => ToggleHold(index));
            fiveHoldS[i].transform.Find("Button").GetComponent<Button>().onClick.AddListener(() => ToggleHold(index));
        }
        changeOddsS.onClick.AddListener(OnOddsDropdownClick);
        startBtn.onClick.AddListener(OnStartClick);
        saveBtn.onClick.AddListener(OnSaveClick);
        backBtn.onClick.AddListener(OnBackClick);
        backBtnS.onClick.AddListener(OnBackClickS);
        cashBtn.onClick.AddListener(OnCashClick);
    }

    private void OnDestroy()
    {
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEvent(6, HandleUpdateRoomDataEvent);
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEvent(9, OnCommonMessage);
        }
    }

    /// <summary>
    /// 游戏消息: the leave answer (OnLeave); the replies that carry a logic sequence pass its check
    /// (ProcessNeedRevertGame) first, and one out of step is dropped: the jackpot query's reply
    /// refreshes the jackpots, the save's reply (17) brings the coins won, the start's (18) the
    /// hand (OnGameStart). Other messages are left alone.
    /// </summary>
    private void OnCommonMessage(int eventId, object data)
    {
        var msg = data as ClientProto.SC_CMD_GAME_MESSAGE;
        if (msg == null || msg.gameid != "30")
        {
            return;
        }
        if (msg.subcmd == SUBS_LEAVE)
        {
            OnLeave(JsonUtility.FromJson<JokerPokerProto.SC_SUBS_LEAVE>(msg.body.privatedata));
        }
        else if (msg.subcmd == SUBS_QUERY_JACKPOT)
        {
            var jackpot = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_JACKPOT>(msg.body.privatedata);
            if (!ProcessNeedRevertGame(jackpot.logicSeq))
            {
                OnQueryJackpot(jackpot);
            }
        }
        else if (msg.subcmd == 17 || msg.subcmd == 18)
        {
            var reply = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_GAME_START>(msg.body.privatedata);
            if (ProcessNeedRevertGame(reply.logicSeq))
            {
                return;
            }
            if (msg.subcmd == 17)
            {
                myWinCoin = reply.winCoin;
            }
            else
            {
                OnGameStart(reply);
            }
        }
    }

    /// <summary>
    /// 退出游戏回调: another player's leave changes nothing here. For the player's own, the wait
    /// mask closes; a refusal shows its reason, a granted leave sets the coins (-999999999 marks
    /// none) and goes home.
    /// </summary>
    private void OnLeave(JokerPokerProto.SC_SUBS_LEAVE reply)
    {
        if (reply.levelPlayerId != LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
        {
            return;
        }
        UIManager.Close(UIManager.UI_WAIT_MASK);
        if (!reply.result)
        {
            GameManager.ShowMessageTips(reply.reason, GameManager.MessageType.enType_Tip, string.Empty);
            return;
        }
        if (reply.jetton > -999999999L)
        {
            LMMonoSingleton<LoginManager>.GetInstance().SetAllCoin(reply.jetton);
        }
        GameStateManager.ChangeState("CStateHome", false);
    }

    /// <summary>
    /// 游戏开始: closes the wait mask that OnStartClick shows and takes the hand: a hand runs
    /// (Gaming) from its deal until its result. A deal starts clean: the last hand's holds released
    /// (ToggleHold) and every odds row unlit on both layouts. The win type shows on both layouts, none when it is 0,
    /// its odds row lit once the hand is over, and a jackpot reward (1 big, 2 small) shows the
    /// banner.
    /// </summary>
    private void OnGameStart(JokerPokerProto.SC_SUBS_GAME_START reply)
    {
        UIManager.Close(UIManager.UI_WAIT_MASK);
        if (reply.isDeal)
        {
            foreach (int index in myCard.ToArray())
            {
                ToggleHold(index);
            }
            foreach (GameObject row in cardTypeOdds.Concat(cardTypeOddsS))
            {
                row.transform.Find("name").GetComponent<Outline>().enabled = false;
                row.transform.Find("num").GetComponent<Outline>().enabled = false;
                row.transform.Find("Image").gameObject.SetActive(false);
            }
        }
        winCardType.transform.Find("WIN").gameObject.SetActive(reply.cardWinType != 0);
        winCardTypeS.transform.Find("WIN").gameObject.SetActive(reply.cardWinType != 0);
        isDeal = reply.isDeal;
        cardWinType = reply.cardWinType;
        myWinCoin = reply.winCoin;
        mGameState = isDeal ? HandState.Gaming : default(HandState);
        ShowWinCardType();
        ShowWinCardTypeS();
        if (reply.rewardType != 0)
        {
            SetJackpotImage(reply.rewardType, myWinCoin, 0, 0);
            StartCoroutine(ShowJackpotBanner(reply.rewardType == 1, null));
        }
    }

    /// <summary>
    /// 读取房间数据: the logic sequence, the bet type and the odds from the room's private data.
    /// </summary>
    private void ReadRoomData()
    {
        var info = JsonUtility.FromJson<JokerPokerProto.TableInfo>(LMMonoSingleton<LobbyManager>.GetInstance().GetSelectGame().roomInfo.fixRoomPrivate);
        mLogicSeq = info.logicSeq;
        curRoomType = info.roomType;
        betArry = info.betArry;
    }

    /// <summary>
    /// 刷新赔率列表: in both lists, one row for each odds shown with its value, choosing it through
    /// ChooseOdds; the rows beyond the odds are hidden.
    /// </summary>
    private void RefreshOddsList()
    {
        foreach (var list in new[] { oddsScroll, oddsScrollS })
        {
            for (int i = 0; i < list.transform.childCount; i++)
            {
                var row = list.transform.GetChild(i);
                row.gameObject.SetActive(i < betArry.Count);
                if (i < betArry.Count)
                {
                    int index = i;
                    row.GetComponentInChildren<Text>(true).text = betArry[i].ToString();
                    row.GetComponent<Button>().onClick.RemoveAllListeners();
                    row.GetComponent<Button>().onClick.AddListener(() => ChooseOdds(index));
                }
            }
        }
    }

    /// <summary>
    /// 竖版选择赔率点击: opens or closes the portrait odds list. While the landscape dropdown is up,
    /// its own toggle (OnOddsDropdownClick) takes the call, so that choosing odds there folds it away.
    /// </summary>
    private void OnOddsListClick()
    {
        if (oddsScrollS.activeSelf)
        {
            OnOddsDropdownClick();
            return;
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game30SoundKey.FivePoker_CLICK));
        openOdd = !openOdd;
        oddsScroll.SetActive(openOdd);
    }

    /// <summary>
    /// 最大赔率: chooses the last, highest, odds of the list.
    /// </summary>
    private void OnMaxOddsClick()
    {
        ChooseOdds(betArry.Count - 1);
    }

    /// <summary>
    /// 刷新Joker显示: the local and online jackpots on both layouts' nine-digit counters.
    /// </summary>
    private void ShowJackpots(int local, int online)
    {
        SetNumberText(local, localJackpot, false, true, null);
        SetNumberText(online, onlineJackpot, false, true, null);
        SetNumberText(local, localJackpotS, false, true, null);
        SetNumberText(online, onlineJackpotS, false, true, null);
    }

    /// <summary>
    /// Keeps the jackpots, shown again on a layout switch and on the jackpot banner.
    /// </summary>
    private void StoreJackpots(int local, int online)
    {
        localStart = local;
        onlineStart = online;
    }

    /// <summary>
    /// 大奖金额: the jackpot banner's amount, the local jackpot with thousands separators.
    /// </summary>
    private void SetJackpotBannerAmount(bool isBig, int local, int online)
    {
        SetNumberText(local, BigBounsS.transform.Find("Text_Local").GetComponent<Text>(), true, false, null);
    }

    /// <summary>
    /// 动画结束: the table's animation is over once the jackpot banner is gone.
    /// </summary>
    private static void MarkAnimationEnd(UIGame30Root root)
    {
        root.animaEnd = true;
    }
}
