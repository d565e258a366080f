/*
 * Runs one table of a symbol-dropping slot screen: it turns server replies into board, layer and
 * counter updates, and it sends spin, free-spin and bet requests. Server messages arrive at
 * OnCommonMessage, pass the sequence check in CheckReplySeq and NeedRevertGame, and are dispatched
 * by ProcessReply to handlers that store the server's target ("will") level and symbol progress
 * and then start the board's drop animation. When the board raises OnDropOver, the code picks one
 * next step: enter or leave the free game, run the level-change coroutine, or apply the target
 * state and schedule the next spin, which Update sends once _fAutoNextTime has passed. MyStart
 * must run first, because it wires the child scripts' events and rebuilds state from the
 * room-enter data. OnDestroy removes the same handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System;
using BirdsPartyProto;

namespace Game21
{
    internal class UIGame21Root : MonoBehaviour
    {
        #region WhirlPanel
        /// <summary>
        /// Optional reference: MyStart and OnDestroy test it for null before adding or removing the
        /// OnWhirl handler.
        /// </summary>
        [SerializeField]
        private UIWhirlScp m_WhrilScp;
        #endregion

        #region Scp
        /// <summary>
        /// The other child scripts are assigned in the Inspector and are used directly, without
        /// null checks, so each must be set before MyStart runs.
        /// </summary>
        [Header("Scripts")]
        /// <summary>
        /// UI上的操作脚本
        /// </summary>
        [SerializeField]
        private UIGame21ForUI m_UIScp;

        /// <summary>
        /// 玩家信息脚本
        /// </summary>
        [SerializeField]
        private UIGame21PlayerInfo m_PlayerInfoScp;

        /// <summary>
        /// 中间图脚本
        /// </summary>
        [SerializeField]
        private UIGame21MidSprite m_MidSpriteScp;

        /// <summary>
        /// 旋转按钮脚本Horizontal
        /// </summary>
        [SerializeField]
        private UIGame21SpinButton m_SpinButtonScp;

        /// <summary>
        /// 旋转按钮脚本Vertical
        /// </summary>
        [SerializeField]
        private UIGame21SpinButton m_SpinButtonScpV;
        #endregion

        #region Globale
        /// <summary>
        /// 本身
        /// </summary>
        internal static UIGame21Root Instance { get; private set; }
        /// <summary>
        /// logicSeq
        /// </summary>
        internal int LogicSeq { get; private set; }
        /// <summary>
        /// 游戏ID
        /// </summary>
        internal string GameId { get; private set; }
        /// <summary>
        /// 获取Bet值
        /// </summary>
        internal long BaseBet { get; private set; }
        #endregion

        #region GameData
        /// <summary>
        /// 切层协程
        /// </summary>
        private Coroutine _levelChangeCor;
        /// <summary>
        /// The "cur" fields describe what the board shows now, and the "will" fields hold the
        /// server's target after the current drop; ApplyWillState copies will into cur once the
        /// animations no longer need the old values.
        /// </summary>
        private int _curGameSymbol = -1;//当前图的类型
        private int _willGameSymbol = -1;//目标图的类型
        private int _curGameSymbolCount = 0;//当前切的次数
        private int _curGameSymbolTotal = 0;//一层总共的次数
        /// <summary>
        /// ClampLevel keeps this between 1 and Game21Defines.LEVEL_COUNT; the free game is drawn on
        /// layer LEVEL_COUNT + 1 by passing that layer to the views, not by storing it here.
        /// </summary>
        private int _curGameLevel;//当前的层数
        private int _willGameSymbolCount = 0;//目标次数
        private int _willGameSymbolTotal = 0;//总共的次数
        private int _willGameLevel = 0;//目标层数
        /// <summary>
        /// Set in OnSmallGameStart as total minus used free spins; OnDropOver leaves the free game
        /// when this is 0 and no further free game was awarded.
        /// </summary>
        private int _freeGameTimes = 0;//当前免费切的次数：小游戏的时候使用
        private Coroutine _freeGameCor;//免费游戏协程
        /// <summary>
        /// Copied from each start reply and passed to SetFreeGameMode and to PlayWing.
        /// </summary>
        private int _freeGameOverride = 0;//0：常规模式1spin ：1freespin
        private int[] _curShowData = null;//当前显示的图标
        /// <summary>
        /// Null until InitFromRoomInfo fills it; CanChangeBet refuses any bet change while it is
        /// null, and bet indexes from both bet handlers index into it.
        /// </summary>
        private int[] _iBetArray = null;//押注数组
        private Game21GameState _curGameStatus = Game21GameState.enGameState_Init;//当前游戏状态
        private Game21PlayerState _curPlayerStatus;//当前玩家状态
        private bool _bIsPlayByMyself = true;//是否当前玩家操作的游戏
        private bool _bHaveSmallGame = false;//是否还会有免费游戏
        /// <summary>
        /// Set by OnLeave when a server kick arrives while a drop is running; OnDropOver checks it
        /// in the common-game states and returns home from there.
        /// </summary>
        private bool _bKnickFromServerForGetoutAfterScroll = false;//收到退出消息 需要等滚动结束后才能退出
        /// <summary>
        /// In the free game each reply's total replaces this only after StartDrop has been given
        /// the old value, so the displayed win climbs from the previous total.
        /// </summary>
        private long _curTotalWin = 0L;//当前切到一半的Win  用于回退游戏
        private int _curBetCount;//当前押注
        /// <summary>
        /// -1 means no spin is scheduled; Update compares any other value with Time.time every
        /// frame.
        /// </summary>
        private float _fAutoNextTime;//自动开始时间
        private string _sKnickReason = string.Empty; //退出原因
        /// <summary>
        /// Non-null while the leave confirmation box is open; TryLeaveGame uses it to toggle the
        /// box, and OnLeave and OnLeaveConfirm clear it when the box closes.
        /// </summary>
        private GameObject _gTuichuBox;//退出提示框
        #endregion

        /// <summary>
        /// SimpleTipPopUp
        /// </summary>
        /// <param name="tips">字符串</param>
        internal void ShowTips(string tips)
        {
            // Shows the shared tips panel for 1 second, and does nothing when the panel or its
            // UITipsPage component cannot be found.
            var tipsObject = UIManager.Show(UIManager.GetTipsPanelName(), false);
            if (tipsObject != null)
            {
                var tipsPage = tipsObject.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    tipsPage.ShowTips(tips, 1);
                }
            }
        }
        /// <summary>
        /// 限制层数大小
        /// </summary>
        /// <param name="level">层数对象</param>
        /// <param name="symbolCount">次数对象</param>
        /// <param name="symbolTotal">次数</param>
        void ClampLevel(ref int level, ref int symbolCount, int symbolTotal)
        {
            // The level is clamped first; then, outside the free game and only when the count is
            // strictly above the total, each whole total of symbols is turned into one more level.
            // Example with LEVEL_COUNT 4, level 3, count 25 and total 10: level becomes 3+2 = 5,
            // wraps to 5%4+1 = 2, and count becomes 5. A count equal to the total is left as is.
            // Because symbolTotal is the divisor in that branch, it must be nonzero whenever the
            // branch runs.
            level = Mathf.Clamp(level, 1, Game21Defines.LEVEL_COUNT);
            if (_curGameStatus != Game21GameState.enGameState_In_SmallGame && symbolCount > symbolTotal)
            {
                level = level + symbolCount / symbolTotal;
                // A level past LEVEL_COUNT wraps to (level % LEVEL_COUNT) + 1 rather than being clamped.
                level = level > Game21Defines.LEVEL_COUNT ? ((level % Game21Defines.LEVEL_COUNT) + 1) : level;
                symbolCount = symbolCount % symbolTotal;
            }
        }
        private void ProcessReply(Game21Message reply)
        {
            // Called from OnCommonMessage after the sequence check, and from ReplayLastMessage
            // without it; SUBS_STOP_SHOWRESULT and any subcommand not listed are ignored.
            switch ((Game21SubCmd)reply.subCmd)
            {
                case Game21SubCmd.SUBS_GAME_START:
                    OnGameStart(reply.gameStart);
                    break;
                case Game21SubCmd.SUBS_GAME_SMALLGAME_START:
                    OnSmallGameStart(reply.smallGameStart);
                    break;
                case Game21SubCmd.SUBS_LEAVE:
                    OnLeave(reply.leave);
                    break;
                case Game21SubCmd.SUBS_BROAD_CHANGE_BET:
                    OnChangeBet(reply.changeBet);
                    break;
                case Game21SubCmd.SUBS_REFRESH_BALANCE:
                    OnRefreshBalance(reply.refreshBalance);
                    break;
                case Game21SubCmd.SUBS_STOP_SHOWRESULT:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 是否可以修改押注
        /// </summary>
        /// <returns></returns>
        bool CanChangeBet()
        {
            // A bet change is allowed only when the board is idle (Default drop status), no free
            // game is pending, this client is the playing member and the bet list has arrived;
            // both bet handlers call this first, so they can index _iBetArray afterwards.
            if (m_MidSpriteScp.GetDropStatus() != UIGame21MidSprite.DropStatus.Default)
            {
                return false;
            }
            if (_bHaveSmallGame)
            {
                return false;
            }
            if (!_bIsPlayByMyself)
            {
                return false;
            }
            if (_iBetArray == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 处理断线重连的相关事宜
        /// </summary>
        private void InitFromRoomInfo()
        {
            // Rebuilds the whole table from the room-enter data and is called by MyStart and
            // OnEnterGame; it returns without changes when no enter body is selected.
            ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetSelectGame();
            if (enterBody == null)
            {
                return;
            }
            // Running drops and coroutines are stopped first, so none of them writes over the
            // values restored below.
            StopAllAnimations();
            ClientProto.FixRoomInfo roomInfo = enterBody.roomInfo;
            if (roomInfo == null)
            {
                UnityEngine.Debug.LogError("RoomInfo is null !!");
            }
            string fixRoomPrivate = roomInfo.fixRoomPrivate;
            if (fixRoomPrivate == null)
            {
                UnityEngine.Debug.LogError("fixRoomPrivate is null!!");
            }
            // The table state arrives as a JSON string inside the room info and is parsed with
            // JsonUtility into TableInfo.
            BirdsPartyProto.TableInfo tableInfo = UnityEngine.JsonUtility.FromJson<BirdsPartyProto.TableInfo>(fixRoomPrivate);
            _bIsPlayByMyself = true;
            LogicSeq = tableInfo.logicSeq;
            // A roomType of 0 gives a base bet of 1, and any other value is used as the base bet
            // itself; it multiplies the bet and win shown in the player panel.
            BaseBet = tableInfo.roomType == 0 ? 1 : tableInfo.roomType;
            _curBetCount = tableInfo.betCnt;
            _bHaveSmallGame = false;
            _curGameLevel = tableInfo.stageInfo.curStage;
            _curGameSymbol = tableInfo.stageInfo.curStageSymbol;
            _curGameSymbolCount = tableInfo.stageInfo.curStageSymbolCnt;
            _curGameSymbolTotal = tableInfo.stageInfo.curStageSymbolTotal;
            _bKnickFromServerForGetoutAfterScroll = false;
            _iBetArray = tableInfo.betArry;
            // The level is normalised only outside the free game, which matches ClampLevel's own
            // rule that free-game counts are not rolled into levels.
            if (tableInfo.gameStatus != Game21GameState.enGameState_In_SmallGame)
            {
                ClampLevel(ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal);
            }
            SetGameStatus(tableInfo.gameStatus);
            // Only the first member is shown; if that member's id equals the logged-in account's
            // id, this client controls the game, otherwise its bet controls are disabled and its
            // spin buttons are hidden.
            if (enterBody.memberlist.Length > 0)
            {
                m_PlayerInfoScp.SetPlayer(enterBody.memberlist[0].icon, enterBody.memberlist[0].jetton, enterBody.memberlist[0].name);
                _bIsPlayByMyself = enterBody.memberlist[0].id.Equals(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id);
            }
            SetPlayByMyself(_bIsPlayByMyself);
            m_UIScp.SetUniqueId(tableInfo.gameUniqueId);
            m_UIScp.SetRoomId(roomInfo.roomId);
            m_UIScp.SetBet(_curBetCount);
            m_UIScp.SetWin(0L);
            m_UIScp.CloseBetMenu();
            m_UIScp.SetBetList(tableInfo.betArry);
            m_UIScp.SetSymbolCount(_curGameSymbolCount, _curGameSymbolTotal);
            // This runs after SetPlayByMyself, so for the states where it calls SetGameStatus
            // again the spin buttons' visibility uses the final ownership flag; the free-game
            // state also restores win and free-spin counters from sceneInfo.
            SetPlayerState((Game21PlayerState)tableInfo.playerState, tableInfo.sceneInfo);
            m_SpinButtonScp.SetState(UIGame21SpinButton.ButtonState.Defalut);
            m_SpinButtonScpV.SetState(UIGame21SpinButton.ButtonState.Defalut);
            // The stored last message is replayed before the level symbols are drawn, because
            // replaying can change the level, the status or start a drop.
            ReplayLastMessage(tableInfo.lastSubMessage);
            RefreshLevelSymbol(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            UnityEngine.GameObject tipsObject = UIManager.Show(UIManager.GetTipsPanelName(), false);
            if (tipsObject != null)
            {
                UITipsPage tipsPage = tipsObject.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    // The open-room tip is formatted with 1 and BaseBet and shown for 2 seconds.
                    string tips = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetString(Game21TextKey.KEY_GAME17_OPEN_ROOM_TIPS), 1, BaseBet);
                    tipsPage.ShowTips(tips, 2f);
                }
            }
        }
        private void OnDestroy()
        {
            // Removes every handler that MyStart added; GetInstanceWithoutCreate is used so
            // teardown does not create the notifier when it no longer exists.
            m_MidSpriteScp.onDropOver -= OnDropOver;
            m_MidSpriteScp.onSpriteExplosion -= OnSpriteExplosion;
            m_MidSpriteScp.onDropStatusChange -= OnDropStatusChange;

            m_SpinButtonScp.onSortClick -= OnSpinShortClick;
            m_SpinButtonScp.onLongClick -= OnSpinLongClick;
            m_SpinButtonScpV.onSortClick -= OnSpinShortClick;
            m_SpinButtonScpV.onLongClick -= OnSpinLongClick;

            m_UIScp.onBackEvent -= OnBack;
            m_UIScp.onBetChangeByMenuEvent -= OnBetChangeByMenu;
            m_UIScp.onBetChangeBySideBtnEvent -= OnBetChangeBySideBtn;

            if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
            {
                // 9 and 14 are the same event ids that MyStart registers, and each is removed with
                // the handler it was added with.
                GlobalEventNotify.GetInstanceWithoutCreate().RemoveEvent(9, OnCommonMessage);
                GlobalEventNotify.GetInstanceWithoutCreate().RemoveEvent(14, OnEnterGame);
            }
            if (m_WhrilScp != null)
            {
                m_WhrilScp.RemoveHandler(OnWhirl);
            }
        }
        /// <summary>
        /// 旋转按钮短按回调
        /// </summary>
        private void OnSpinShortClick()
        {
            // A tap spins only when the board is idle, the game is outside the free game (free
            // spins are sent from Update) and the horizontal button is not locked. Both buttons
            // are locked only when SendGameStart returns true, that is when this client is the
            // playing member. The other drop statuses do nothing.
            if (m_MidSpriteScp.GetDropStatus() == UIGame21MidSprite.DropStatus.Default
                    && _curGameStatus != Game21GameState.enGameState_In_SmallGame
                    && m_SpinButtonScp.GetState() != UIGame21SpinButton.ButtonState.CanNotClick)
            {
                if (SendGameStart())
                {
                    // The spin sound plays only after a request has actually been sent.
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game21Sound.BIRDSPARTY_BUTTON_SPIN));
                    m_SpinButtonScp.SetState(UIGame21SpinButton.ButtonState.CanNotClick);
                    m_SpinButtonScpV.SetState(UIGame21SpinButton.ButtonState.CanNotClick);
                }
            }
            else if (m_MidSpriteScp.GetDropStatus() == UIGame21MidSprite.DropStatus.Drop)
            {

            }
            else if (m_MidSpriteScp.GetDropStatus() == UIGame21MidSprite.DropStatus.Explosion)
            {

            }
            else if (m_MidSpriteScp.GetDropStatus() == UIGame21MidSprite.DropStatus.Settlement)
            {
            }
        }
        /// <summary>
        /// Accepts a server sequence equal to the local one or up to two ahead of it. Example with
        /// LogicSeq 5: seq 5, 6 or 7 is accepted and LogicSeq takes that value; seq 8 or 4 is
        /// refused, LogicSeq becomes -1, a reconnect is set for 2 seconds later, the connection is
        /// closed and true is returned, so the caller drops the reply.
        /// </summary>
        private bool NeedRevertGame(int seq)
        {
            UnityEngine.Debug.LogError("ISEQ:" + seq + ":" + LogicSeq);
            if (LogicSeq != seq && LogicSeq != seq - 1 && LogicSeq != seq - 2)
            {
                UnityEngine.Debug.LogError("ProcessNeedRevertGame:" + seq + ":" + LogicSeq);
                LogicSeq = -1;
                NetworkManager.SetReconnectTime(UnityEngine.Time.realtimeSinceStartup + 2f);
                NetworkManager.CloseConnection();
                return true;
            }
            LogicSeq = seq;
            return false;
        }
        private void OnChangeBet(BirdsPartyProto.SC_SUBS_BROAD_CHANGE_BET reply)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game21Sound.BIRDSPARTY_BET));
            // The bet is applied only from this server broadcast; SendChangeBet does not change
            // _curBetCount itself.
            _curBetCount = reply.bet;
            m_UIScp.SetBet(_curBetCount);
            m_UIScp.CloseBetMenu();
        }
        private void OnCommonMessage(int eventId, object data)
        {
            // Payloads of any other type are ignored; a reply that fails the sequence check is
            // dropped, because the connection is already being reset.
            if (data.GetType() != typeof(Game21Message))
            {
                return;
            }
            Game21Message reply = (Game21Message)data;
            if (CheckReplySeq(reply))
            {
                return;
            }
            ProcessReply(reply);
        }
        void BackToHome()
        {
            // The switch happens only while the current state is CStateGame, so a second call
            // after the switch does nothing; the back reason comes from _sKnickReason, which
            // OnLeave stores.
            if (GameStateManager.GetCurState() == "CStateGame")
            {
                GameStateManager.ChangeState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(GameManager.GetBackReasonText(_sKnickReason));
            }
        }
        private void OnGameStart(BirdsPartyProto.SC_SUBS_GAME_START reply)
        {
            UnityEngine.Debug.Log("Game start -----------------");
            // The server's target stage goes into the will fields, while the current level is set
            // to lastStage so the board is built at the level the spin started on.
            // _curGameSymbolCount is not changed here, so the counter first shows the old count
            // and OnSpriteExplosion raises it.
            _bHaveSmallGame = reply.bHaveSmallGame;
            _curTotalWin = reply.iTotalWinScore;
            _curBetCount = reply.iBet;
            _curGameSymbol = reply.curStageSymbol;
            _willGameSymbol = reply.curStageSymbol;
            _willGameSymbolCount = reply.curStageSymbolCnt;
            _willGameSymbolTotal = reply.curStageSymbolTotal;
            _willGameLevel = reply.curStage;
            _curGameLevel = reply.lastStage;
            _freeGameOverride = reply.freeGameOverride;
            // Previous drops and coroutines are stopped before any redraw, so an older level
            // change cannot run on the new data.
            StopAllAnimations();
            m_UIScp.SetWin(0L);
            SetGameStatus(Game21GameState.enGameState_In_CommonGame);
            m_UIScp.SetSymbolCount(_curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.SetBet(reply.iBet);
            m_UIScp.SetUniqueId(reply.periode);
            m_UIScp.SetFreeGameMode(reply.freeGameOverride);
            m_PlayerInfoScp.SetCoin(reply.curJetton);
            // The player panel shows bet count times BaseBet, for example 5 × 2 = 10.
            m_PlayerInfoScp.SetBet(_curBetCount * BaseBet);
            m_MidSpriteScp.SetSymbols(BuildSymbolMatrix(reply.allSymbol));
            // Must run after BuildSymbolMatrix and before StartDrop, so the delete positions match the
            // rotated columns.
            ShiftTopLevelColumns(reply.delInfo);
            // In the common game StartDrop starts its win count from 0; OnSmallGameStart passes
            // the running free-game total instead.
            m_MidSpriteScp.StartDrop(reply.delInfo, reply.iTotalWinScore, _curGameSymbol, 0L, _curBetCount);//开始滚动
        }
        private bool CheckReplySeq(Game21Message reply)
        {
            // Only game start, free-game start, bet broadcast and balance refresh carry a sequence
            // that is checked; every other subcommand passes with false.
            bool needRevert = false;
            switch ((Game21SubCmd)reply.subCmd)
            {
                case Game21SubCmd.SUBS_GAME_START:
                    needRevert = NeedRevertGame(reply.gameStart.logicSeq);
                    break;
                case Game21SubCmd.SUBS_GAME_SMALLGAME_START:
                    needRevert = NeedRevertGame(reply.smallGameStart.logicSeq);
                    break;
                case Game21SubCmd.SUBS_LEAVE:
                    break;
                case Game21SubCmd.SUBS_IS_ONLINE:
                    break;
                case Game21SubCmd.SUBS_BROAD_CHANGE_BET:
                    needRevert = NeedRevertGame(reply.changeBet.logicSeq);
                    break;
                case Game21SubCmd.SUBS_SET_AUTO_TIMES:
                    break;
                case Game21SubCmd.SUBS_GM_MESSAGE:
                    break;
                case Game21SubCmd.SUBS_QUERY_ROOM_HISTROY_DETAIL:
                    break;
                case Game21SubCmd.SUBS_REFRESH_BALANCE:
                    needRevert = NeedRevertGame(reply.refreshBalance.logicSeq);
                    break;
                case Game21SubCmd.SUBS_STOP_SHOWRESULT:
                    break;
                default:
                    break;
            }
            return needRevert;
        }
        void ScheduleNextSpin(bool immediately)
        {
            // Outside the free game, auto-spin continues only while the horizontal button is held
            // in LongStatus: both buttons are then locked and the timer is set. Otherwise the
            // buttons return to default and the timer is left unchanged. Inside the free game the
            // timer is always set, so free spins follow one another without input.
            if (_curGameStatus != Game21GameState.enGameState_In_SmallGame)
            {
                if (m_SpinButtonScp.GetPressStatus() == UIGame21SpinButton.PressStatus.LongStatus)
                {
                    m_SpinButtonScp.SetState(UIGame21SpinButton.ButtonState.CanNotClick);
                    m_SpinButtonScpV.SetState(UIGame21SpinButton.ButtonState.CanNotClick);
                }
                else
                {
                    m_SpinButtonScp.SetState(UIGame21SpinButton.ButtonState.Defalut);
                    m_SpinButtonScpV.SetState(UIGame21SpinButton.ButtonState.Defalut);
                    return;
                }
            }
            if (immediately)
            {
                // With immediately set, the spin fires on a later frame, because Update requires
                // the stored time to be strictly below Time.time.
                _fAutoNextTime = Time.time;
            }
            else
            {
                _fAutoNextTime = Time.time + Game21Defines.AUTO_SPIN_DELAY;
            }
        }
        private void IncreaseLogicSeq()
        {
            // Called after each request is sent, so the local sequence runs ahead by one for each
            // request that has not been answered; NeedRevertGame accepts a server value up to two
            // ahead.
            LogicSeq = LogicSeq + 1;
        }
        internal void MyStart()
        {
            // The child scripts are initialised and subscribed before InitFromRoomInfo, because
            // that call drives them and can replay a message that starts a drop whose events must
            // be heard.
            m_MidSpriteScp.Init();
            m_MidSpriteScp.onDropOver += OnDropOver;
            m_MidSpriteScp.onSpriteExplosion += OnSpriteExplosion;
            m_MidSpriteScp.onDropStatusChange += OnDropStatusChange;

            m_SpinButtonScp.Init();
            m_SpinButtonScp.onSortClick += OnSpinShortClick;
            m_SpinButtonScp.onLongClick += OnSpinLongClick;
            m_SpinButtonScpV.Init();
            m_SpinButtonScpV.onSortClick += OnSpinShortClick;
            m_SpinButtonScpV.onLongClick += OnSpinLongClick;

            m_UIScp.Init();
            m_UIScp.onBackEvent += OnBack;
            m_UIScp.onBetChangeByMenuEvent += OnBetChangeByMenu;
            m_UIScp.onBetChangeBySideBtnEvent += OnBetChangeBySideBtn;
            // GameId must be set before InitFromRoomInfo, since ReplayLastMessage compares the
            // stored message's game id with it, and every request is sent under it.
            GameId = "21";
            LMMonoSingleton<LobbyManager>.GetInstance().GetCachedMessages().Clear();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(9, OnCommonMessage);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(14, OnEnterGame);
            InitFromRoomInfo();
            if (m_WhrilScp != null)
            {
                m_WhrilScp.AddHandler(OnWhirl);
            }
        }
        private void OnSpinLongClick(UIGame21SpinButton.PressStatus status)
        {
            // Only LongStatus outside the free game sends a spin; the result of SendGameStart is
            // ignored, so nothing changes when this client is not the player. Repeats while the
            // button stays held come from ScheduleNextSpin.
            if (_curGameStatus != Game21GameState.enGameState_In_SmallGame)
            {
                if (status == UIGame21SpinButton.PressStatus.LongStatus)
                {
                    SendGameStart();
                }
            }
            else
            {
            }
        }
        private void OnBetChangeByMenu(int index)
        {
            if (!CanChangeBet())
            {
                return;
            }
            // An index outside _iBetArray is ignored silently; CanChangeBet has already made sure
            // the array is not null.
            if (index < 0 || _iBetArray.Length <= index)
            {
                return;
            }
            SendChangeBet(index);
        }
        private void StartFreeGameEnter()
        {
            // StartFreeGameEnter and StartFreeGameExit share _freeGameCor, so starting either one
            // stops whichever of the two was running.
            if (_freeGameCor != null)
            {
                StopCoroutine(_freeGameCor);
            }
            _freeGameCor = StartCoroutine(FreeGameEnterRoutine());
        }
        private void StartFreeGameExit()
        {
            if (_freeGameCor != null)
            {
                StopCoroutine(_freeGameCor);
            }
            _freeGameCor = StartCoroutine(FreeGameExitRoutine());
        }
        /// <summary>
        /// 刷新玩家信息
        /// </summary>
        /// <param name="reply">服务器传回来的消息体</param>
        private void OnRefreshBalance(BirdsPartyProto.SC_SUBS_REFRESH_BALANCE reply)
        {
            // The new balance is stored, and ShowCoin is called with false here, whereas the end
            // of a drop calls it with true.
            m_PlayerInfoScp.SetCoin(reply.allPacketJetton);
            m_PlayerInfoScp.ShowCoin(false);
        }
        internal void TryLeaveGame()
        {
            // The playing member cannot leave during the free game and gets a tip instead;
            // otherwise each call toggles the confirmation box, and its answer goes to
            // OnLeaveConfirm.
            if (_bIsPlayByMyself && _curGameStatus == Game21GameState.enGameState_In_SmallGame)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(Game21TextKey.KEY_GAME17_FREEGAME_LEAVE_LIMIT));
                return;
            }
            if (_gTuichuBox != null)
            {
                UIManager.Close(UIManager.GetMessageBoxPanelName());
                _gTuichuBox = null;
            }
            else
            {
                _gTuichuBox = UIManager.Show(UIManager.GetMessageBoxPanelName(), false);
                UIMessageBoxPage messageBox = _gTuichuBox.GetComponent<UIMessageBoxPage>();
                if (messageBox != null)
                {
                    messageBox.InitMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetString(LobbyTextKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetString(LobbyTextKey.KEY_BACKPAGE_BACK_MAKESURE), OnLeaveConfirm);
                }
            }
        }
        private void OnBack()
        {
            TryLeaveGame();
        }
        private void StopAllAnimations()
        {
            // Stops the board drop, the UI animations and both coroutines, and clears their
            // handles so a later Start call does not try to stop a coroutine that has already been
            // stopped.
            m_MidSpriteScp.StopDrop();
            m_UIScp.StopAnimations();
            if (_freeGameCor != null)
            {
                StopCoroutine(_freeGameCor);
                _freeGameCor = null;
            }
            if (_levelChangeCor != null)
            {
                StopCoroutine(_levelChangeCor);
                _levelChangeCor = null;
            }
        }
        private int[][] BuildSymbolMatrix(SymbolInfo[] symbols)
        {
            // The column count comes from the board size of _curGameLevel, so the level the
            // reply's symbols belong to must be set before this call. The in-place sort orders
            // entries by column, then by row, so each column's group ends with its highest row,
            // which sets that column's length. Cells without an entry stay 0.
            int columnCount = Game21Defines.GetBoardSize(_curGameLevel);
            int[][] array = new int[columnCount][];
            if (symbols != null)
            {
                Array.Sort(symbols, delegate (SymbolInfo A, SymbolInfo B)
                {
                    if (A.posx < B.posx)
                    {
                        return -1;
                    }
                    if (A.posx > B.posx)
                    {
                        return 1;
                    }
                    if (A.posy < B.posy)
                    {
                        return -1;
                    }
                    if (A.posy > B.posy)
                    {
                        return 1;
                    }
                    return 0;
                });
                Action<SymbolInfo> callbackARM = null;
                SymbolInfo currentInfo = null;
                List<SymbolInfo> infos = new List<SymbolInfo> { symbols[0] };
                int currentX = symbols[0].posx;
                int lastIndex = symbols.Length - 1;
                // Trace with (0,0),(0,1),(1,0),(1,1): j=1 is the same column and is added; at j=2
                // the column changes, column 0 becomes int[2] and is filled, and a new group
                // starts with (1,0); at j=3, the last index always takes the else branch, which
                // adds (1,1) and fills column 1 as int[2]. The entry added back after that last
                // fill is cleared after the loop.
                for (int j = 1; j <= lastIndex; j++)
                {
                    currentInfo = symbols[j];
                    if (currentInfo.posx == currentX && j < lastIndex)
                    {
                        infos.Add(currentInfo);
                    }
                    else
                    {
                        if (j == lastIndex)
                        {
                            infos.Add(currentInfo);
                        }
                        array[currentX] = new int[infos[infos.Count - 1].posy + 1];
                        if (callbackARM == null)
                        {
                            callbackARM = delegate (SymbolInfo A)
                            {
                                array[A.posx][A.posy] = A.symbol;
                            };
                        }
                        infos.ForEach(callbackARM);
                        infos.Clear();
                        infos.Add(currentInfo);
                        currentX = currentInfo.posx;
                    }
                }
                infos.Clear();
            }
            // On the top level the columns turn left by one: with 3 columns, [c0,c1,c2] becomes
            // [c1,c2,c0]. ShiftTopLevelColumns moves the delete positions the same way.
            if (_curGameLevel == Game21Defines.LEVEL_COUNT)
            {
                int[] tempDelete = array[0].Clone() as int[];
                int moveSrc = 0;
                int moveTarget = 1;
                while (moveTarget < columnCount)
                {
                    array[moveSrc++] = array[moveTarget++];
                }
                array[columnCount - 1] = tempDelete;
            }

            return array;
        }
        /// <summary>
        /// 进入免费游戏动画
        /// </summary>
        private IEnumerator FreeGameEnterRoutine()
        {
            // Started from OnDropOver when a free game has been awarded; the spin buttons are
            // hidden because free spins are sent by Update.
            m_PlayerInfoScp.ShowCoin(true);
            m_UIScp.TweenWin(0L);
            m_SpinButtonScp.gameObject.SetActive(false);
            m_SpinButtonScpV.gameObject.SetActive(false);
            yield return new WaitForSeconds(Game21Defines.ANIM_DELAY);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game21Sound.BIRDSPARTY_WIN_FREE));
            Tuple<Vector3, Vector3> wingPath = m_MidSpriteScp.GetWingPath();
            yield return m_UIScp.PlayWing(_freeGameOverride, wingPath.Item1, wingPath.Item2);
            m_MidSpriteScp.ClearBoard();
            // Animates from the current level onto the free-game layer Game21Defines.LEVEL_COUNT + 1.
            yield return m_UIScp.SwitchLayer(_curGameLevel, Game21Defines.LEVEL_COUNT + 1);
            // The target state is applied only after the layer switch ends, so the old level stays
            // on screen during the animation. The status then becomes the free game, which makes
            // ScheduleNextSpin below always set the first free spin AUTO_SPIN_DELAY later.
            ApplyWillState();
            SetGameStatus(Game21GameState.enGameState_In_SmallGame);
            RefreshLevelSymbol(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.SetFreeTimes(0, 10);
            _curTotalWin = 0L;
            ScheduleNextSpin(false);
        }
        private void OnDropOver()
        {
            // Called by the board when a drop ends. In the common game only the first matching
            // case runs, in this order: a pending kick, an awarded free game, a level change, and
            // otherwise the target is applied and auto-spin may continue.
            StopAllAnimations();
            RefreshLevelSymbol(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.TweenWin(_curTotalWin);
            if (_curGameStatus == Game21GameState.enGameState_Init || _curGameStatus == Game21GameState.enGameState_In_CommonGame)
            {
                m_PlayerInfoScp.ShowCoin(true);
                if (_curTotalWin > 0L)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game21Sound.BIRDSPARTY_BET_ADD));
                }
                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    BackToHome();
                    return;
                }
                if (_bHaveSmallGame)
                {
                    StartFreeGameEnter();
                }
                else if (_willGameLevel != _curGameLevel)
                {
                    StartLevelChange();
                }
                else
                {
                    ApplyWillState();
                    RefreshLevelSymbol(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
                    ScheduleNextSpin(false);
                }
            }
            else if (_curGameStatus == Game21GameState.enGameState_In_SmallGame)
            {
                // The free game ends only when no spins remain and none were added; otherwise the
                // target is applied and the next free spin is scheduled.
                if (_freeGameTimes == 0 && !_bHaveSmallGame)
                {
                    StartFreeGameExit();
                }
                else
                {
                    ApplyWillState();
                    RefreshLevelSymbol(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
                    ScheduleNextSpin(false);
                }
            }
        }
        private void RefreshLevelSymbol(int level, int symbolCount, int symbolTotal)
        {
            // The index is computed from the level passed in, before the free-game override below,
            // so the free-game layer shows the same progress index as the underlying level.
            symbolCount = symbolTotal - symbolCount;
            // With Game21Defines.LEVEL_COUNT 4, level 2, total 10 and count 3: remaining is 7, and the index is
            // (4-2-1)*10+7 = 17.
            int symbolIndex = (Game21Defines.LEVEL_COUNT - level - 1) * symbolTotal + symbolCount;
            if (_curGameStatus == Game21GameState.enGameState_In_SmallGame)
            {
                // The free game is drawn on the extra layer Game21Defines.LEVEL_COUNT + 1.
                level = Game21Defines.LEVEL_COUNT + 1;
            }
            m_MidSpriteScp.ShowLevelSymbols(symbolIndex, level);
        }
        private void OnWhirl(UIWhirlScp.Direction direction)
        {
            switch (direction)
            {
                case UIWhirlScp.Direction.Horizontal:
                    break;
                case UIWhirlScp.Direction.Vertical:
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 执行时机在start之前
        /// </summary>
        private void Awake()
        {
            Instance = this;
        }
        /// <summary>
        /// 免费切图金额
        /// </summary>
        /// <param name="sceneInfo"></param>
        private void ShowFreeGameScene(string sceneInfo)
        {
            // Restores the free game's total win and used and total free spins from the scene JSON
            // sent with the player state.
            BirdsPartyProto.FreeGame_Scene freeGameScene = UnityEngine.JsonUtility.FromJson<BirdsPartyProto.FreeGame_Scene>(sceneInfo);
            m_UIScp.SetWin(freeGameScene.totalWin);
            m_UIScp.SetFreeTimes(freeGameScene.curFreeTimes, freeGameScene.TotalFreeTimes);
        }
        private void ApplyWillState()
        {
            // Copies the four target values into the current ones and normalises them; callers run
            // this only after any animation that still needs the old level has finished.
            _curGameLevel = _willGameLevel;
            _curGameSymbol = _willGameSymbol;
            _curGameSymbolCount = _willGameSymbolCount;
            _curGameSymbolTotal = _willGameSymbolTotal;
            ClampLevel(ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal);
        }
        private void Update()
        {
            // The timer is reset to -1 before sending, so each schedule produces at most one
            // request. In the free game a free spin is sent; otherwise a spin is sent only while
            // the long press is still active, and a released button sends nothing.
            if (_fAutoNextTime != -1 && _fAutoNextTime < Time.time)
            {
                _fAutoNextTime = -1;
                if (_curGameStatus == Game21GameState.enGameState_In_SmallGame)
                {
                    SendSmallGameStart();
                }
                else if (m_SpinButtonScp.GetPressStatus() == UIGame21SpinButton.PressStatus.LongStatus)
                {
                    SendGameStart();
                }
            }
        }
        private void StartLevelChange()
        {
            // Restarts the level-change coroutine and stops any earlier run through
            // _levelChangeCor.
            if (_levelChangeCor != null)
            {
                StopCoroutine(_levelChangeCor);
            }
            _levelChangeCor = StartCoroutine(LevelChangeRoutine());
        }
        private void OnDropStatusChange(UIGame21MidSprite.DropStatus status)
        {
            // Both spin buttons follow the board status: idle gives Defalut, Drop and Explosion
            // give StopScroll, Settlement gives StopSettlement, and any other value gives Defalut.
            switch (status)
            {
                case UIGame21MidSprite.DropStatus.Default:
                    m_SpinButtonScp.SetState(UIGame21SpinButton.ButtonState.Defalut);
                    m_SpinButtonScpV.SetState(UIGame21SpinButton.ButtonState.Defalut);
                    break;
                case UIGame21MidSprite.DropStatus.Drop:
                case UIGame21MidSprite.DropStatus.Explosion:
                    m_SpinButtonScp.SetState(UIGame21SpinButton.ButtonState.StopScroll);
                    m_SpinButtonScpV.SetState(UIGame21SpinButton.ButtonState.StopScroll);
                    break;
                case UIGame21MidSprite.DropStatus.Settlement:
                    m_SpinButtonScp.SetState(UIGame21SpinButton.ButtonState.StopSettlement);
                    m_SpinButtonScpV.SetState(UIGame21SpinButton.ButtonState.StopSettlement);
                    break;
                default:
                    m_SpinButtonScp.SetState(UIGame21SpinButton.ButtonState.Defalut);
                    m_SpinButtonScpV.SetState(UIGame21SpinButton.ButtonState.Defalut);
                    break;
            }
        }
        internal void BackToLobby()
        {
            // Shows the wait mask, which OnLeave closes when the leave reply arrives, and sends
            // the back-to-lobby command as JSON.
            LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(FuncType.enFunc_BirdParty);
            UIManager.Show(UIManager.UI_WAIT_MASK, false);

            ClientProto.CS_CMD_ROOM_BACKLOBBY cs_CMD_ROOM_BACKLOBBY = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
            cs_CMD_ROOM_BACKLOBBY.cmd = (int)MsgDef.CMD_ROOM_BACKLOBBY;
            string js = JsonUtility.ToJson(cs_CMD_ROOM_BACKLOBBY);
            NetworkManager.Send(js, false);
        }
        private void OnLeaveConfirm(UIEventType result)
        {
            // OK sends the back-to-lobby request and leaves the box open until OnLeave closes it;
            // any other result closes the box and clears its handle.
            if (result == UIEventType.enUIEventType_OK)
            {
                BackToLobby();
            }
            else
            {
                UIManager.Close(UIManager.GetMessageBoxPanelName());
                _gTuichuBox = null;
            }
        }
        private void OnSpriteExplosion(long totalWin, int comboCount, int explodeCount)
        {
            // The win tween runs for every explosion, but level progress changes only when
            // comboCount is above 5 and the current level or count still differs from the target;
            // with comboCount 5 only the tween runs.
            m_UIScp.TweenWin(totalWin);
            if (comboCount <= 5)
            {
                return;
            }
            if (_curGameLevel == _willGameLevel && _curGameSymbolCount == _willGameSymbolCount)
            {
                return;
            }
            if (_curGameLevel < Game21Defines.LEVEL_COUNT)
            {
                // Counts down from the last unfilled slot. With Game21Defines.LEVEL_COUNT 4, level 2, total 10 and
                // count 3, aimIndex is 2*10-3-1 = 16, and one slot is marked per exploded symbol
                // until index 0 is passed.
                int aimIndex = (Game21Defines.LEVEL_COUNT - _curGameLevel) * _curGameSymbolTotal - _curGameSymbolCount - 1;
                for (int i = 0; i < explodeCount && aimIndex >= 0; aimIndex--, i++)
                {
                    // In the free game the slot is hidden on layer LEVEL_COUNT + 1, otherwise on
                    // the current level's layer.
                    m_MidSpriteScp.HideLevelSymbol(aimIndex, _curGameStatus == Game21GameState.enGameState_In_SmallGame ? Game21Defines.LEVEL_COUNT + 1 : _curGameLevel);
                }
            }
            // The count rises even on the top level, where no slot is hidden; this is the value
            // shown by SetSymbolCount.
            _curGameSymbolCount += explodeCount;
            m_UIScp.SetSymbolCount(_curGameSymbolCount, _curGameSymbolTotal);
        }
        private void SetPlayerState(Game21PlayerState state, string sceneInfo)
        {
            _curPlayerStatus = state;
            // Most states force the common-game status; the free-game show state selects the
            // free-game layer and restores its counters; the offline state only clears bet and win
            // and leaves the status as it was.
            switch (state)
            {
                case default(Game21PlayerState):
                case Game21PlayerState.enPlayerState_Init:
                    m_PlayerInfoScp.ClearBetAndWin();
                    SetGameStatus(Game21GameState.enGameState_In_CommonGame);
                    break;
                case Game21PlayerState.enPlayerState_Sit:
                    SetGameStatus(Game21GameState.enGameState_In_CommonGame);
                    break;
                case Game21PlayerState.enPlayerState_Playing_CommonGame_Show:
                    SetGameStatus(Game21GameState.enGameState_In_CommonGame);
                    break;
                case Game21PlayerState.enPlayerState_Playing_Small_Game_Show:
                    SetGameStatus(Game21GameState.enGameState_In_SmallGame);
                    ShowFreeGameScene(sceneInfo);
                    break;
                case Game21PlayerState.enPlayerState_OffLine:
                    m_PlayerInfoScp.ClearBetAndWin();
                    break;
                default:
                    break;
            }
        }
        private void ShiftTopLevelColumns(BirdsPartyProto.DelSymbolList[] delInfo)
        {
            // Changes the delete positions in place, and only on the top level: each posx is
            // lowered by one, and a result below 0 becomes 5. For example, posx 3 becomes 2 and
            // posx 0 becomes 5.
            if (_curGameLevel == Game21Defines.LEVEL_COUNT)
            {
                if (delInfo != null && delInfo.Length > 0)
                {
                    for (int i = 0; i < delInfo.Length; i++)
                    {
                        BirdsPartyProto.SymbolInfo[] allPoint = delInfo[i].allPoint;
                        for (int j = 0; j < allPoint.Length; j++)
                        {
                            allPoint[j].posx = ((allPoint[j].posx -= 1) < 0) ? 5 : allPoint[j].posx;
                        }
                    }
                }
            }
        }
        private void ReplayLastMessage(string lastMessage)
        {
            // A null or empty string, or a message for another game id, is ignored; messages
            // rebuilt here go straight to ProcessReply, without the sequence check.
            if (string.IsNullOrEmpty(lastMessage))
            {
                return;
            }
            ClientProto.SC_CMD_GAME_MESSAGE gameMessage = UnityEngine.JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(lastMessage);
            if (!gameMessage.gameid.Equals(GameId))
            {
                return;
            }
            try
            {
                Game21Message reply = new Game21Message();
                reply.subCmd = gameMessage.subcmd;
                bool shouldProcess = true;
                switch ((Game21SubCmd)gameMessage.subcmd)
                {
                    case Game21SubCmd.SUBS_GAME_START:
                        reply.gameStart = UnityEngine.JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_GAME_START>(gameMessage.body.privatedata);
                        // A stored game start is replayed only when it did not change stage; in
                        // that case the player panel first shows bet and win times BaseBet and the
                        // coin balance.
                        if (reply.gameStart.lastStage != reply.gameStart.curStage)
                        {
                            shouldProcess = false;
                        }
                        else
                        {
                            m_PlayerInfoScp.SetBet(_curBetCount * BaseBet);
                            m_PlayerInfoScp.SetWin(reply.gameStart.iTotalWinScore * BaseBet);
                            m_PlayerInfoScp.SetCoin(reply.gameStart.curJetton);
                        }
                        break;
                    case Game21SubCmd.SUBS_GAME_SMALLGAME_START:
                        reply.smallGameStart = UnityEngine.JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_GAME_SMALLGAME_START>(gameMessage.body.privatedata);
                        m_UIScp.SetWin(reply.smallGameStart.iTotalWinScore);
                        // Used spins at or above the total (for example 10 of 10) mean the free
                        // game had finished: nothing is replayed, the level is normalised and the
                        // status returns to the common game.
                        if (reply.smallGameStart.curUseFreeTimes - reply.smallGameStart.curTotalFreeTimes >= 0)
                        {
                            reply.smallGameStart = null;
                            shouldProcess = false;
                            ClampLevel(ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal);
                            SetGameStatus(Game21GameState.enGameState_In_CommonGame);
                        }
                        else
                        {
                            m_PlayerInfoScp.SetWin(reply.smallGameStart.iTotalWinScore * BaseBet);
                            _curTotalWin = reply.smallGameStart.iTotalWinScore;
                            // Each drop's winScore is subtracted to get the total from before
                            // these drops, for example 500 − 100 − 50 = 350; OnSmallGameStart then
                            // animates from 350 up to 500.
                            if (reply.smallGameStart.delInfo != null)
                            {
                                for (int i = 0; i < reply.smallGameStart.delInfo.Length; i++)
                                {
                                    _curTotalWin -= reply.smallGameStart.delInfo[i].winScore;
                                }
                            }
                            m_UIScp.SetWin(_curTotalWin);
                        }
                        break;
                    case Game21SubCmd.SUBS_LEAVE:
                        reply.leave = UnityEngine.JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_LEAVE>(gameMessage.body.privatedata);
                        break;
                    case Game21SubCmd.SUBS_BROAD_CHANGE_BET:
                        reply.changeBet = UnityEngine.JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_BROAD_CHANGE_BET>(gameMessage.body.privatedata);
                        break;
                    default:
                        shouldProcess = false;
                        break;
                }
                if (shouldProcess)
                {
                    ProcessReply(reply);
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError("reverce last command error! " + ex.Message + " " + gameMessage.subcmd);
            }
        }
        private void SetGameStatus(Game21GameState status)
        {
            // Every status change redraws the layer for _curGameLevel, so callers update the level
            // before calling when the level changes. The free game hides the spin buttons and
            // plays the free-game music; other states show the buttons only for the playing member
            // and pick music by casting _curGameLevel to Game21Sound.
            _curGameStatus = status;
            m_UIScp.ShowLayer(status, _curGameLevel);
            if (status == Game21GameState.enGameState_In_SmallGame)
            {
                m_SpinButtonScp.gameObject.SetActive(false);
                m_SpinButtonScpV.gameObject.SetActive(false);
                LMMonoSingleton<SoundManager>.GetInstance().PlayMusic(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game21Sound.BIRDSPARTY_BG_FREE), true);
            }
            else
            {
                m_SpinButtonScp.gameObject.SetActive(_bIsPlayByMyself);
                m_SpinButtonScpV.gameObject.SetActive(_bIsPlayByMyself);
                LMMonoSingleton<SoundManager>.GetInstance().PlayMusic(LMMonoSingleton<LocManager>.GetInstance().GetSound((Game21Sound)_curGameLevel), true);
            }
        }
        private void SetPlayByMyself(bool isMyself)
        {
            // The spin buttons are not touched here; the next SetGameStatus call shows or hides
            // them by this flag.
            _bIsPlayByMyself = isMyself;
            m_UIScp.SetBetInteractable(isMyself);
            m_PlayerInfoScp.SetSelfMark(isMyself);
        }
        /// <summary>
        /// 退出游戏回调
        /// </summary>
        /// <param name="reply">返回的消息体</param>
        private void OnLeave(BirdsPartyProto.SC_SUBS_LEAVE reply)
        {
            // When another player leaves, this client takes the table over: it is marked as the
            // player, reset to the init state and has its win and bet redrawn. Only this client's
            // own leave reaches the code below.
            if (reply.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)//判断是自己还是别人退出
            {
                SetPlayByMyself(true);
                SetPlayerState(Game21PlayerState.enPlayerState_Init, string.Empty);
                m_UIScp.SetWin(0L);
                m_UIScp.SetBet(_curBetCount);
                return;
            }
            UIManager.Close(UIManager.GetMessageBoxPanelName());
            _gTuichuBox = null;//删除掉自身的操作框
            UIManager.Close(UIManager.UI_WAIT_MASK);
            if (reply.result)
            {
                // The balance is stored only when jetton is above this bound; smaller values leave
                // the stored balance unchanged.
                if (reply.jetton > -999999999)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetAllCoin(reply.jetton);
                }
                _sKnickReason = reply.reason;
                if (!_bIsPlayByMyself)
                {
                    BackToHome();
                }
                else
                {
                    // For this client's own play, a kick during a running common-game drop is put
                    // off until OnDropOver; when the board is idle, bMustOut leaves at once, and
                    // otherwise leaving is also put off.
                    if (m_MidSpriteScp.GetDropStatus() != UIGame21MidSprite.DropStatus.Default && _curGameStatus == Game21GameState.enGameState_In_CommonGame)
                    {
                        _bKnickFromServerForGetoutAfterScroll = true;
                    }
                    else
                    {
                        if (reply.bMustOut)
                        {
                            BackToHome();
                        }
                        else
                        {
                            _bKnickFromServerForGetoutAfterScroll = true;
                        }
                    }
                }
            }
            else
            {
                // A refused leave only shows the reason as a tip, and the player stays.
                GameManager.ShowMessageTips(reply.reason, GameManager.MessageType.enType_Tip, string.Empty);
            }
        }
        internal void SendChangeBet(int index)
        {
            // The index must be valid in _iBetArray; the new bet takes effect only when
            // OnChangeBet receives the broadcast.
            BirdsPartyProto.CS_SUBS_BROAD_CHANGE_BET args = new BirdsPartyProto.CS_SUBS_BROAD_CHANGE_BET();
            args.bet = _iBetArray[index];
            string json = UnityEngine.JsonUtility.ToJson(args);
            UIManager.SendGameMessage(MsgDef.CMD_GAME_MESSAGE, GameId, (int)Game21SubCmd.SUBS_BROAD_CHANGE_BET, json);
            IncreaseLogicSeq();
        }
        private void SendSmallGameStart()
        {
            // Only the playing member sends; the body is a default-constructed CS_SUBS_GAME_START
            // sent under the free-game subcommand.
            if (!_bIsPlayByMyself)
            {
                return;
            }
            BirdsPartyProto.CS_SUBS_GAME_START args = new BirdsPartyProto.CS_SUBS_GAME_START();
            string json = UnityEngine.JsonUtility.ToJson(args);
            UIManager.SendGameMessage(MsgDef.CMD_GAME_MESSAGE, GameId, (int)Game21SubCmd.SUBS_GAME_SMALLGAME_START, json);
            IncreaseLogicSeq();
        }
        private void OnSmallGameStart(BirdsPartyProto.SC_SUBS_GAME_SMALLGAME_START reply)
        {
            // Remaining spins are total minus used, for example 10 − 3 = 7. Only the will fields
            // take the new stage, so the board is built at the current level.
            _freeGameTimes = reply.curTotalFreeTimes - reply.curUseFreeTimes;
            _bHaveSmallGame = reply.bAddSmallGame;
            _curGameSymbol = reply.curStageSymbol;
            _willGameSymbol = reply.curStageSymbol;
            _willGameSymbolCount = reply.curStageSymbolCnt;
            _willGameSymbolTotal = reply.curStageSymbolTotal;
            _willGameLevel = reply.curStage;
            _freeGameOverride = reply.freeGameOverride;
            StopAllAnimations();
            SetGameStatus(Game21GameState.enGameState_In_SmallGame);
            m_PlayerInfoScp.SetCoin(reply.curJetton);
            m_UIScp.SetBet(_curBetCount);
            m_UIScp.SetSymbolCount(_curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.SetFreeTimes(reply.curUseFreeTimes, reply.curTotalFreeTimes);
            m_UIScp.SetFreeGameMode(reply.freeGameOverride);
            m_MidSpriteScp.SetSymbols(BuildSymbolMatrix(reply.allSymbol));
            ShiftTopLevelColumns(reply.delInfo);
            m_MidSpriteScp.StartDrop(reply.delInfo, reply.iTotalWinScore, _curGameSymbol, _curTotalWin, _curBetCount);//开始滚动
            // Updated after StartDrop, so the animation starts from the previous total and climbs to the
            // new one.
            _curTotalWin = reply.iTotalWinScore;
        }
        /// <summary>
        /// 切层动画
        /// </summary>
        private IEnumerator LevelChangeRoutine()
        {
            // Locks both buttons, waits ANIM_DELAY, then moves the board by its height: board size
            // times sprite height, for example 6 × 100 = 600.
            m_SpinButtonScp.SetState(UIGame21SpinButton.ButtonState.CanNotClick);
            m_SpinButtonScpV.SetState(UIGame21SpinButton.ButtonState.CanNotClick);
            yield return new WaitForSeconds(Game21Defines.ANIM_DELAY);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game21Sound.BIRDSPARTY_LEVEL_CHANGE));
            float offsetY = m_MidSpriteScp.GetSpriteHeight();
            offsetY = Game21Defines.GetBoardSize(_curGameLevel) * offsetY;
            yield return m_UIScp.PlayLevelChange(_curGameLevel, offsetY);

            yield return m_UIScp.SwitchLayer(_curGameLevel, _willGameLevel);

            ApplyWillState();
            // The same status is set again so the layer and music follow the new _curGameLevel
            // that ApplyWillState just set.
            SetGameStatus(_curGameStatus);
            RefreshLevelSymbol(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.SetSymbolCount(_curGameSymbolCount, _curGameSymbolTotal);
            // The extra board animation runs only when the target level is 1.
            if (_willGameLevel == 1)
            {
                yield return m_MidSpriteScp.GrowInBoard();
            }
            ScheduleNextSpin(false);
            // The handle is cleared before StopAllAnimations, so that call cannot stop this
            // coroutine through it.
            _levelChangeCor = null;//运动结束
            StopAllAnimations();
        }
        /// <summary>
        /// 发包
        /// </summary>
        /// <returns>发送成功</returns>
        private bool SendGameStart()
        {
            // Returns false and sends nothing when this client is not the player; the current bet
            // count is sent, and the auto-spin timer is cleared so Update cannot send a second
            // start before the reply arrives.
            if (!_bIsPlayByMyself)
            {
                return false;
            }
            BirdsPartyProto.CS_SUBS_GAME_START args = new BirdsPartyProto.CS_SUBS_GAME_START();
            args.LineCount = 0;
            args.iBet = _curBetCount;
            args.bIsAuto = false;
            string json = UnityEngine.JsonUtility.ToJson(args);
            UIManager.SendGameMessage(MsgDef.CMD_GAME_MESSAGE, GameId, (int)Game21SubCmd.SUBS_GAME_START, json);
            IncreaseLogicSeq();
            _fAutoNextTime = -1;
            return true;
        }
        private void OnEnterGame(int eventId, object data)
        {
            ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetSelectGame();
            if (enterBody == null)
            {
                return;
            }
            // On a reconnect where the table reports a nonzero sequence equal to the local one,
            // the state is up to date and rebuilding is skipped; every other case rebuilds.
            if (enterBody.isReconnect)
            {
                ClientProto.FixRoomInfo roomInfo = enterBody.roomInfo;
                BirdsPartyProto.TableInfo tableInfo = UnityEngine.JsonUtility.FromJson<BirdsPartyProto.TableInfo>(roomInfo.fixRoomPrivate);
                if (tableInfo.logicSeq != 0 && tableInfo.logicSeq == LogicSeq)
                {
                    return;
                }
            }
            InitFromRoomInfo();
        }
        /// <summary>
        /// 退出免费游戏动画
        /// </summary>
        private IEnumerator FreeGameExitRoutine()
        {
            // Waits, plays the coin rain with the free-game total, then switches from the
            // free-game layer back to the current level before the status returns to the common
            // game.
            yield return new WaitForSeconds(Game21Defines.ANIM_DELAY);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game21Sound.BIRDSPARTY_COIN_RAINING));
            yield return m_UIScp.PlayCoinRain(_curTotalWin);//抛金币
            // This call runs while the status is still the free game, so it only clamps the level.
            ClampLevel(ref _willGameLevel, ref _willGameSymbolCount, _willGameSymbolTotal);
            yield return m_UIScp.SwitchLayer(Game21Defines.LEVEL_COUNT + 1, _curGameLevel);
            SetGameStatus(Game21GameState.enGameState_In_CommonGame);
            RefreshLevelSymbol(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_PlayerInfoScp.ShowCoin(true);
            if (_curTotalWin > 0L)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game21Sound.BIRDSPARTY_BET_ADD));
            }
            // This second call runs after the status has become the common game, so counts above
            // the total now roll into extra levels before they are compared with the current
            // level.
            ClampLevel(ref _willGameLevel, ref _willGameSymbolCount, _willGameSymbolTotal);
            if (_curGameLevel != _willGameLevel)
            {
                // The level change runs nested inside this coroutine, so _freeGameCor stays its
                // handle until both finish.
                yield return LevelChangeRoutine();
                yield break;
            }
            ApplyWillState();
            RefreshLevelSymbol(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.SetSymbolCount(_willGameSymbolCount, _willGameSymbolTotal);
            ScheduleNextSpin(false);
        }
        private void OnBetChangeBySideBtn(int step)
        {
            if (!CanChangeBet())
            {
                return;
            }
            // Finds the index of the current bet; when the bet is not in the list, the index ends
            // at Length. The step is added and the result wrapped into range. With Length 5: index
            // 4 and step +1 give 0, index 0 and step -1 give 4, and a bet that is not listed with
            // step +1 gives 6, then 1.
            int betCount = _curBetCount;
            int lastIndex = 0;
            for (; lastIndex < _iBetArray.Length; lastIndex++)
            {
                if (betCount == _iBetArray[lastIndex])
                {
                    break;
                }
            }
            lastIndex += step;
            while (lastIndex < 0)
            {
                lastIndex += _iBetArray.Length;
            }
            // The empty-bodied loop subtracts Length until the index is in range, which acts as a
            // modulo for non-negative values.
            for (; lastIndex >= _iBetArray.Length; lastIndex -= _iBetArray.Length)
            {
            }
            SendChangeBet(lastIndex);
        }
    }
}
