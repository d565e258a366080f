/*
 * Handles the client side of account registration, login and the follow-up lobby requests, and
 * works out which reskin variant of the app is running. Request methods lock or mask the screen,
 * build a ClientProto message, serialise it with JsonUtility and hand it to NetworkManager. The
 * matching Ack handlers are registered in Init and removed in OnDestroy; they parse each reply,
 * store it in the instance fields and drive UI and game-state changes. A successful registration
 * leads straight into a login, and the game-list reply decides whether the player goes into a
 * game, to the home state or to the announcement page. Skin detection compares
 * Application.identifier against fixed package-id tables and caches the result in static state,
 * which the flag fields and routing checks read.
 */
using System;
using UnityEngine;

public sealed class LoginManager : LMMonoSingleton<LoginManager>
{
    internal bool mFlag;

    //cmd login 完成后保存的账号基本信息
    public ClientProto.AccountBaseInfo mAccountBaseInfo = null;

    //cmd gamelist 完成后保存的游戏列表信息
    public ClientProto.SC_CMD_GAMELIST_body mGameListBody = null;

    //cmd ServerList 完成后保存的服务器列表信息
    public ClientProto.SC_CMD_SERVERLIST_body mServerListBody = null;

    //是否显示充值界面按钮
    private bool isShowCashier = true;
    /// <summary>
    /// Both chat flags are written only by a successful login reply, so until then they read false,
    /// while isShowCashier starts as true.
    /// </summary>
    private bool isShowChat = false;
    private bool isShowChatGame5 = false;

    /// <summary>
    /// Filled only when a login reply fails with errmsg "329", and read by OnUpdateConfirm, so it
    /// holds the empty string until such a failure.
    /// </summary>
    private string updateUrl = string.Empty;

    //注册账户名称
    private string registerAccount;
    //注册账户密码
    private string registerPassword;

    //未登录成功的情况下自动返回登录界面的原因
    public string mBackLoginReason = string.Empty;

    //游戏内跳转大厅插屏时间记录
    public float focusTime = -1;

    public AudioClip BgMusicClip { get; private set; }

    public AudioClip SoundEffectClip { get; private set; }

    internal bool IsAdMode { get; private set; }

    //游戏安装包下载路径
    internal string GameDownloadUrlBase { get; set; }

    /// <summary>
    /// GameIds, IsChips, NewIconGameIds and CenterGameId are set only in the success branch of
    /// OnLoginAck, so before that the arrays are null and the other two hold their default values.
    /// </summary>
    public int[] GameIds { get; private set; }

    internal int[] NewIconGameIds { get; private set; }

    internal int CenterGameId { get; private set; }

    public bool IsChips { get; private set; }

    /// <summary>
    /// Computed in Init; true for HuanpiType values 18 to 25, which are Huanpi_17 through
    /// Huanpi_24.
    /// </summary>
    internal bool IsDominoMode { get; private set; }

    internal string UpdateUrl
    {
        get { return this.updateUrl; }
    }

    /// <summary>
    /// Runs every frame, so focusTime ends up as the time of the last frame before the app lost
    /// focus; OnApplicationFocus measures the time away against it.
    /// </summary>
    private void Update()
    {
        this.focusTime = Time.realtimeSinceStartup;
    }

    #region Init
    /// <summary>
    /// Resets the per-session login data, registers the reply handlers and derives the static skin
    /// flags. The first read of CurrentHuanpi here also triggers skin detection. The reply handlers
    /// receive nothing until this has run.
    /// </summary>
    public void Init()
    {
        this.registerAccount = null;
        this.registerPassword = null;
        this.mAccountBaseInfo = null;
        this.mGameListBody = null;
        this.mServerListBody = null;

        this.RegisterNetHandlers();

        LoginManager.IsSkin5 = IsHuanpi5();
        LoginManager.IsSkin6 = IsHuanpi6();
        if (IsHuanpi5() || IsHuanpi6() || IsHuanpi12() || IsHuanpi15() || IsHuanpi16())
        {
            LoginManager.IsVerticalMode = true;
        }
        else
        {
            LoginManager.IsVerticalMode = false;
        }
        LoginManager.IsVerticalMode = true;

        if (IsHuanpi12())
        {
            LoginManager.IsSkin12 = true;
        }
        else
        {
            LoginManager.IsSkin12 = false;
        }
        if (IsHuanpi11())
        {
            LoginManager.IsSkin11 = true;
        }
        else
        {
            LoginManager.IsSkin11 = false;
        }

        LoginManager.IsBankRequireRule = true;

        // The cast compares enum numbers: 18 is Huanpi_17 and 25 is Huanpi_24, because
        // Huanpi_11_COPY takes 17 in the sequence.
        if (18 <= (int)LoginManager.CurrentHuanpi && (int)LoginManager.CurrentHuanpi <= 25)
        {
            this.IsDominoMode = true;
        }
        else
        {
            this.IsDominoMode = false;
        }
    }

