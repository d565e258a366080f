/*
 * Drives the login flow end to end against a socket server that each test opens. Start boots the
 * program, points the first config address at that server and activates the login screen. Each
 * test then calls LoginManager and answers with JSON replies, reads what the client wrote through
 * Sent, and checks which pages are up with Showing. The constructor registers every page the flow
 * can open. Dispose puts back the static default port that Start overwrites.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using ClientProto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The login flow as the example runs it: the pages, Boot and the login screen, connected to a
	/// server socket of the test's own; replies reach the handlers LoginManager.Init registered.
	/// </summary>
	public class LoginTests : EngineTest, IDisposable
	{
		/// <summary>
		/// Captured when the test object is made, before Start replaces NetworkManager.DefaultPort,
		/// so Dispose can restore the static and the next test does not inherit this test's port.
		/// </summary>
		private readonly int mDefaultPort = NetworkManager.DefaultPort;

		/// <summary>
		/// Writer on the server side of the accepted connection; only the first test writes through
		/// it directly, the others answer through Reply.
		/// </summary>
		private StreamWriter mToClient;

		/// <summary>
		/// Login screen made in Start; held so its clip fields can be set before it becomes active.
		/// </summary>
		private UILogin mLogin;

		public LoginTests()
		{
			// Each page the flow may open is registered under the name UIManager shows it by; the
			// plain Transform ones are pages whose tests only check that they show or hide.
			Page<UILoginPage>(UIManager.UI_LOGIN_BTN);
			Page<UIMessageBoxPage>(UIManager.GetMessageBoxPanelName());
			Page<UITipsPage>(UIManager.GetTipsPanelName());
			Page<UIAnnouncementPage>(UIManager.UI_ANNOUNCEMENT);
			Page<UIUrlAds>(UIManager.UI_URL_ADS);
			Page<UITutorialPage>(UIManager.UI_PAGE);
			Page<Transform>(UIManager.UI_LOCK_PAGE);
			Page<Transform>(UIManager.UI_REGISTER_PAGE);
			Page<Transform>(UIManager.UI_WAIT_MASK);
			Page<UILobby>(UIManager.UI_LOBBY);
		}

		/// <summary>
		/// Declared with new, and IDisposable is listed on this class, so disposing through the
		/// interface reaches this method, which restores the port before the base cleanup runs.
		/// </summary>
		public new void Dispose()
		{
			NetworkManager.DefaultPort = this.mDefaultPort;
			base.Dispose();
		}

		/// <summary>
		/// Boots with the first config address set to ip and this test's server, runs the first frame
		/// and accepts the program's connection.
		/// </summary>
		private void Start(string ip = "127.0.0.1", AudioClip lobby = null, AudioClip game = null)
		{
			// Boot is made before anything else, so it already exists when the callback and the
			// login screen's first frame run.
			Boot.GetInstance();
			// The callback gets the server's port before the program connects: the config entry
			// and the default port are set first, and only then is the login screen activated and
			// stepped, so that first frame connects here and the accept can complete.
			NetworkStream stream = this.Server(port =>
			{
				IPData address = GameManager.GetInstance().GetJsonData().ip_data[0];
				address.ip = ip;
				address.port = port;
				NetworkManager.DefaultPort = port;
				this.mLogin = Make<UILogin>("UILogin");
				// The clips are set by field name while the screen is still inactive, so they are
				// in place when it starts; the first test checks that they reach LoginManager.
				Set(this.mLogin, "mLobbyBGMClip", lobby);
				Set(this.mLogin, "mGameBGMClip", game);
				this.mLogin.gameObject.SetActive(true);
				Engine.Step();
			});
			this.mToClient = new StreamWriter(stream);
			// AutoFlush makes each WriteLine reach the client at once instead of waiting in the
			// writer's buffer.
			this.mToClient.AutoFlush = true;
		}

		/// <summary>
		/// GameObject.Find returns only active objects, and the leading slash makes the name a path
		/// from a root object, so a page counts as showing only while it is active at the scene
		/// root.
		/// </summary>
		private static bool Showing(string id)
		{
			return GameObject.Find("/" + id) != null;
		}

		/// <summary>
		/// Game list reply with a single entry; the tests that send it expect the lobby to query
		/// game id 4 afterwards.
		/// </summary>
		private const string GAME_LIST = "{\"cmd\":8,\"body\":{\"gamelist\":[{\"name\":\"Game4\"}]}}";

		/// <summary>
		/// bool.ToString gives True or False, lowered here to JSON literals, so LoggedIn(true,
		/// false) sends isShowCashier true and isChips false.
		/// </summary>
		private static void LoggedIn(bool cashier, bool chips)
		{
			Reply("{\"cmd\":1,\"body\":{\"result\":true,\"data\":{\"id\":\"7\"},\"isShowCashier\":" + cashier.ToString().ToLower() + ",\"isChips\":" + chips.ToString().ToLower() + "}}");
		}

		[Fact]
		public void StartSetsClipsMutesMusicShowsTestModeAndConnects()
		{
			AudioClip lobby = Resources.Load<AudioClip>("lobby");
			AudioClip game = Resources.Load<AudioClip>("game");
			this.Start("127.0.0.1", lobby, game);
			Assert.Same(lobby, LoginManager.GetInstance().BgMusicClip);
			Assert.Same(game, LoginManager.GetInstance().SoundEffectClip);
			// With no music setting saved, the first AudioSource under SoundManager starts muted;
			// the next test saves 1 and sees it unmuted.
			Assert.True(SoundManager.GetInstance().GetComponentsInChildren<AudioSource>()[0].mute);
			// With the loopback address the label reads Test Mode; with an empty ip it stays
			// empty.
			Assert.Equal("Test Mode", Text("UILogin/showTestWord"));
			Assert.True(Showing(UIManager.UI_LOGIN_BTN));

			// Written straight to the socket rather than through Reply, this answer arrives
			// asynchronously. The loop therefore sleeps 10 ms and steps a frame until the account
			// appears, giving up after 500 rounds, about five seconds.
			this.mToClient.WriteLine("{\"cmd\":1,\"body\":{\"result\":true,\"data\":{\"id\":\"7\",\"coin\":900}}}");
			for (int i = 0; i < 500 && LoginManager.GetInstance().GetAccountBaseInfo() == null; i++)
			{
				Thread.Sleep(10);
				Engine.Step();
			}
			Assert.Equal(900, LoginManager.GetInstance().GetAccountBaseInfo().coin);
		}

		[Fact]
		public void StartWithMusicOnAndNoIpUsesTheDefaultServer()
		{
			PlayerPrefs.SetInt(KeyWord.CONFIG_MUSIC_KEY, 1);
			this.Start(string.Empty);
			Assert.False(SoundManager.GetInstance().GetComponentsInChildren<AudioSource>()[0].mute);
			Assert.Equal(string.Empty, Text("UILogin/showTestWord"));
		}

		[Fact]
		public void LoginSendsTheRequestAndSuccessStoresTheAccountAndFlags()
		{
			this.Start();
			LoginManager.GetInstance().LoginAccount("alice", "pw", false);
			// The lock page goes up as soon as the request is sent; the failure test shows that a
			// reply takes it down again.
			Assert.True(Showing(UIManager.UI_LOCK_PAGE));
			CS_CMD_LOGIN request = this.Sent<CS_CMD_LOGIN>();
			Assert.Equal(1, request.cmd);
			Assert.Equal("alice", request.body.account);
			Assert.Equal("pw", request.body.password);
			Assert.Equal(219, request.body.version);
			Assert.Equal(Boot.GetInstance().GetDeviceToken(), request.body.deviceToken);
			Assert.Equal("en", request.body.language);

			// One success reply fills every login flag: the account, the chat and cashier
			// switches, the game id lists and the download base on LoginManager, plus the logo
			// address and chips flag saved in PlayerPrefs.
			Reply("{\"cmd\":1,\"body\":{\"result\":true,\"gameDownloadUrlBase\":\"http://dl\",\"data\":{\"id\":\"7\",\"coin\":900},\"isShowCashier\":false,\"isShowChat\":true,\"isShowChat_game5\":true," +
				"\"gameId\":[4,6],\"isChips\":true,\"newIconGameId\":[6],\"centerGameId\":6,\"logoUrl\":\"http://logo\"}}");
			LoginManager login = LoginManager.GetInstance();
			Assert.Equal("7", login.GetAccountBaseInfo().id);
			Assert.False(login.IsShowCashier());
			Assert.True(login.IsShowChat() && login.IsShowChatGame5() && login.IsChips);
			Assert.Equal(new[] { 4, 6 }, login.GameIds);
			Assert.Equal(new[] { 6 }, login.NewIconGameIds);
			Assert.Equal(6, login.CenterGameId);
			Assert.Equal("http://dl", login.GameDownloadUrlBase);
			Assert.Equal("http://logo", PlayerPrefs.GetString(KeyWord.LOGO_URL_KEY));
			Assert.Equal(KeyWord.IS_CHIPS_YES, PlayerPrefs.GetInt(KeyWord.IS_CHIPS_KEY));
		}

		[Fact]
		public void RegisterSuccessShowsTheTipSavesTheAccountAndLogsIn()
		{
			this.Start();
			LoginManager.GetInstance().RegisterAccount("bob", "pw2", "b@x.org", "555");
			Assert.True(Showing(UIManager.UI_LOCK_PAGE));
			CS_CMD_REGISTER request = this.Sent<CS_CMD_REGISTER>();
			Assert.Equal(2, request.cmd);
			Assert.Equal("b@x.org", request.body.email);
			Assert.Equal("555", request.body.phone);

			// A successful register reply alone saves the account and password, fills the login
			// page's account text and sends a login with the same credentials.
			Reply("{\"cmd\":2,\"body\":{\"result\":true}}");
			Assert.Equal("Register success", Text(UIManager.GetTipsPanelName() + "/mTipsText"));
			Assert.Equal("bob", PlayerPrefs.GetString(KeyWord.ACCOUNT_KEY));
			Assert.Equal("pw2", PlayerPrefs.GetString(KeyWord.PASSWORD_KEY));
			Assert.Equal("bob", Text(UIManager.UI_LOGIN_BTN + "/mAccountText"));
			CS_CMD_LOGIN login = this.Sent<CS_CMD_LOGIN>();
			Assert.Equal("bob", login.body.account);
			Assert.Equal("pw2", login.body.password);
			// The tip hides after about a second, so 1.1 s of frames is enough to see it gone.
			Engine.Run(1.1f);
			Assert.False(Showing(UIManager.GetTipsPanelName()));
		}

		[Fact]
		public void FailedRegisterAndLoginShowTheServersMessage()
		{
			this.Start();
			LoginManager.GetInstance().RegisterAccount("bob", "pw2", string.Empty, string.Empty);
			Reply("{\"cmd\":2,\"body\":{\"result\":false,\"errmsg\":\"name taken\"}}");
			// A failed reply also drops the lock page, and the box shows the server's errmsg as
			// sent.
			Assert.False(Showing(UIManager.UI_LOCK_PAGE));
			Assert.Equal("name taken", Text(UIManager.GetMessageBoxPanelName() + "/mContentText"));
			// GetString with a null default returns null only when the key was never written, so
			// this proves the failed register saved no account.
			Assert.Null(PlayerPrefs.GetString(KeyWord.ACCOUNT_KEY, null));
			// The box is closed before the login, so the next message check reads a box opened by
			// the login failure.
			Click(UIManager.GetMessageBoxPanelName() + "/mOkButton");

			LoginManager.GetInstance().LoginAccount("bob", "bad", false);
			Reply("{\"cmd\":1,\"body\":{\"result\":false,\"errmsg\":\"wrong password\"}}");
			Assert.False(Showing(UIManager.UI_LOCK_PAGE));
			Assert.Equal("wrong password", Text(UIManager.GetMessageBoxPanelName() + "/mContentText"));
			Assert.Null(LoginManager.GetInstance().GetAccountBaseInfo());
		}

		[Fact]
		public void OldVersionOpensTheUpdateBoxWhoseOkOpensTheUpdateAddress()
		{
			this.Start();
			// No request comes first; a login reply with this errmsg and an updateUrl arrives on
			// its own, and the box shows fixed notice text rather than the errmsg.
			Reply("{\"cmd\":1,\"body\":{\"result\":false,\"errmsg\":\"329\",\"updateUrl\":\"http://update/new\"}}");
			Assert.Equal("Notice", Text(UIManager.GetMessageBoxPanelName() + "/mTitleText"));
			Assert.Equal("Your version is too old.\nPlease update to the new version.", Text(UIManager.GetMessageBoxPanelName() + "/mContentText"));
			// Printed runs the click and returns what it logged; OK logs an OpenURL with the
			// reply's updateUrl and closes the box.
			Assert.Contains("OpenURL http://update/new", Printed(() => Click(UIManager.GetMessageBoxPanelName() + "/mOkButton")));
			Assert.False(Showing(UIManager.GetMessageBoxPanelName()));
		}

		[Fact]
		public void GameListWithoutCashierShowsTheLobbyWhoseRoomReplyEntersTheRoomAndClosesIt()
		{
			this.Start();
			// With neither cashier nor chips, the game list opens the home state and the lobby,
			// and the lock page stays up while the client asks which room it is in.
			LoggedIn(false, false);
			Reply(GAME_LIST);
			Assert.Equal("Game4", LoginManager.GetInstance().GetGameListBody().gamelist[0].name);
			Assert.Equal("CStateHome", GameStateManager.GetCurState());
			Assert.True(Showing(UIManager.UI_LOBBY));
			Assert.True(Showing(UIManager.UI_LOCK_PAGE));
			Assert.Equal("4", this.Sent<CS_CMD_QUERY_CURRENTFIXROOM>().body.gameid);

			// isInRoom true makes the client enter room 12 at once, and the lock page comes down
			// with this answer.
			Reply("{\"cmd\":46,\"body\":{\"isInRoom\":true,\"gameid\":\"4\",\"roomid\":\"12\"}}");
			Assert.False(Showing(UIManager.UI_LOCK_PAGE));
			CS_CMD_ROOM_ENTER enter = this.Sent<CS_CMD_ROOM_ENTER>();
			Assert.Equal((int)MsgDef.CMD_ROOM_ENTER, enter.cmd);
			Assert.Equal("12", enter.body.roomid);
			Assert.Equal(-1L, enter.body.coin);

			// The room-enter answer switches the state to CStateGame and closes the lobby.
			Reply("{\"cmd\":31,\"body\":{\"gameid\":\"4\",\"roomid\":\"12\"}}");
			Assert.Equal("CStateGame", GameStateManager.GetCurState());
			Assert.False(Showing(UIManager.UI_LOBBY));
		}

		[Fact]
		public void GameListGoesToTheSelectedGameHomeForChipsOrTheAnnouncement()
		{
			this.Start();
			LoggedIn(false, false);
			// With a selected game set, the game list goes straight to CStateGame; the selection
			// is set back to null before the next reply so the later branches are reached.
			LobbyManager.GetInstance().SetSelectGame(new SC_CMD_ROOM_ENTER_body());
			Reply(GAME_LIST);
			Assert.Equal("CStateGame", GameStateManager.GetCurState());

			LobbyManager.GetInstance().SetSelectGame(null);
			// Cashier and chips both on: home state plus the current-room query, cmd 46.
			LoggedIn(true, true);
			Reply(GAME_LIST);
			Assert.Equal("CStateHome", GameStateManager.GetCurState());
			Assert.Equal(46, this.Sent<CS_CMD_QUERY_CURRENTFIXROOM>().cmd);

			// Cashier on and chips off: the announcement page opens and the rules request goes out
			// with isRules true.
			LoggedIn(true, false);
			Reply(GAME_LIST);
			Assert.True(Showing(UIManager.UI_ANNOUNCEMENT));
			Assert.True(this.Sent<CS_CMD_RULES_NEWS>().body.isRules);
		}

		[Fact]
		public void ServerListUrlAdAndLanguageChoice()
		{
			this.Start();
			Reply("{\"cmd\":9,\"body\":{}}");
			Assert.NotNull(LoginManager.GetInstance().GetServerListBody());

			// isGetAdUrl is static, so it is set to false here to start from a known value before
			// the request.
			LoginManager.isGetAdUrl = false;
			LoginManager.GetInstance().RequestUrlAd();
			Assert.True(Showing(UIManager.UI_WAIT_MASK));
			CS_GET_URL_AD request = this.Sent<CS_GET_URL_AD>();
			Assert.Equal(83, request.cmd);
			Assert.Equal(Application.identifier, request.appId);
			// An answer with isShow false only sets the flag and drops the wait mask; the ad page
			// opens only for isShow true, holding the url.
			Reply("{\"cmd\":83,\"isShow\":false,\"url\":\"http://ad\"}");
			Assert.True(LoginManager.isGetAdUrl);
			Assert.False(Showing(UIManager.UI_WAIT_MASK) || Showing(UIManager.UI_URL_ADS));
			Reply("{\"cmd\":83,\"isShow\":true,\"url\":\"http://ad\"}");
			Assert.Equal("http://ad", GameObject.Find(UIManager.UI_URL_ADS).GetComponent<UIUrlAds>().mUrl);

			LoginManager.GetInstance().SendLanguageChoose();
			CS_LANGUAGE_CHOOSE language = this.Sent<CS_LANGUAGE_CHOOSE>();
			Assert.Equal(102, language.cmd);
			Assert.Equal("en", language.language);
		}

		/// <summary>
		/// Reaches the announcement the same way as the cashier-without-chips branch, then checks
		/// that the wait mask is up and neither button shows while the rules are awaited.
		/// </summary>
		private void Announcement()
		{
			LoggedIn(true, false);
			Reply(GAME_LIST);
			Assert.True(this.Sent<CS_CMD_RULES_NEWS>().body.isRules);
			Assert.True(Showing(UIManager.UI_WAIT_MASK));
			Assert.False(Showing(UIManager.UI_ANNOUNCEMENT + "/mYesButton") || Showing(UIManager.UI_ANNOUNCEMENT + "/mCloseButton"));
		}

		[Fact]
		public void AnnouncementShowsTheRulesAndYesEntersHome()
		{
			this.Start();
			this.Announcement();
			Reply("{\"cmd\":66,\"body\":{\"result\":true,\"isRules\":true,\"content\":\"Be kind.\"}}");
			Assert.False(Showing(UIManager.UI_WAIT_MASK));
			Assert.Equal("Be kind.", Text(UIManager.UI_ANNOUNCEMENT + "/mContentText"));
			// Once the rules have arrived, six seconds pass without the close button appearing;
			// only the yes button leads on.
			Engine.Run(6f);
			Assert.False(Showing(UIManager.UI_ANNOUNCEMENT + "/mCloseButton"));

			// Yes closes the page, enters the home state and sends the current-room query;
			// isInRoom false then just takes the masks down.
			Click(UIManager.UI_ANNOUNCEMENT + "/mYesButton");
			Assert.False(Showing(UIManager.UI_ANNOUNCEMENT));
			Assert.Equal("CStateHome", GameStateManager.GetCurState());
			Assert.Equal("4", this.Sent<CS_CMD_QUERY_CURRENTFIXROOM>().body.gameid);
			Reply("{\"cmd\":46,\"body\":{\"isInRoom\":false}}");
			Assert.False(Showing(UIManager.UI_WAIT_MASK) || Showing(UIManager.UI_LOCK_PAGE));
		}

		[Fact]
		public void AnnouncementShowsCloseAfterFiveSecondsOrAtOnceOnFailure()
		{
			this.Start();
			this.Announcement();
			// With no rules reply, the close button appears somewhere between 4.9 and 5.1 seconds.
			Engine.Run(4.9f);
			Assert.False(Showing(UIManager.UI_ANNOUNCEMENT + "/mCloseButton"));
			Engine.Run(0.2f);
			Click(UIManager.UI_ANNOUNCEMENT + "/mCloseButton");
			Assert.False(Showing(UIManager.UI_ANNOUNCEMENT));

			// A second pass on the same client: a failed rules reply shows the close button at
			// once and never the yes button.
			this.Announcement();
			Reply("{\"cmd\":66,\"body\":{\"result\":false}}");
			Assert.True(Showing(UIManager.UI_ANNOUNCEMENT + "/mCloseButton"));
			Assert.False(Showing(UIManager.UI_ANNOUNCEMENT + "/mYesButton"));
		}

		[Fact]
		public void TutorialBackClosesThePageAndPlayOpensTheTutorialAddress()
		{
			// No Start here; the tutorial page is shown directly through UIManager.
			UIManager.Show(UIManager.UI_PAGE, false);
			// Play logs an OpenURL entry and leaves the page up; only back closes it.
			Assert.Contains("OpenURL https://youtu.be/", Printed(() => Click(UIManager.UI_PAGE + "/mPlayButton")));
			Assert.True(Showing(UIManager.UI_PAGE));
			Click(UIManager.UI_PAGE + "/mBackButton");
			Assert.False(Showing(UIManager.UI_PAGE));
		}
	}
}
