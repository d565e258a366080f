/*
 * Drives one seat of a Texas poker table UI. It keeps the seat's chair, room, player id, name,
 * accumulated bet, bet state and playing flag, and forwards display calls to one of two
 * UIGame4PlayerPoker views. mMode picks the view: game mode uses mUIGame4PlayerPokerGame and watch
 * mode uses mUIGame4PlayerPokerWatch, and most public methods are thin dispatchers that do nothing
 * when the chosen view is null. A caller sets the mode first with SetMode or SetGameMode, which
 * also wipe the seat data, then fills the seat with SetPlayer or SetPlayerState, which reset both
 * views and show either the member or the invite and sit-down controls. Bets come in through
 * AddTurnChip or AddBetChip, and ShowEmptySeat or ShowPlayerHide tear the seat back down. Many
 * public methods come in pairs with identical bodies, so a change to one usually belongs in its
 * twin too.
 */
using ClientProto;
using DG.Tweening;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 德州玩家
/// </summary>
public class UIGame4Player : MonoBehaviour
{
    /// <summary>
    /// 座位ID
    /// </summary>
    private int mChairID = -1;
    /// <summary>
    /// 玩家ID
    /// </summary>
    private string mID = string.Empty;

    /// <summary>
    /// 玩家名
    /// </summary>
    private string mName = string.Empty;

    /// <summary>
    /// 玩家Poker
    /// </summary>
    [SerializeField]
    private UIGame4PlayerPoker mUIGame4PlayerPokerGame;
    /// <summary>
    /// 玩家Poker
    /// </summary>
    [SerializeField]
    private UIGame4PlayerPoker mUIGame4PlayerPokerWatch;

    /// <summary>
    /// 扑克根节点
    /// </summary>
    [SerializeField]
    private GameObject mPokerRootObj;

    /// <summary>
    /// 邀请根节点
    /// </summary>
    [SerializeField]
    private GameObject mInviteRootObj;

    /// <summary>
    /// 坐下根节点
    /// </summary>
    [SerializeField]
    private GameObject mSitdownRootObj;

    /// <summary>
    /// mInviteButton
    /// </summary>
    [SerializeField]
    private Button mInviteButton;

    /// <summary>
    /// mSitdownButton
    /// </summary>
    [SerializeField]
    private Button mSitdownButton;

    /// <summary>
    /// mTalk
    /// </summary>
    [SerializeField]
    private UIGame4Talk mTalk;
    /// <summary>
    /// 被玩家推动的筹码
    /// </summary>
    [SerializeField]
    private UIGame4PlayerChip mPlayerStartUpChip;
    /// <summary>
    /// 模式
    /// </summary>
    private EnPlayerMode mMode;
    /// <summary>
    /// 房间ID
    /// </summary>
    private string mRoomID;

    /// <summary>
    /// Running bet total for this seat: AddTurnChip and AddBetChip add to it, SetTurnChip and
    /// SetTurnAllChip overwrite it, and Hide, ResetData, ClearTurnChip and ResetTurnChip set it to
    /// 0.
    /// </summary>
    private long mTurnAllChip;
    /// <summary>
    /// 下注类型
    /// </summary>
    private int mBetState = 0;
    /// <summary>
    /// Playing flag, set through SetIdentity or SetPlayingState and cleared by Hide and the
    /// empty-seat methods; it is passed to the view in ShowTimeEx and RefreshTime and checked by
    /// the first-show tests.
    /// </summary>
    private bool mIsPlaying = false;