    #endregion

    //指令初始化注册
    private void RegisterNetHandlers()
    {
        // Each command id gets one handler on this instance; UnregisterNetHandlers removes the
        // same set of command-handler pairs.
        NetworkManager.AddEvent(MsgDef.CMD_REGISTER, new NetworkManager.NotifyAction(this.OnRegisterAck));
        NetworkManager.AddEvent(MsgDef.CMD_LOGIN, new NetworkManager.NotifyAction(this.OnLoginAck));
        NetworkManager.AddEvent(MsgDef.CMD_GAMELIST, new NetworkManager.NotifyAction(this.OnGameListAck));
        NetworkManager.AddEvent(MsgDef.CMD_SERVERLIST, new NetworkManager.NotifyAction(this.OnServerListAck));
        NetworkManager.AddEvent(MsgDef.CMD_QUERY_CURRENTFIXROOM, new NetworkManager.NotifyAction(this.OnQueryCurrentFixRoomAck));
        NetworkManager.AddEvent(MsgDef.CMD_ASSET_CHG, new NetworkManager.NotifyAction(this.OnAssetChangeAck));
        NetworkManager.AddEvent(MsgDef.CMD_GET_URL_AD, new NetworkManager.NotifyAction(this.OnGetUrlAdAck));
    }

    /// <summary>
    /// Removing the handlers on destroy keeps NetworkManager from dispatching replies to a
    /// destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        this.UnregisterNetHandlers();
    }

    private void UnregisterNetHandlers()
    {
        //注销网络应答
        NetworkManager.RemoveEvent(MsgDef.CMD_REGISTER, new NetworkManager.NotifyAction(this.OnRegisterAck));
        NetworkManager.RemoveEvent(MsgDef.CMD_LOGIN, new NetworkManager.NotifyAction(this.OnLoginAck));
        NetworkManager.RemoveEvent(MsgDef.CMD_GAMELIST, new NetworkManager.NotifyAction(this.OnGameListAck));
        NetworkManager.RemoveEvent(MsgDef.CMD_SERVERLIST, new NetworkManager.NotifyAction(this.OnServerListAck));
        NetworkManager.RemoveEvent(MsgDef.CMD_QUERY_CURRENTFIXROOM, new NetworkManager.NotifyAction(this.OnQueryCurrentFixRoomAck));
        NetworkManager.RemoveEvent(MsgDef.CMD_ASSET_CHG, new NetworkManager.NotifyAction(this.OnAssetChangeAck));
        NetworkManager.RemoveEvent(MsgDef.CMD_GET_URL_AD, new NetworkManager.NotifyAction(this.OnGetUrlAdAck));
    }

    #region huanpi
    #region user

    /// <summary>
    /// None is the int.MinValue sentinel meaning detection has not run yet. Huanpi_1 onward are
    /// numbered consecutively from 1, so Huanpi_11_COPY is 17, Huanpi_17 is 18, Huanpi_24 is 25 and
    /// End is 26.
    /// </summary>
    private enum HuanpiType
    {
        None = -2147483648,
        Normal_Live = -1,
        Normal = 0,

        Huanpi_1 = 1,
        Huanpi_2,
        Huanpi_3,
        Huanpi_4,
        Huanpi_5,
        Huanpi_6,
        Huanpi_7,
        Huanpi_8,
        Huanpi_9,
        Huanpi_10,
        Huanpi_11,
        Huanpi_12,
        Huanpi_13,
        Huanpi_14,
        Huanpi_15,
        Huanpi_16,
        Huanpi_11_COPY,
        Huanpi_17,
        Huanpi_18,
        Huanpi_19,
        Huanpi_20,
        Huanpi_21,
        Huanpi_22,
        Huanpi_23,
        Huanpi_24,
        End,
    }

    /// <summary>
    /// These static flags are filled in by Init from the detected skin and stay false until Init
    /// runs.
    /// </summary>
    public static bool IsSkin5;
    public static bool IsSkin6;
    public static bool IsVerticalMode;
    public static bool IsSkin12;
    public static bool IsSkin11;
    public static bool IsBankRequireRule = true;
    public static bool IsOpenDomino;
    public static bool IsOpen7Poker;
    //url广告完成,代表登录完成
    public static bool isGetAdUrl = false;
    public static bool isDuoMiNo = false;

    /// <summary>
    /// Sent as the client version in both register and login requests.
    /// </summary>
    public static int version = 219;
    public static bool isDownLoadFromWebSite = true;
    /// <summary>
    /// The first entry doubles as the app id sent from Windows builds and as the package name when
    /// no table matches.
    /// </summary>
    public static string[] NORMAL_APP_ID = new string[]
    {
        "com.psnwer.nsp"
    };

    public static string NORMAL_APP_LIVE_ID = "com.CalriTia.THGameLive";

    /// <summary>
    /// Each string is a comma-separated group of package ids. The array index plus one is the
    /// HuanpiType value that a match selects, so entry 0 gives Huanpi_1 and entry 16 gives 17,
    /// which is Huanpi_11_COPY.
    /// </summary>
    private static string[] reskinPackageIds = new string[]
	{
		//1
		"com.spi.soer,com.qlxq.lxgk,com.fixbig.fix,com.fixbig.fix2",
		//2
		"com.cjscm.bcwo,com.hunsan.pr,com.erskin.er,com.erskin.er2",
		//3
		"com.acpae.oer,com.haixing.bucuo,com.haixing.bucuo2",
		//4
		"com.mamin.sgcba,com.puset.bli,com.shangpin.hong,com.shangpin.hong2",
		//5
		"com.tangkas.eig,com.tangkas.eig2",
		//6
		"com.kuafen.ideb,com.fengkuang.bbb,com.fengkuang.bbb2",
		//7
		"com.sqq.be4,com.verydd.nnn,com.verydd.nnn2",
		//8
		"com.eighter.eiger,com.eighter.eiger2",
		//9
		"com.giu.lakg,com.ggg.hong,com.ggg.hong2",
		//10
		"com.chidouzi.chi,com.chidouzi.chi2",
		//11
		"com.huifeng.sss",
		//12
		"com.sonyoutu.bbd2222",
		//13
		"com.pabu.dsfz,com.sgp.swd,com.sgp.swd2",
		//14
		"com.willfine.fun,com.willfine.fun2",
		//15
		"com.roul.ette,com.roul.tte",
		//16
		"com.sixten.spl,com.sixten.spl2",
		//17
		"com.sonyoutu.bbd",
		//18
		"com.svtm.fegw,com.svtm.fegw2",
		//19
		"com.edwcs.fced,com.edwcs.fced2",
		//20
		"net.hawkeagle.game,com.ndcb.fgcw,com.ndcb.fgcw2",
		//21
		"com.ttneg.fxg,com.ttneg.fxg2",
		//22
		"net.games.mkv,com.dssg.cceg,com.dssg.cceg2",
		//23
		"com.wtgtc.hgtc,com.wttc.hghs,com.wttc.hghs2",
		//24
		"com.ecwt.begc,com.ecwt.begc2",
        //25
        "com.wtca.gctw,com.wtca.gctw2"
	};

    /// <summary>
    /// Set as a side effect of DetectHuanpi, so it is only meaningful after CurrentHuanpi has been
    /// read.
    /// </summary>
    private static string appPackageName = string.Empty;

    private static LoginManager.HuanpiType cachedHuanpi = LoginManager.HuanpiType.None;

    /// <summary>
    /// Runs DetectHuanpi on the first read and caches the result. Detection never returns None, so
    /// it runs at most once per process.
    /// </summary>
    private static LoginManager.HuanpiType CurrentHuanpi
    {
        get
        {
            if (LoginManager.HuanpiType.None == LoginManager.cachedHuanpi)
            {
                LoginManager.cachedHuanpi = LoginManager.DetectHuanpi();
            }
            return LoginManager.cachedHuanpi;
        }
    }

    /// <summary>
    /// Matches the identifier in priority order: normal ids, then the live id, then the reskin
    /// groups, and otherwise falls back to Normal with the first normal id as the package name. For
    /// a reskin match the package name is the first id in the matched group, even when a later id
    /// matched. For example, an identifier equal to the second id of group index 2 yields Huanpi_3
    /// and that group's first id.
    /// </summary>
    private static LoginManager.HuanpiType DetectHuanpi()
    {
        LoginManager.HuanpiType result = LoginManager.HuanpiType.None;
        string identifier = Application.identifier;
        for (int i = 0; i < LoginManager.NORMAL_APP_ID.Length; i++)
        {
            if (identifier.CompareTo(LoginManager.NORMAL_APP_ID[i]) == 0)
            {
                result = LoginManager.HuanpiType.Normal;
                LoginManager.appPackageName = LoginManager.NORMAL_APP_ID[i];
                break;
            }
        }
        if (result == LoginManager.HuanpiType.None && identifier.CompareTo(LoginManager.NORMAL_APP_LIVE_ID) == 0)
        {
            result = LoginManager.HuanpiType.Normal_Live;
            LoginManager.appPackageName = LoginManager.NORMAL_APP_LIVE_ID;
        }
        if (result == LoginManager.HuanpiType.None && LoginManager.reskinPackageIds != null)
        {
            int index = Array.FindIndex(LoginManager.reskinPackageIds, new Predicate<string>(LoginManager.MatchesIdentifier));
            // FindIndex returns -1 when no group matches, and this range check rejects that value.
            if (0 <= index && index < LoginManager.reskinPackageIds.Length)
            {
                result = (LoginManager.HuanpiType)(1 + index);
                LoginManager.appPackageName = LoginManager.reskinPackageIds[index].Split(new char[]
                {
                    ','
                })[0];
            }
        }
        if (result == LoginManager.HuanpiType.None)
        {
            result = LoginManager.HuanpiType.Normal;
            LoginManager.appPackageName = LoginManager.NORMAL_APP_ID[0];
        }
        Debug.Log("------get huanpi name is :::::  " + (int)result + " " + result.ToString());
        return result;
    }

    private static bool IsHuanpi5()
    {
        return LoginManager.CurrentHuanpi == LoginManager.HuanpiType.Huanpi_5;
    }

    private static bool IsHuanpi6()
    {
        return LoginManager.CurrentHuanpi == LoginManager.HuanpiType.Huanpi_6;
    }

    private static bool IsHuanpi12()
    {
        return LoginManager.CurrentHuanpi == LoginManager.HuanpiType.Huanpi_12;
    }

    private static bool IsHuanpi15()
    {
        return LoginManager.CurrentHuanpi == LoginManager.HuanpiType.Huanpi_15;
    }

    private static bool IsHuanpi16()
    {
        return LoginManager.CurrentHuanpi == LoginManager.HuanpiType.Huanpi_16;
    }

    private static bool IsHuanpi11()
    {
        return LoginManager.CurrentHuanpi == LoginManager.HuanpiType.Huanpi_11;
    }

    /// <summary>
    /// Value 17, the value selected by the seventeenth reskin group.
    /// </summary>
    private static bool IsHuanpi11Copy()
    {
        return LoginManager.CurrentHuanpi == LoginManager.HuanpiType.Huanpi_11_COPY;
    }

    public static bool IsHuanpi22()
    {
        return LoginManager.CurrentHuanpi == LoginManager.HuanpiType.Huanpi_22;
    }

    #endregion
    #region guanggao

    /// <summary>
    /// Reflects isShowCashier from the last successful login reply; it defaults to true before any
    /// login.
    /// </summary>
    public bool IsShowCashier()
    {
        return this.isShowCashier;
    }

    #endregion
    #endregion

    #region 指令接收

    #region 注册应答 CMD -> 2
    /// <summary>
    /// Handles the reply to RegisterAccount. On success it saves the credentials that
    /// RegisterAccount cached, fills them into the login page and starts a login at once, so the
    /// next reply expected is the login reply. On failure it only shows the server's error text.
    /// The lock page is closed first in every case, including a null message.
    /// </summary>
    private void OnRegisterAck(NetMsg msg)
    {
        //解锁屏
        UIManager.Close(UIManager.UI_LOCK_PAGE);
        if (msg != null)
        {
            ClientProto.SC_CMD_REGISTER reply = msg.Parse<ClientProto.SC_CMD_REGISTER>();
            if (reply.body.result)
            {
                //大厅和loading的提示消息
                GameObject page = UIManager.Show(UIManager.GetTipsPanelName(), false);
                if (page != null)
                {
                    UITipsPage tipsPage = page.GetComponent<UITipsPage>();
                    if (tipsPage != null)
                    {
                        tipsPage.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LobbyTextKey.KEY_REGISTER_SUCCESS), 1f);
                    }
                }
                //回到大厅
                UIManager.Close(UIManager.UI_REGISTER_PAGE);

                //保存账号到本地
                PlayerPrefs.SetString(KeyWord.ACCOUNT_KEY, this.registerAccount);
                PlayerPrefs.SetString(KeyWord.PASSWORD_KEY, this.registerPassword);

                //设置账号只读 & 隐藏小登录 & 禁用登录
                UILoginPage.GetInstance().SetAccount(this.registerAccount, this.registerPassword);
                //进入大厅
                UILoginPage.GetInstance().Login();
            }
            else    //注册失败
            {
                //提示服务器返回的错误信息
                GameManager.ShowMessageTips(reply.body.errmsg, GameManager.MessageType.enType_Box, string.Empty);
            }
        }
    }

    #endregion

    #region 登录应答 CMD -> 1
    /// <summary>
    /// Parses the login reply from its JSON. On success it only stores account data and flags; no
    /// navigation happens here, and the lock page stays open until OnGameListAck closes it. On
    /// failure it closes the lock page and shows either an update prompt or the server's error
    /// text.
    /// </summary>
    private void OnLoginAck(NetMsg msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_LOGIN reply = JsonUtility.FromJson<ClientProto.SC_CMD_LOGIN>(msg.json);

            //记录游戏安装包下载路径
            this.GameDownloadUrlBase = reply.body.gameDownloadUrlBase;

            if (reply.body.result == true)
            {
                //账户登录圆满成功，保存信息
                this.mAccountBaseInfo = reply.body.data;
                //是否显示支付指令集
                this.isShowCashier = reply.body.isShowCashier;

                this.isShowChat = reply.body.isShowChat;
                this.isShowChatGame5 = reply.body.isShowChat_game5;
                this.GameIds = reply.body.gameId;
                this.IsChips = reply.body.isChips;
                this.NewIconGameIds = reply.body.newIconGameId;
                this.CenterGameId = reply.body.centerGameId;
                // The logo URL and chips flag are saved in PlayerPrefs so they survive a restart;
                // IsChips is stored as the KeyWord yes/no integers.
                PlayerPrefs.SetString(KeyWord.LOGO_URL_KEY, reply.body.logoUrl);
                PlayerPrefs.SetInt(KeyWord.IS_CHIPS_KEY, this.IsChips ? KeyWord.IS_CHIPS_YES : KeyWord.IS_CHIPS_NO);
            }
            else
            {
                #region 处理登录失败

                //回到loading界面
                UIManager.Close(UIManager.UI_LOCK_PAGE);

                //打开消息确认框
                GameObject page = UIManager.Show(UIManager.GetMessageBoxPanelName(), false);
                if (page != null)
                {
                    UIMessageBoxPage messageBox = page.GetComponent<UIMessageBoxPage>();
                    if (messageBox != null)
                    {
                        // Only this error string leads to the update prompt. The URL is stored
                        // because the message box callback reads it later.
                        if (reply.body.errmsg == "329")
                        {
                            UnityEngine.Debug.LogError("loginRes.body.updateUrl:" + reply.body.updateUrl);
                            this.updateUrl = reply.body.updateUrl;
                            messageBox.InitMessageBox(MessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetString(LobbyTextKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetString(LobbyTextKey.KEY_VERSION_IS_OLD), new MessageBoxCallback(this.OnUpdateConfirm));
                        }
                        else
                        {
                            //失败界面
                            UIManager.Close(UIManager.GetMessageBoxPanelName());
                            //提示服务器返回的错误信息
                            GameManager.ShowMessageTips(reply.body.errmsg, GameManager.MessageType.enType_Box, string.Empty);
                        }
                    }
                }

                #endregion

                UnityEngine.Debug.LogError("Login Account Failed !!! Error Msg : " + reply.body.errmsg);
            }
        }
    }

    /// <summary>
    /// Closes the box and opens the stored update URL, which stays the empty string unless a "329"
    /// failure stored one.
    /// </summary>
    private void OnUpdateConfirm(UIEventType box)
    {
        UIManager.Close(UIManager.GetMessageBoxPanelName());
        Application.OpenURL(this.updateUrl);
    }

    #endregion

    #region 获取游戏列表 CMD -> 8
    /// <summary>
    /// Handles the game list reply and decides where the player goes next. If the cashier is
    /// hidden, or the app is the live id on a platform other than Windows, it enters the selected
    /// game when LobbyManager has one and otherwise goes home. In all other cases, chips accounts
    /// and skins 5, 6, 11, 12, 15 and 16 go home, and the rest get the announcement page. The wait
    /// mask closes even for a null message, but the lock page closes only when the reply parses.
    /// </summary>
    private void OnGameListAck(NetMsg msg)
    {
        UIManager.Close(UIManager.UI_WAIT_MASK);
        if (msg != null)
        {
            ClientProto.SC_CMD_GAMELIST reply = JsonUtility.FromJson<ClientProto.SC_CMD_GAMELIST>(msg.json);
            if (reply != null)
            {
                UIManager.Close(UIManager.UI_LOCK_PAGE);
                this.mGameListBody = reply.body;

                if (!this.IsShowCashier())
                {
                    if (LMMonoSingleton<LobbyManager>.GetInstance().GetSelectGame() != null)
                    {
                        GameStateManager.ChangeState("CStateGame", false);
                    }
                    else
                    {
                        LMMonoSingleton<LoginManager>.GetInstance().EnterHome();
                        return;
                    }
                }
                else
                {
                    if (
                        UnityEngine.Application.identifier == LoginManager.NORMAL_APP_LIVE_ID &&
                        UnityEngine.Application.platform != RuntimePlatform.WindowsPlayer
                        )
                    {
                        if (LMMonoSingleton<LobbyManager>.GetInstance().GetSelectGame() != null)
                        {
                            GameStateManager.ChangeState("CStateGame", false);
                        }
                        else
                        {
                            LMMonoSingleton<LoginManager>.GetInstance().EnterHome();
                            return;
                        }
                    }
                    else
                    {
                        if (this.IsChips
                            || LoginManager.IsHuanpi12()
                            || LoginManager.IsHuanpi11()
                            || LoginManager.IsHuanpi5()
                            || LoginManager.IsHuanpi6()
                            || LoginManager.IsHuanpi15()
                            || LoginManager.IsHuanpi16()
                            )
                        {
                            LMMonoSingleton<LoginManager>.GetInstance().EnterHome();
                            return;
                        }
                        else
                        {
                            this.ShowAnnouncement(null);
                        }
                    }
                }
            }
            else
            {
                UnityEngine.Debug.LogError("Actor is not create !!!");
            }
        }
    }

    #endregion

    #region 获取服务器列表
    /// <summary>
    /// Only caches the body for GetServerListBody; a null parse leaves the previous list in place.
    /// </summary>
    private void OnServerListAck(NetMsg msg)
    {
        if (msg != null)
        {
            ClientProto.SC_CMD_SERVERLIST reply = JsonUtility.FromJson<ClientProto.SC_CMD_SERVERLIST>(msg.json);
            if (reply != null)
            {
                this.mServerListBody = reply.body;
            }
            else
            {
                UnityEngine.Debug.LogError("Actor is not create !!!");
            }
        }
    }

    #endregion

    #region 查询当前所在固定房间 CMD -> 46
    /// <summary>
    /// Reply to QueryCurrentFixRoom, which EnterHome sends. When the server reports the player is
    /// still in a room, it asks LobbyManager to re-enter that room with -1L as the third argument.
    /// Both overlays close first, so a null or negative reply leaves the player where they are.
    /// </summary>
    private void OnQueryCurrentFixRoomAck(NetMsg msg)
    {
        UIManager.Close(UIManager.UI_WAIT_MASK);
        UIManager.Close(UIManager.UI_LOCK_PAGE);
        if (msg != null)
        {
            ClientProto.SC_CMD_QUERY_CURRENTFIXROOM reply = JsonUtility.FromJson<ClientProto.SC_CMD_QUERY_CURRENTFIXROOM>(msg.json);
            if (reply != null && reply.body != null && reply.body.isInRoom)
            {
                string gameid = reply.body.gameid;
                string roomid = reply.body.roomid;
                LMMonoSingleton<LobbyManager>.GetInstance().RequestEnterRoom(gameid, roomid, -1L);
            }
        }
    }

    #endregion

    #region 余额变化
    private void OnAssetChangeAck(NetMsg msg)
    {
    }
    #endregion

    #region 获取Game Ads完成
    /// <summary>
    /// Sets isGetAdUrl to true for any non-null message, whether or not an ad is shown. The ad page
    /// opens only when isShow is set and url is non-empty.
    /// </summary>
    private void OnGetUrlAdAck(NetMsg msg)
    {
        UIManager.Close(UIManager.UI_WAIT_MASK);
        if (msg != null)
        {
            ClientProto.SC_GET_URL_AD reply = JsonUtility.FromJson<ClientProto.SC_GET_URL_AD>(msg.json);
            LoginManager.isGetAdUrl = true;
            if (reply.isShow && reply.url != null && reply.url != string.Empty)
            {
                GameObject page = UIManager.Show(UIManager.UI_URL_ADS, false);
                if (page != null)
                {
                    page.GetComponent<UIUrlAds>().ShowAd(reply.url);
                }
            }
        }
    }
    #endregion
    #endregion

    #region 指令发送

    #region 注册请求 ->  2
    //通过Account注册账户
    public void RegisterAccount(string account, string password, string email, string phone)
    {
        //锁屏
        UIManager.Show(UIManager.UI_LOCK_PAGE, false);

        // Cached so OnRegisterAck can save them and log in with them; Init clears them.
        this.registerAccount = account;
        this.registerPassword = password;

        ClientProto.CS_CMD_REGISTER request = new ClientProto.CS_CMD_REGISTER();
        request.cmd = (int)MsgDef.CMD_REGISTER;
        request.body = new ClientProto.CS_CMD_REGISTER_body();
        request.body.account = account;
        request.body.password = password;
        request.body.email = email;
        request.body.phone = phone;
        request.body.website = LoginManager.isDownLoadFromWebSite;
        // Windows builds send the first normal app id instead of Application.identifier;
        // LoginAccount and RequestUrlAd use the same rule.
        request.body.appid = ((Application.platform == RuntimePlatform.WindowsPlayer) ? LoginManager.NORMAL_APP_ID[0] : Application.identifier);
        request.body.version = LoginManager.version;
        request.body.media = "android";
        request.body.language = UIDropDown.GetLanguage();
        string data = JsonUtility.ToJson(request);
        NetworkManager.Send(data, false);
    }

    #endregion

    #region 登录Account  CMD -> 1
    //通过Account登录账户
    public void LoginAccount(string account, string password, bool isLoginTwice = false)
    {
        // The selected game is cleared next, so the later OnGameListAck sends the player home or
        // to the announcement page, unless a game is selected before that reply arrives.
        UnityEngine.Debug.LogError("APPiD:" + Application.identifier);
        //清空界面缓存
        LMMonoSingleton<LobbyManager>.GetInstance().SetSelectGame(null);

        //锁屏
        UIManager.Show(UIManager.UI_LOCK_PAGE, false);
        ClientProto.CS_CMD_LOGIN request = new ClientProto.CS_CMD_LOGIN();
        request.cmd = (int)MsgDef.CMD_LOGIN;
        request.body = new ClientProto.CS_CMD_LOGIN_body();
        request.body.account = account;
        request.body.password = password;
        request.body.version = LoginManager.version;
        // Defaults to false and is forwarded unchanged.
        request.body.isLoginTwice = isLoginTwice;
        request.body.deviceToken = Boot.GetInstance().GetDeviceToken();
        request.body.appId = ((Application.platform == RuntimePlatform.WindowsPlayer) ? LoginManager.NORMAL_APP_ID[0] : Application.identifier);
        request.body.website = LoginManager.isDownLoadFromWebSite;
        request.body.media = "android";
        request.body.language = UIDropDown.GetLanguage();
        UnityEngine.Debug.LogError("loginReq.body.deviceToken:" + request.body.deviceToken);
        string data = JsonUtility.ToJson(request);
        NetworkManager.Send(data, false);
    }

    #endregion

    #region 查询当前所在固定房间 CMD -> 46
    //查询当前所在固定房间
    public void QueryCurrentFixRoom(string gameId)
    {
        //触发锁屏
        UIManager.Show(UIManager.UI_LOCK_PAGE, false);

        // The lock shown above is closed by OnQueryCurrentFixRoomAck, together with the wait mask.
        ClientProto.CS_CMD_QUERY_CURRENTFIXROOM request = new ClientProto.CS_CMD_QUERY_CURRENTFIXROOM();
        request.cmd = (int)MsgDef.CMD_QUERY_CURRENTFIXROOM;
        request.body = new ClientProto.CS_CMD_QUERY_CURRENTFIXROOM_body();
        request.body.gameid = gameId;
        string data = JsonUtility.ToJson(request);
        NetworkManager.Send(data, false);
    }

    #endregion

    #region 修改语言 CMD -> 102
    /// <summary>
    /// Sends the language currently chosen in UIDropDown; no reply handler for this command is
    /// registered in RegisterNetHandlers.
    /// </summary>
    public void SendLanguageChoose()
    {
        //发送修改语言请求
        ClientProto.CS_LANGUAGE_CHOOSE request = new ClientProto.CS_LANGUAGE_CHOOSE();
        request.cmd = (int)MsgDef.CMD_LANGUAGE_CHOOSE;
        request.language = UIDropDown.GetLanguage();
        string data = JsonUtility.ToJson(request);
        NetworkManager.Send(data, false);
    }
    #endregion

    #region 请求Game Ads

    /// <summary>
    /// Clears the selected game and shows the wait mask, which OnGetUrlAdAck closes when the reply
    /// arrives.
    /// </summary>
    public void RequestUrlAd()
    {
        LMMonoSingleton<LobbyManager>.GetInstance().SetSelectGame(null);
        UIManager.Show(UIManager.UI_WAIT_MASK, false);
        ClientProto.CS_GET_URL_AD request = new ClientProto.CS_GET_URL_AD();
        request.appId = ((Application.platform == RuntimePlatform.WindowsPlayer) ? LoginManager.NORMAL_APP_ID[0] : Application.identifier);
        request.cmd = (int)MsgDef.CMD_GET_URL_AD;
        string data = JsonUtility.ToJson(request);
        NetworkManager.Send(data, false);
    }
    #endregion

    #endregion

    #region 公共接口

    #region getter&setter
    //设置背景音乐和音效片段
    public void SetAudioClips(AudioClip bgMusic, AudioClip soundEffect)
    {
        this.BgMusicClip = bgMusic;
        this.SoundEffectClip = soundEffect;
    }
    #region indexer

    /// <summary>
    /// Writes into mAccountBaseInfo, which is null after Init until a successful login, so this
    /// needs a prior login.
    /// </summary>
    public void SetAllCoin(long coin)
    {
        UnityEngine.Debug.LogError("SetAllCoin:" + coin);
        this.mAccountBaseInfo.coin = coin;
    }
    public ClientProto.SC_CMD_GAMELIST_body GetGameListBody()
    {
        return this.mGameListBody;
    }
    public ClientProto.SC_CMD_SERVERLIST_body GetServerListBody()
    {
        return this.mServerListBody;
    }
    public ClientProto.AccountBaseInfo GetAccountBaseInfo()
    {
        return this.mAccountBaseInfo;
    }
    public bool IsShowChatGame5()
    {
        return this.isShowChatGame5;
    }
    /// <summary>
    /// Reading CurrentHuanpi first forces detection, which fills appPackageName before it is
    /// returned.
    /// </summary>
    public string AppPackageName
    {
        get
        {
            if (LoginManager.CurrentHuanpi != LoginManager.HuanpiType.None)
            {
                return LoginManager.appPackageName;
            }
            return string.Empty;
        }
    }
    public bool IsCopySkin
    {
        get { return LoginManager.IsHuanpi11Copy(); }
    }
    public bool CanShowCashier()
    {
        if (this.isShowCashier && this.IsCopySkin)
        {
            return true;
        }
        return this.isShowCashier;
    }
    public bool IsShowChat()
    {
        return this.isShowChat;
    }

    /// <summary>
    /// True for values 1 through 25, exactly the HuanpiType values a reskin-group match can
    /// produce, including Huanpi_11_COPY.
    /// </summary>
    public bool IsReskin
    {
        get { return 1 <= (int)LoginManager.CurrentHuanpi && (int)LoginManager.CurrentHuanpi < 26; }
    }
    #endregion
    #endregion
    #endregion

    #region 检测

    /// <summary>
    /// Predicate for Array.FindIndex: splits one comma-separated group and reports whether any id
    /// in it compares equal to Application.identifier.
    /// </summary>
    private static bool MatchesIdentifier(string packageIds)
    {
        string[] ids = packageIds.Split(new char[]
        {
            ','
        });
        if (ids == null)
        {
            return false;
        }
        for (int i = 0; i < ids.Length; i++)
        {
            if (ids[i].CompareTo(Application.identifier) == 0)
            {
                return true;
            }
        }
        return false;
    }

    #endregion

    /// <summary>
    /// On regaining focus, shows the wait mask if more than 200 seconds have passed since the last
    /// Update and the current state is not CStateLogin. For example, focusTime 100 and a resume at
    /// 350 gives 250, which triggers the mask. The initial focusTime of -1 skips the check before
    /// the first Update.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        Debug.LogError("applicationFocus:" + hasFocus + ":" + this.focusTime + ":" + Time.realtimeSinceStartup);
        if (hasFocus)
        {
            if (this.focusTime > 0 && (Time.realtimeSinceStartup - this.focusTime > 200) && GameStateManager.GetCurState() != "CStateLogin")
            {
                UIManager.Show(UIManager.UI_WAIT_MASK, false);
            }
        }
    }

    /// <summary>
    /// Marks the game as in home with the default function, switches to CStateHome and then queries
    /// the fixed room for game id "4"; the reply may move the player back into a room.
    /// </summary>
    public void EnterHome()
    {
        LMMonoSingleton<GameManager>.GetInstance().SetIsInHome(true);
        LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(FuncType.enFunc_Default);
        GameStateManager.ChangeState("CStateHome", false);
        LMMonoSingleton<LoginManager>.GetInstance().QueryCurrentFixRoom("4");
    }

    /// <summary>
    /// Called with null from OnGameListAck; the content is passed to the page's GetLuaMsg as it is.
    /// </summary>
    private void ShowAnnouncement(string content)
    {
        GameObject page = UIManager.Show(UIManager.UI_ANNOUNCEMENT, false);
        if (page != null)
        {
            UIAnnouncementPage announcementPage = page.GetComponent<UIAnnouncementPage>();
            if (announcementPage != null)
            {
                announcementPage.GetLuaMsg(content);
            }
        }
    }
}