    /// <summary>
    /// Pushes the seat's total chip count to the active view. Like most public methods here, it
    /// picks the view by mMode and does nothing for any other mode value or when that view is null.
    /// SetAllChips has the same body.
    /// </summary>
    public void SetChips(long iChip)
    {
        UnityEngine.Debug.LogError("SetChips:" + GetChairID() + ":" + iChip);
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetAllChips(iChip);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetAllChips(iChip);
            }
        }
    }

    /// <summary>
    /// Returns the chair stored by SetPlayer or SetPlayerState; it stays -1 until one of them runs.
    /// GetSeatID has the same body.
    /// </summary>
    public int GetChairID()
    {
        return mChairID;
    }
    /// <summary>
    /// Forwards score, score change and session winnings to the active view only; the inactive view
    /// keeps its old values. UpdateMemberInfo has the same body.
    /// </summary>
    public void RefreshMemberInfo(long score, long changeScore, long sessionWinning)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.RefreshMemberInfo(score, changeScore, sessionWinning);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.RefreshMemberInfo(score, changeScore, sessionWinning);
            }
        }
    }

    /// <summary>
    /// Shows the best-hand cards on the active view. The log fires when IsAI() is true, meaning the
    /// two view references differ; it only logs and never stops the call. ShowAICard(int[], bool)
    /// has the same body.
    /// </summary>
    public void ShowGameResult(int[] aiBestCard, bool bMainPlayer)
    {
        if (IsAI())
        {
            UnityEngine.Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
        }
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowGameResult(aiBestCard, bMainPlayer);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowGameResult(aiBestCard, bMainPlayer);
            }
        }
    }
    /// <summary>
    /// Returns the member id stored by SetPlayer or SetPlayerState, or an empty string after Hide
    /// or ResetData. GetPlayerID has the same body.
    /// </summary>
    public string GetID()
    {
        return mID;
    }

    /// <summary>
    /// Puts the seat's visuals back to their start state. It resets the pushed chip, runs Init on
    /// the game view, and runs Init on the watch view only when it is a separate object, so a view
    /// shared by both fields is initialised once. It then resets both views' display. Init has the
    /// same body.
    /// </summary>
    public void Clear()
    {
        ResetStartUpChip();
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.Init();
        }
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.Init();
        }
        ResetPokerView();
    }

    /// <summary>
    /// Returns the accumulated bet total; GetTurnAllChip has the same body.
    /// </summary>
    public long GetTurnChip()
    {
        return mTurnAllChip;
    }

    /// <summary>
    /// Turns the seat into an empty seat. Game mode shows the invite control and hides sit-down;
    /// watch mode hides invite and shows sit-down through RefreshSitdownButton. ShowEmptySeat has
    /// the same body.
    /// </summary>
    public void ShowPlayerHide(long impotChip)
    {
        // Cleared before the views are reset, so any later ShowTimeEx or RefreshTime call for this
        // seat passes false to the view.
        mIsPlaying = false;
        if (mPokerRootObj != null)
            mPokerRootObj.gameObject.SetActive(false);

        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mInviteRootObj != null)
                mInviteRootObj.gameObject.SetActive(true);
            if (mSitdownRootObj != null)
                mSitdownRootObj.gameObject.SetActive(false);
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mInviteRootObj != null)
                mInviteRootObj.gameObject.SetActive(false);
            if (mSitdownRootObj != null)
            {
                RefreshSitdownButton();
            }
        }
        // ResetPokerView acts on both views whatever the mode, and Hide then clears id, name and
        // the bet total. The chip animation below therefore uses the impotChip argument and not
        // the stored total, which is already 0 here.
        ResetPokerView();
        Hide();
        UnityEngine.Debug.LogError("iTurnJetton:" + impotChip);
        // The chip animation runs only for a positive amount, so zero or a negative value skips
        // it. For example, impotChip 300 plays the FOLD animation for 300 with the last argument
        // true, while AddTurnChip passes false.
        if (impotChip > 0)
        {
            mPlayerStartUpChip.ShowChipAnimation(EnChipState.FOLD, impotChip, true);
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.Init();
        }
        // The game view gets Init only when it is a different object from the watch view, which
        // was initialised just above, so a shared view is not initialised twice.
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
        {
            mUIGame4PlayerPokerGame.Init();
        }
        // The watch view ends up hidden whatever the mode; this method leaves the game view's
        // active state unchanged.
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the shine effect on the active view; PlayShine has the same body.
    /// </summary>
    public void ShowShine()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowShine();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowShine();
            }
        }
    }

    /// <summary>
    /// Returns the same mID as GetID.
    /// </summary>
    public string GetPlayerID()
    {
        return mID;
    }

    /// <summary>
    /// Clears only the data fields id, name, bet total and playing flag. It changes no GameObject
    /// and leaves chair, room, mode and bet state as they are. ResetData has the same body.
    /// </summary>
    private void Hide()
    {
        mID = string.Empty;
        mName = string.Empty;
        mTurnAllChip = 0;
        mIsPlaying = false;
    }

    /// <summary>
    /// Starts the view's timer display for the active view; ShowClock has the same body.
    /// </summary>
    public void ShowTime()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowTime();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowTime();
            }
        }
    }

    /// <summary>
    /// Resets the bet state to 0, the value GetBetState returns before any bet; ResetBetState has
    /// the same body.
    /// </summary>
    public void SetResultState()
    {
        mBetState = 0;
    }

    /// <summary>
    /// Must run before SetPlayer or SetPlayerState, because they and most forwarding methods read
    /// mMode. It clears the seat data first, then stores the mode, then activates or deactivates
    /// the whole seat object, which fires OnEnable or OnDisable. SetMode has the same body.
    /// </summary>
    public void SetGameMode(EnPlayerMode enPlayerMode, bool isShow)
    {
        Hide();
        mMode = enPlayerMode;
        gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Overwrites the total instead of adding to it: after adds totalling 150, SetTurnChip(80)
    /// leaves 80. SetTurnAllChip has the same body.
    /// </summary>
    public void SetTurnChip(long chips)
    {
        UnityEngine.Debug.LogError("SetTurnChip：" + chips);
        mTurnAllChip = chips;
    }

    /// <summary>
    /// Activates the sit-down root and leaves the button enabled in both branches; only the child
    /// named jiantou depends on the account's coins. RefreshSitdownButton has the same body.
    /// </summary>
    public void ShowSitdownButton()
    {
        if (mSitdownRootObj != null)
        {
            mSitdownRootObj.gameObject.SetActive(true);
            // The threshold is twice UIGame4Root's minimum and the test is strict. With a minimum
            // of 100 the threshold is 200, so 150 coins hides jiantou and 200 coins shows it.
            if (LoginManager.GetInstance().GetAccountBaseInfo().coin < (UIGame4Root.GetInstance().GetMinCoin() * 2))
            {
                mSitdownButton.enabled = true;
                // Transform.Find with a plain name searches only direct children, so jiantou has
                // to sit directly under the sit-down root.
                mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(false);
            }
            else
            {
                mSitdownButton.enabled = true;
                mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Turns the active view's light on or off; SetLight has the same body.
    /// </summary>
    public void ShowLight(bool isOn)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowLight(isOn);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowLight(isOn);
            }
        }
    }

    /// <summary>
    /// Forwards the elapsed time together with the current playing flag, so SetIdentity or
    /// SetPlayingState should run first for the view to get the current value. RefreshTime has the
    /// same body.
    /// </summary>
    public void ShowTimeEx(long passTime)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowTimeEx(passTime, mIsPlaying);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowTimeEx(passTime, mIsPlaying);
            }
        }
    }
    /// <summary>
    /// 邀请按钮
    /// </summary>
    private void OnInviteClick()
    {
        // Handler that OnEnable attaches to the invite button and OnDisable removes. OnInvite has
        // the same body.
        SoundManager.GetInstance().PlaySound(SoundManager.enSoundID.Button);
        UnityEngine.Debug.Log("邀请好友");
    }

    /// <summary>
    /// Returns the playing flag; GetIsPlaying has the same body.
    /// </summary>
    public bool GetPlayingState()
    {
        return mIsPlaying;
    }

    /// <summary>
    /// Grays the active view's playing display; SetPlayingGray has the same body.
    /// </summary>
    public void ShowPlayingGray()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowPlayingGray();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowPlayingGray();
            }
        }
    }

    /// <summary>
    /// Before hiding the view's clock, it settles the pushed chip with SetStartUpChipState. It does
    /// so only when the chip's local Y scale is exactly 1; any other value, such as 0.5, skips that
    /// step. StopClock has the same body.
    /// </summary>
    public void HideClock()
    {
        if (mPlayerStartUpChip.transform.localScale.y == 1)
        {
            mPlayerStartUpChip.SetStartUpChipState();
        }
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HideClock();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HideClock();
            }
        }
    }

    /// <summary>
    /// Returns true whenever the watch and game view references differ, including when only one of
    /// them is null. It returns false when both hold the same object or both are null. IsAI has the
    /// same body and is the one the log checks call.
    /// </summary>
    public bool IsRobot()
    {
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// True only when this seat's own GameObject is active and the playing flag is set. activeSelf
    /// ignores whether a parent is inactive. IsFirstShow has the same body.
    /// </summary>
    public bool GetIsFirstShow()
    {
        bool bValue = false;
        if (gameObject.activeSelf && mIsPlaying)
        {
            bValue = true;
        }
        return bValue;
    }

    /// <summary>
    /// Plays the card-shoot animation on the active view, which must be assigned because it is
    /// called without a null check. The log fires when IsAI() is false, the opposite test from
    /// ShowGameResult, and does not block the animation. SetShootMyCard has the same body.
    /// </summary>
    public void ShowShootMyCard(int[] cards, bool acceptSwitch = false, float scaleTime = 0f)
    {
        if (!IsAI())
        {
            UnityEngine.Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
        }
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.ShowShootCardAnimation(cards, acceptSwitch, scaleTime);
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.ShowShootCardAnimation(cards, acceptSwitch, scaleTime);
        }
    }

    /// <summary>
    /// Forwards the scale time to the active view's switch-look animation; that view must be
    /// assigned. ShowSwitchLookCard has the same body.
    /// </summary>
    public void ShowShootSwitchLookCard(float scaleTime = 0f)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.ShowSwitchLookCard(scaleTime);
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.ShowSwitchLookCard(scaleTime);
        }
    }

    /// <summary>
    /// Adds the same two button listeners that OnEnable adds; UnRegisterEvent and OnDisable remove
    /// them.
    /// </summary>
    private void RegisterEvent()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.AddListener(OnInviteClick);
        }
        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.AddListener(OnSitDownClick);
        }
    }

    /// <summary>
    /// Shows the pushed-chip display on the active view; ShowChip has the same body.
    /// </summary>
    public void ShowStartUpChip()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowStartUpChip(true);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowStartUpChip(true);
            }
        }
    }

    /// <summary>
    /// Drops the references to both views, the three roots and the two buttons, so the null-checked
    /// forwarding calls afterwards do nothing. mTalk and mPlayerStartUpChip are kept. OnDestroy has
    /// the same body.
    /// </summary>
    private void ClearAll()
    {
        mUIGame4PlayerPokerGame = null;
        mUIGame4PlayerPokerWatch = null;
        mPokerRootObj = null;
        mInviteRootObj = null;
        mSitdownRootObj = null;
        mInviteButton = null;
        mSitdownButton = null;
    }

    /// <summary>
    /// Always switches to the game view and hides the watch view, whatever mMode holds. If
    /// memberInfo.bIsSet is true, the seat shows the poker root and the game view gets the member's
    /// cards. Otherwise the seat shows the invite control and the game view only refreshes its hand
    /// cards. The sit-down root is hidden in both cases. UpdateCards has the same body.
    /// </summary>
    public void RefreshCards(hisMemberInfo memberInfo, bool bMainPlayer)
    {
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.gameObject.SetActive(true);
        }
        if (memberInfo.bIsSet)
        {
            if (mPokerRootObj != null)
                mPokerRootObj.gameObject.SetActive(true);

            if (mInviteRootObj != null)
                mInviteRootObj.gameObject.SetActive(false);

            if (mSitdownRootObj != null)
                mSitdownRootObj.gameObject.SetActive(false);

            mUIGame4PlayerPokerGame.RefreshCards(memberInfo, bMainPlayer);
        }
        else
        {
            if (mPokerRootObj != null)
                mPokerRootObj.gameObject.SetActive(false);
            if (mInviteRootObj != null)
                mInviteRootObj.gameObject.SetActive(true);

            if (mSitdownRootObj != null)
                mSitdownRootObj.gameObject.SetActive(false);

            mUIGame4PlayerPokerGame.RefreshHandCards();
        }
    }

    /// <summary>
    /// Stores the raw bet-state integer that GetBetState and GetBetType return; UpdateBetState has
    /// the same body.
    /// </summary>
    public void SetBetState(int betState)
    {
        mBetState = betState;
    }

    /// <summary>
    /// Returns the active view's send-card animation, or null when the mode matches neither value
    /// or that view is null. GetSendCardAnimation has the same body.
    /// </summary>
    public UIGame4SendCardAnimation GetUIGame4SendCardAnimation()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetUIGame4SendCardAnimation();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetUIGame4SendCardAnimation();
            }
        }
        return null;
    }

    /// <summary>
    /// Forwards id and index to the active view's ShowWinning; ShowBet has the same body.
    /// </summary>
    public void ShowWinning(int id, int index)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowWinning(id, index);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowWinning(id, index);
            }
        }
    }

    /// <summary>
    /// Unity calls this when the seat is deactivated, for example by SetMode(mode, false). Paired
    /// with OnEnable, it makes each activation add the listeners once and each deactivation remove
    /// them.
    /// </summary>
    private void OnDisable()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.RemoveListener(OnInviteClick);
        }
        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.RemoveListener(OnSitDownClick);
        }
    }

    /// <summary>
    /// Returns the active view's deal chip value, or 0 when no view matches. GetDealCardChip has
    /// the same body.
    /// </summary>
    public long GetDealCarGameChip()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetDealCarGameChip();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetDealCarGameChip();
            }
        }
        return 0;
    }

    /// <summary>
    /// Shows the gray logo on the active view; SetGrayLogo has the same body.
    /// </summary>
    public void ShowGrayLogo()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowGrayLogo();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowGrayLogo();
            }
        }
    }

    /// <summary>
    /// Forwards to the view's ShowGameResult with the same body as ShowGameResult. The
    /// parameterless ShowAICard overload does something different.
    /// </summary>
    public void ShowAICard(int[] aiBestCard, bool bMainPlayer)
    {
        if (IsAI())
        {
            UnityEngine.Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
        }
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowGameResult(aiBestCard, bMainPlayer);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowGameResult(aiBestCard, bMainPlayer);
            }
        }
    }

    /// <summary>
    /// Shows the sit-down control and sets the jiantou hint from the account's coins. The
    /// watch-mode empty-seat paths and the invite toggles call it. ShowSitdownButton has the same
    /// body.
    /// </summary>
    public void RefreshSitdownButton()
    {
        if (mSitdownRootObj != null)
        {
            mSitdownRootObj.gameObject.SetActive(true);
            if (LoginManager.GetInstance().GetAccountBaseInfo().coin < (UIGame4Root.GetInstance().GetMinCoin() * 2))
            {
                mSitdownButton.enabled = true;
                mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(false);
            }
            else
            {
                mSitdownButton.enabled = true;
                mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// With bIsShow true, it returns the tween from the active view so the caller can chain or wait
    /// on it, or null when no view matches. With false, it calls both views with false and a null
    /// target and always returns null, so callers must handle null. ShowAllCardStart has the same
    /// body.
    /// </summary>
    public Tween ShowShowAllCardStart(bool bIsShow, Transform target, bool isDealCard = false)
    {
        if (bIsShow)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.ShowShowAllCardStart(true, target, isDealCard);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.ShowShowAllCardStart(true, target, isDealCard);
                }
            }
        }
        else
        {
            // The hide path goes to both views, not only the active one, so neither is left
            // showing after a mode switch.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowShowAllCardStart(false, null, false);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowShowAllCardStart(false, null, false);
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the same playing flag as GetPlayingState.
    /// </summary>
    public bool GetIsPlaying()
    {
        return mIsPlaying;
    }

    /// <summary>
    /// Unity calls this when the seat is destroyed; it drops the same references as ClearAll.
    /// </summary>
    private void OnDestroy()
    {
        mUIGame4PlayerPokerGame = null;
        mUIGame4PlayerPokerWatch = null;
        mPokerRootObj = null;
        mInviteRootObj = null;
        mSitdownRootObj = null;
        mInviteButton = null;
        mSitdownButton = null;
    }

    /// <summary>
    /// Passes a pot comparison result to the active view; ShowPotCompare has the same body.
    /// </summary>
    public void ShowCompareCards(PotCmpRes cmpResult)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowCompareCards(cmpResult);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowCompareCards(cmpResult);
            }
        }
    }

    /// <summary>
    /// Fetches the send-card animation through the mode dispatch and triggers its AI card action;
    /// nothing happens when no animation comes back. ShowAiCardAction has the same body.
    /// </summary>
    public void ShowAICard()
    {
        UIGame4SendCardAnimation SendCards = GetUIGame4SendCardAnimation();
        if (SendCards != null)
        {
            SendCards.ShowAiCardAction();
        }
    }

    /// <summary>
    /// Runs Init on the pushed-chip component, which must be assigned because it is called without
    /// a null check. ShowDismiss has the same body.
    /// </summary>
    public void ResetStartUpChip()
    {
        mPlayerStartUpChip.Init();
    }

    /// <summary>
    /// Resets the display of both views whatever the mode; it does not change whether they are
    /// active. HidePokerView has the same body.
    /// </summary>
    public void ResetPokerView()
    {
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.ResetView();
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ResetView();
        }
    }

    /// <summary>
    /// Same body as RefreshMemberInfo.
    /// </summary>
    public void UpdateMemberInfo(long score, long changeScore, long sessionWinning)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.RefreshMemberInfo(score, changeScore, sessionWinning);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.RefreshMemberInfo(score, changeScore, sessionWinning);
            }
        }
    }

    /// <summary>
    /// Returns the active view's chip transform, or null when no view matches, so callers that
    /// animate chips toward it must handle null. GetPlayerChipTransform has the same body.
    /// </summary>
    public Transform GetChipTransform()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetChipTransform();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetChipTransform();
            }
        }
        return null;
    }

    /// <summary>
    /// Zeroes the bet total but leaves the bet state. ResetTurnChip has the same body.
    /// </summary>
    public void ClearTurnChip()
    {
        UnityEngine.Debug.LogError("clearTurnChip");
        mTurnAllChip = 0;
    }

    /// <summary>
    /// Returns the stored member name; GetPlayerName has the same body.
    /// </summary>
    public string GetName()
    {
        return mName;
    }

    /// <summary>
    /// 添加桌子筹码
    /// </summary>
    /// <param name="turnChip"></param>
    public void AddTurnChip(texaspb.BetState betstate, long turnChip)
    {
        // The local chip animation plays only when neither view is active, with a missing view
        // counted as inactive, and the amount is positive. When either view is active, only
        // ShowBetState below reports the bet.
        bool bshow = true;
        if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
        {
            bshow = false;
        }
        if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
        {
            bshow = false;
        }
        if (bshow && turnChip > 0)
        {
            mPlayerStartUpChip.ShowChipAnimation(EnChipState.FOLD, turnChip, false);
        }
        UnityEngine.Debug.LogError("AddTurnChip：" + turnChip);
        // The total accumulates, so the view gets the running sum and not the single bet: bets of
        // 50 then 100 hand ShowBetState a total of 150. Non-positive amounts skip the animation
        // but are still added.
        mTurnAllChip += turnChip;
        mBetState = (int)betstate;//防止来不及做betState判断，所以先做状态改变
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowBetState(betstate, mTurnAllChip);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowBetState(betstate, mTurnAllChip);
            }
        }
    }

    /// <summary>
    /// Same body as ShowShine.
    /// </summary>
    public void PlayShine()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowShine();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowShine();
            }
        }
    }

    /// <summary>
    /// Same body as GetChipTransform.
    /// </summary>
    public Transform GetPlayerChipTransform()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetChipTransform();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetChipTransform();
            }
        }
        return null;
    }

    /// <summary>
    /// Hands the chat text and sprites straight to mTalk, which must be assigned in the inspector.
    /// ShowTalk has the same body.
    /// </summary>
    public void RefreshTalkInfo(bool bLocal, string strInfo, Sprite[] spriteArrys)
    {
        mTalk.SetTalk(bLocal, strInfo, spriteArrys);
    }

    /// <summary>
    /// Same body as HideClock, including the scale check on the pushed chip.
    /// </summary>
    public void StopClock()
    {
        if (mPlayerStartUpChip.transform.localScale.y == 1)
        {
            mPlayerStartUpChip.SetStartUpChipState();
        }
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HideClock();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HideClock();
            }
        }
    }

    /// <summary>
    /// Plays the background only when the two views are distinct objects and the mode is game.
    /// Watch mode, or a single shared view, does nothing. ShowBG has the same body.
    /// </summary>
    public void SetBG(string strName, float fDelayTime)
    {
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == EnPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.PlayBG(strName, fDelayTime);
        }
    }

    /// <summary>
    /// Same body as SetBetState.
    /// </summary>
    public void UpdateBetState(int betState)
    {
        mBetState = betState;
    }

    /// <summary>
    /// Unity calls this on every activation, including the first, so both button handlers are
    /// attached whenever the seat is active.
    /// </summary>
    private void OnEnable()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.AddListener(OnInviteClick);
        }
        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.AddListener(OnSitDownClick);
        }
    }

    /// <summary>
    /// Same body as SetGameMode; it must run before the seat is filled.
    /// </summary>
    public void SetMode(EnPlayerMode enPlayerMode, bool isShow)
    {
        Hide();
        mMode = enPlayerMode;
        gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Swaps between the invite and sit-down controls, but only starting from the one that is
    /// showing. With true, an active invite root is hidden and sit-down is shown through
    /// RefreshSitdownButton; if invite is already hidden nothing changes. With false, an active
    /// sit-down root is hidden and invite is shown. SetInviteState has the same body.
    /// </summary>
    public void ShowInvite(bool isShow)
    {
        if (isShow)
        {
            if (mInviteRootObj != null)
            {
                if (mInviteRootObj.gameObject.activeSelf)
                {
                    mInviteRootObj.gameObject.SetActive(false);

                    if (mSitdownRootObj != null)
                    {
                        RefreshSitdownButton();
                    }
                }
            }
        }
        else
        {
            if (mSitdownRootObj != null)
            {
                if (mSitdownRootObj.gameObject.activeSelf)
                {
                    mSitdownRootObj.gameObject.SetActive(false);

                    if (mInviteRootObj != null)
                        mInviteRootObj.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Same body as GetIsFirstShow.
    /// </summary>
    public bool IsFirstShow()
    {
        bool bValue = false;
        if (gameObject.activeSelf && mIsPlaying)
        {
            bValue = true;
        }
        return bValue;
    }

    /// <summary>
    /// Same body as GetDealCarGameChip; it returns 0 when no view matches.
    /// </summary>
    public long GetDealCardChip()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetDealCarGameChip();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetDealCarGameChip();
            }
        }
        return 0;
    }

    /// <summary>
    /// Same body as ShowLight.
    /// </summary>
    public void SetLight(bool isOn)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowLight(isOn);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowLight(isOn);
            }
        }
    }

    /// <summary>
    /// Same body as OnSitDownClick, which is the handler the listener code attaches to the sit-down
    /// button.
    /// </summary>
    private void OnSitDown()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body coinRoomEnter = LobbyManager.GetInstance().GetSelectGame();
        ClientProto.FixRoomTexasInfo fixRoomInfo = UnityEngine.JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(coinRoomEnter.roomInfo.fixRoomPrivate);
        if (LoginManager.GetInstance().GetAccountBaseInfo().coin < fixRoomInfo.minGold)
        {
            UIGame4Root.GetInstance().ShowToast(LocManager.GetInstance().GetString(LocManager.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }
        UnityEngine.Debug.Log("坐下:" + mChairID);
        SoundManager.GetInstance().PlaySound(SoundManager.enSoundID.Button);
        long coin = LoginManager.GetInstance().GetAccountBaseInfo().coin;
        GameObject go = UIManager.Show(UIManager.GetTakeCoinPanelName(), false);
        if (go != null)
        {
            UITakeCoinPage takecoin = go.GetComponent<UITakeCoinPage>();
            if (takecoin != null)
            {
                takecoin.InitTakeCoinInfo(coin, fixRoomInfo.minGold, fixRoomInfo.maxGold, coinRoomEnter.gameid, mRoomID, 1, mChairID, true, 0);
            }
        }
    }

    /// <summary>
    /// Same body as Clear. SetPlayer and SetPlayerState call it before filling the seat, so the
    /// previous occupant's visuals are reset either way.
    /// </summary>
    public void Init()
    {
        ResetStartUpChip();
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.Init();
        }
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.Init();
        }
        ResetPokerView();
    }

    /// <summary>
    /// Same body as GetTurnChip.
    /// </summary>
    public long GetTurnAllChip()
    {
        return mTurnAllChip;
    }

    /// <summary>
    /// Returns the last bet state stored by AddTurnChip, AddBetChip, SetBetState or UpdateBetState,
    /// or 0 after a reset.
    /// </summary>
    public int GetBetState()
    {
        return mBetState;
    }

    /// <summary>
    /// Same body as ClearTurnChip.
    /// </summary>
    public void ResetTurnChip()
    {
        UnityEngine.Debug.LogError("clearTurnChip");
        mTurnAllChip = 0;
    }

    /// <summary>
    /// Same body as ShowPlayerHide: it switches the roots by mode, clears the seat data, plays the
    /// chip animation for a positive impotChip, resets both views and hides the watch view.
    /// </summary>
    public void ShowEmptySeat(long impotChip)
    {
        mIsPlaying = false;
        if (mPokerRootObj != null)
            mPokerRootObj.gameObject.SetActive(false);

        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mInviteRootObj != null)
                mInviteRootObj.gameObject.SetActive(true);
            if (mSitdownRootObj != null)
                mSitdownRootObj.gameObject.SetActive(false);
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mInviteRootObj != null)
                mInviteRootObj.gameObject.SetActive(false);
            if (mSitdownRootObj != null)
            {
                RefreshSitdownButton();
            }
        }
        ResetPokerView();
        // Hide runs after the roots are switched and zeroes the stored total, so the animation
        // below takes its amount from impotChip.
        Hide();
        UnityEngine.Debug.LogError("iTurnJetton:" + impotChip);
        if (impotChip > 0)
        {
            mPlayerStartUpChip.ShowChipAnimation(EnChipState.FOLD, impotChip, true);
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.Init();
        }
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
        {
            mUIGame4PlayerPokerGame.Init();
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Same body as ShowPlayingGray.
    /// </summary>
    public void SetPlayingGray()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowPlayingGray();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowPlayingGray();
            }
        }
    }

    /// <summary>
    /// Same body as ShowShootSwitchLookCard; the view for the current mode must be assigned.
    /// </summary>
    public void ShowSwitchLookCard(float scaleTime = 0f)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.ShowSwitchLookCard(scaleTime);
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.ShowSwitchLookCard(scaleTime);
        }
    }

    /// <summary>
    /// Same body as ShowStartUpChip.
    /// </summary>
    public void ShowChip()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowStartUpChip(true);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowStartUpChip(true);
            }
        }
    }

    /// <summary>
    /// Overwrites the bet total; same body as SetTurnChip.
    /// </summary>
    public void SetTurnAllChip(long iChip)
    {
        UnityEngine.Debug.LogError("SetTurnChip：" + iChip);
        mTurnAllChip = iChip;
    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    public bool IsSimulate()
    {
        return false;
    }

    /// <summary>
    /// Same body as ShowShootMyCard; it logs when IsAI() is false and does not null-check the view.
    /// </summary>
    public void SetShootMyCard(int[] cards, bool acceptSwitch = false, float scaleTime = 0f)
    {
        if (!IsAI())
        {
            UnityEngine.Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
        }
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.ShowShootCardAnimation(cards, acceptSwitch, scaleTime);
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.ShowShootCardAnimation(cards, acceptSwitch, scaleTime);
        }
    }

    /// <summary>
    /// 设置玩家状态
    /// </summary>
    public void SetIdentity(bool isPlay)
    {
        // ShowTimeEx, RefreshTime and the first-show checks read this flag; SetPlayingState has
        // the same body.
        mIsPlaying = isPlay;
    }

    /// <summary>
    /// Same body as SetResultState.
    /// </summary>
    public void ResetBetState()
    {
        mBetState = 0;
    }

    /// <summary>
    /// Same body as ShowTimeEx; it passes the current playing flag to the view.
    /// </summary>
    public void RefreshTime(long passTime)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowTimeEx(passTime, mIsPlaying);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowTimeEx(passTime, mIsPlaying);
            }
        }
    }

    /// <summary>
    /// Same body as ResetPokerView; it resets both views' display without deactivating them.
    /// </summary>
    public void HidePokerView()
    {
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.ResetView();
        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ResetView();
        }
    }

    /// <summary>
    /// Only resets the pushed-chip component; the views and seat data stay as they are.
    /// </summary>
    public void ShowDismiss()
    {
        mPlayerStartUpChip.Init();
    }

    /// <summary>
    /// Same body as ShowShowAllCardStart; it returns null on the hide path.
    /// </summary>
    public Tween ShowAllCardStart(bool bIsShow, Transform target, bool isDealCard = false)
    {
        if (bIsShow)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.ShowShowAllCardStart(true, target, isDealCard);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.ShowShowAllCardStart(true, target, isDealCard);
                }
            }
        }
        else
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowShowAllCardStart(false, null, false);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowShowAllCardStart(false, null, false);
            }
        }
        return null;
    }

    /// <summary>
    /// Handler for the sit-down button. It reads the selected game from LobbyManager, checks the
    /// account's coins against the room's minimum, and then opens the take-coin panel set up for
    /// this room and chair.
    /// </summary>
    private void OnSitDownClick()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body coinRoomEnter = LobbyManager.GetInstance().GetSelectGame();
        // fixRoomPrivate holds the room's fixed settings as JSON; JsonUtility maps matching fields
        // onto FixRoomTexasInfo, and fields absent from the text keep their default values.
        ClientProto.FixRoomTexasInfo fixRoomInfo = UnityEngine.JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(coinRoomEnter.roomInfo.fixRoomPrivate);
        // The test is strict: with minGold 1000, an account with 800 coins gets the not-enough
        // toast and the method stops, while 1000 coins passes. This uses the room's minGold, while
        // the jiantou hint uses twice UIGame4Root's minimum.
        if (LoginManager.GetInstance().GetAccountBaseInfo().coin < fixRoomInfo.minGold)
        {
            UIGame4Root.GetInstance().ShowToast(LocManager.GetInstance().GetString(LocManager.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }
        UnityEngine.Debug.Log("坐下:" + mChairID);
        SoundManager.GetInstance().PlaySound(SoundManager.enSoundID.Button);
        long coin = LoginManager.GetInstance().GetAccountBaseInfo().coin;
        // If UIManager returns no object, or the object has no UITakeCoinPage, the click ends
        // after the sound and no panel is set up.
        GameObject go = UIManager.Show(UIManager.GetTakeCoinPanelName(), false);
        if (go != null)
        {
            UITakeCoinPage takecoin = go.GetComponent<UITakeCoinPage>();
            if (takecoin != null)
            {
                // mRoomID and mChairID come from SetPlayer or SetPlayerState, so a seat clicked
                // before either ran sends a null room and chair -1.
                takecoin.InitTakeCoinInfo(coin, fixRoomInfo.minGold, fixRoomInfo.maxGold, coinRoomEnter.gameid, mRoomID, 1, mChairID, true, 0);
            }
        }
    }

    /// <summary>
    /// Fills the seat for a chair and room. It resets the visuals through Init, then shows the
    /// member on the view chosen by mode, or, for a null member, shows the empty-seat controls.
    /// SetPlayer has the same body.
    /// </summary>
    public void SetPlayerState(ClientProto.RoomMember member, int chairID, string roomID)
    {
        mChairID = chairID;
        mRoomID = roomID;
        Init();
        // A null member leaves mID and mName as they were; only Hide, reached through SetMode,
        // SetGameMode, ShowEmptySeat or ShowPlayerHide, or ResetData clears them.
        if (member != null)
        {
            mID = member.id;
            mName = member.name;
            if (mPokerRootObj != null)
                mPokerRootObj.gameObject.SetActive(true);

            if (mInviteRootObj != null)
                mInviteRootObj.gameObject.SetActive(false);

            if (mSitdownRootObj != null)
                mSitdownRootObj.gameObject.SetActive(false);
            // The view matching the mode is activated and given the member's info, and the other
            // view is deactivated. Any other mode value leaves both views' active state unchanged.
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                    mUIGame4PlayerPokerGame.ShowPlayerInfo(member);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                    mUIGame4PlayerPokerWatch.ShowPlayerInfo(member);
                }
            }
        }
        else
        {
            if (mPokerRootObj != null)
                mPokerRootObj.gameObject.SetActive(false);

            // For an empty seat the game view is activated and the watch view hidden whatever the
            // mode; only the invite or sit-down choice below depends on the mode.
            if (mUIGame4PlayerPokerGame != null)
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);

            if (mUIGame4PlayerPokerWatch != null)
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);

            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                    mInviteRootObj.gameObject.SetActive(true);

                if (mSitdownRootObj != null)
                    mSitdownRootObj.gameObject.SetActive(false);

            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                    mInviteRootObj.gameObject.SetActive(false);

                if (mSitdownRootObj != null)
                {
                    RefreshSitdownButton();
                }
            }
        }
    }

    /// <summary>
    /// Same body as SetPlayerState.
    /// </summary>
    public void SetPlayer(ClientProto.RoomMember member, int chairID, string roomID)
    {
        mChairID = chairID;
        mRoomID = roomID;
        Init();
        if (member != null)
        {
            mID = member.id;
            mName = member.name;
            if (mPokerRootObj != null)
                mPokerRootObj.gameObject.SetActive(true);

            if (mInviteRootObj != null)
                mInviteRootObj.gameObject.SetActive(false);

            if (mSitdownRootObj != null)
                mSitdownRootObj.gameObject.SetActive(false);
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                    mUIGame4PlayerPokerGame.ShowPlayerInfo(member);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                    mUIGame4PlayerPokerWatch.ShowPlayerInfo(member);
                }
            }
        }
        else
        {
            if (mPokerRootObj != null)
                mPokerRootObj.gameObject.SetActive(false);

            if (mUIGame4PlayerPokerGame != null)
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);

            if (mUIGame4PlayerPokerWatch != null)
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);

            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                    mInviteRootObj.gameObject.SetActive(true);

                if (mSitdownRootObj != null)
                    mSitdownRootObj.gameObject.SetActive(false);

            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                    mInviteRootObj.gameObject.SetActive(false);

                if (mSitdownRootObj != null)
                {
                    RefreshSitdownButton();
                }
            }
        }
    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    public bool IsFirstState()
    {
        return false;
    }

    /// <summary>
    /// Returns true when the two view references differ. It drives the log checks in
    /// ShowGameResult, ShowAICard, ShowShootMyCard and SetShootMyCard. IsRobot has the same body.
    /// </summary>
    public bool IsAI()
    {
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards to the view's ShowWinning, with the same body as ShowWinning.
    /// </summary>
    public void ShowBet(int id, int index)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowWinning(id, index);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowWinning(id, index);
            }
        }
    }

    /// <summary>
    /// Passes a compared player and their best cards to the active view; ShowShowDown has the same
    /// body.
    /// </summary>
    public void ShowCompareCards(CmpPlayer iCmpPlayer, int[] aiBestCard)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowCompareCards(iCmpPlayer, aiBestCard);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowCompareCards(iCmpPlayer, aiBestCard);
            }
        }
    }

    /// <summary>
    /// Empty Unity callback; listener setup happens in OnEnable.
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// Same body as ShowTime.
    /// </summary>
    public void ShowClock()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowTime();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowTime();
            }
        }
    }

    /// <summary>
    /// Same body as SetBG: it plays only in game mode with two distinct views.
    /// </summary>
    public void ShowBG(string strName, float fDelayTime)
    {
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == EnPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.PlayBG(strName, fDelayTime);
        }
    }

    /// <summary>
    /// Same body as SetChips.
    /// </summary>
    public void SetAllChips(long chip)
    {
        UnityEngine.Debug.LogError("SetChips:" + GetChairID() + ":" + chip);
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetAllChips(chip);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetAllChips(chip);
            }
        }
    }

    private void InitEx()
    {

    }

    /// <summary>
    /// Same body as GetBetState.
    /// </summary>
    public int GetBetType()
    {
        return mBetState;
    }

    /// <summary>
    /// Same body as SetIdentity.
    /// </summary>
    public void SetPlayingState(bool isPlaying)
    {
        mIsPlaying = isPlaying;
    }

    /// <summary>
    /// Same body as ShowCompareCards(PotCmpRes).
    /// </summary>
    public void ShowPotCompare(PotCmpRes potCmpRes)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowCompareCards(potCmpRes);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowCompareCards(potCmpRes);
            }
        }
    }

    /// <summary>
    /// Same body as GetName.
    /// </summary>
    public string GetPlayerName()
    {
        return mName;
    }

    /// <summary>
    /// Same body as AddTurnChip. It animates only when both views are inactive and the amount is
    /// positive, adds to the total, and stores the bet state before the view call.
    /// </summary>
    public void AddBetChip(texaspb.BetState betstate, long turnChip)
    {
        bool bshow = true;
        if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
        {
            bshow = false;
        }
        if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
        {
            bshow = false;
        }
        if (bshow && turnChip > 0)
        {
            mPlayerStartUpChip.ShowChipAnimation(EnChipState.FOLD, turnChip, false);
        }
        UnityEngine.Debug.LogError("AddTurnChip：" + turnChip);
        mTurnAllChip += turnChip;
        mBetState = (int)betstate;
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowBetState(betstate, mTurnAllChip);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowBetState(betstate, mTurnAllChip);
            }
        }
    }

    /// <summary>
    /// Same body as ShowInvite; it changes nothing unless the control being swapped away is active.
    /// </summary>
    public void SetInviteState(bool isShow)
    {
        if (isShow)
        {
            if (mInviteRootObj != null)
            {
                if (mInviteRootObj.gameObject.activeSelf)
                {
                    mInviteRootObj.gameObject.SetActive(false);

                    if (mSitdownRootObj != null)
                    {
                        RefreshSitdownButton();
                    }
                }
            }
        }
        else
        {
            if (mSitdownRootObj != null)
            {
                if (mSitdownRootObj.gameObject.activeSelf)
                {
                    mSitdownRootObj.gameObject.SetActive(false);

                    if (mInviteRootObj != null)
                        mInviteRootObj.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Same body as Hide; it clears id, name, bet total and the playing flag.
    /// </summary>
    private void ResetData()
    {
        mID = string.Empty;
        mName = string.Empty;
        mTurnAllChip = 0;
        mIsPlaying = false;
    }

    /// <summary>
    /// Same body as RefreshTalkInfo.
    /// </summary>
    public void ShowTalk(bool bLocal, string strInfo, Sprite[] spriteArrys)
    {
        mTalk.SetTalk(bLocal, strInfo, spriteArrys);
    }

    /// <summary>
    /// Same body as the parameterless ShowAICard.
    /// </summary>
    public void ShowAiCardAction()
    {
        UIGame4SendCardAnimation SendCards = GetUIGame4SendCardAnimation();
        if (SendCards != null)
        {
            SendCards.ShowAiCardAction();
        }
    }

    /// <summary>
    /// Same body as RefreshCards: it always shows the game view and branches on memberInfo.bIsSet.
    /// </summary>
    public void UpdateCards(hisMemberInfo memberInfo, bool bMainPlayer)
    {
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.gameObject.SetActive(true);
        }
        if (memberInfo.bIsSet)
        {
            if (mPokerRootObj != null)
                mPokerRootObj.gameObject.SetActive(true);

            if (mInviteRootObj != null)
                mInviteRootObj.gameObject.SetActive(false);

            if (mSitdownRootObj != null)
                mSitdownRootObj.gameObject.SetActive(false);

            mUIGame4PlayerPokerGame.RefreshCards(memberInfo, bMainPlayer);
        }
        else
        {
            if (mPokerRootObj != null)
                mPokerRootObj.gameObject.SetActive(false);
            if (mInviteRootObj != null)
                mInviteRootObj.gameObject.SetActive(true);

            if (mSitdownRootObj != null)
                mSitdownRootObj.gameObject.SetActive(false);

            mUIGame4PlayerPokerGame.RefreshHandCards();
        }
    }

    /// <summary>
    /// Same body as ShowGrayLogo.
    /// </summary>
    public void SetGrayLogo()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowGrayLogo();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowGrayLogo();
            }
        }
    }

    /// <summary>
    /// Removes the listeners that RegisterEvent or OnEnable added, as OnDisable does.
    /// </summary>
    private void UnRegisterEvent()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.RemoveListener(OnInviteClick);
        }
        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.RemoveListener(OnSitDownClick);
        }
    }

    /// <summary>
    /// Same body as GetUIGame4SendCardAnimation.
    /// </summary>
    public UIGame4SendCardAnimation GetSendCardAnimation()
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetUIGame4SendCardAnimation();
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetUIGame4SendCardAnimation();
            }
        }
        return null;
    }

    /// <summary>
    /// Same body as ShowCompareCards(CmpPlayer, int[]).
    /// </summary>
    public void ShowShowDown(CmpPlayer iCmpPlayer, int[] aiBestCard)
    {
        if (mMode == EnPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ShowCompareCards(iCmpPlayer, aiBestCard);
            }
        }
        else if (mMode == EnPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ShowCompareCards(iCmpPlayer, aiBestCard);
            }
        }
    }

    /// <summary>
    /// Same body as OnInviteClick, which is the handler the listener code attaches.
    /// </summary>
    private void OnInvite()
    {
        SoundManager.GetInstance().PlaySound(SoundManager.enSoundID.Button);
        UnityEngine.Debug.Log("邀请好友");
    }

    /// <summary>
    /// Same body as GetChairID; it returns -1 before the seat is set.
    /// </summary>
    public int GetSeatID()
    {
        return mChairID;
    }
}
