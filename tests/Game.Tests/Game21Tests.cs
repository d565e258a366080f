/*
 * Drives the game-21 table end to end. The first Enter starts a test server, signs in the player
 * "me" with 1000 coins, and builds and registers the table prefab and the pages it opens. Every
 * Enter then hands the program a room-enter reply and keeps UIGame21Root.Instance in mRoot.
 * Because Root returns mRoot, the paths given to Find, Text, Shown and Click resolve below the
 * table. Each test presses buttons, checks the lines sent with AssertSent and Sent, answers with
 * Reply, and advances the clock with Engine.Run before checking texts, shown objects and states.
 */
using BirdsPartyProto;
using ClientProto;
using Game21;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class Game21Tests : EngineTest
	{
		/// <summary>
		/// Null until the first Enter, which is what makes Enter do its one-time setup; later
		/// Enters in the same test reuse that server, account and prefab.
		/// </summary>
		private UIGame21Root mRoot;

		protected override Component Root
		{
			get { return this.mRoot; }
		}

		/// <summary>
		/// Bets 1, 3 and 5 with the middle one chosen, so the tests expect the bet text "3" and the
		/// third bet item "5"; logicSeq 5 is the sequence the replies below copy from
		/// mRoot.LogicSeq, and stage 1 expects symbol 7 with 4 of 10 collected, shown as "4/10".
		/// </summary>
		private static TableInfo Table(int playerState = 2)
		{
			return new TableInfo { logicSeq = 5, roomType = 2, betCnt = 3, betArry = new[] { 1, 3, 5 }, gameStatus = Game21GameState.enGameState_In_CommonGame, gameUniqueId = "G100", playerState = playerState, stageInfo = new StageInfo { curStage = 1, curStageSymbol = 7, curStageSymbolCnt = 4, curStageSymbolTotal = 10 } };
		}

		/// <summary>
		/// The room-enter reply for the table, as the server sends it; the table starts on the first.
		/// </summary>
		private void Enter(TableInfo table, string seatId = "me", bool reconnect = false)
		{
			// The table goes in as a json string inside fixRoomPrivate. The one member's id is
			// compared by the tests with the account id "me" (the watcher test passes "other");
			// jetton 1000 is what the coin text shows as "1,000".
			SC_CMD_ROOM_ENTER enter = new SC_CMD_ROOM_ENTER { cmd = 31, body = new SC_CMD_ROOM_ENTER_body { gameid = "21", isReconnect = reconnect, roomInfo = new FixRoomInfo { roomId = "R9", fixRoomPrivate = JsonUtility.ToJson(table) }, memberlist = new[] { new RoomMember { id = seatId, name = "Ann", icon = "3", jetton = 1000 } } } };
			if (this.mRoot == null)
			{
				// The server has to exist before the program connects, so that Sent and AssertSent
				// can read every line the program writes from here on.
				this.Server();
				LoginManager.GetInstance().mAccountBaseInfo = new AccountBaseInfo { id = "me", coin = 1000 };
				UIGame21Root table21 = Make<UIGame21Root>("Game21", 5);
				// Make fills only the root component, so every script below it, inactive ones
				// included (the true), is filled too, each serialized array getting 5 entries.
				foreach (MonoBehaviour part in table21.GetComponentsInChildren<MonoBehaviour>(true))
				{
					Engine.FillSerializedFields(part, 5);
				}
				// Registered under "Game21", next to the tips page, the message box and the wait
				// mask, which the tests later look up in the scene by those names.
				Engine.AddResource("Game21", table21.gameObject);
				Page<UITipsPage>("UITipsPage");
				Page<UIMessageBoxPage>("UIMessageBoxPage");
				Engine.AddResource("UIWaitMask", new GameObject("mask"));
				LobbyManager.GetInstance();
			}
			Reply(enter);
			// Read only after the reply is dispatched, since that is when Instance is set; Step
			// then runs the frame on which the table starts.
			this.mRoot = UIGame21Root.Instance;
			Engine.Step();
		}

		private void Spin()
		{
			UIGame21SpinButton spin = this.Find<UIGame21SpinButton>("m_SpinButtonScp");
			// Down and up with no time between make a short press; ALongPressSpinsAgain holds for
			// 1.1 s instead.
			spin.OnPointerDown(null);
			spin.OnPointerUp(null);
		}

		/// <summary>
		/// A level-1 spin's result: three columns (the first one symbol taller) and one deletion
		/// across the third row.
		/// </summary>
		private SC_SUBS_GAME_START Result(bool freeGame = false)
		{
			// Traced: i 0 to 3 fill column 0, rows 0 to 3, with symbols 1 to 4; i 4 to 9 fill
			// columns 1 and 2, for example i = 7 gives posx 2, posy 0, symbol 1. Column 0 is
			// therefore the one with a fourth row.
			SymbolInfo[] all = new SymbolInfo[10];
			for (int i = 0; i < 10; i++)
			{
				all[i] = new SymbolInfo { posx = i < 4 ? 0 : (i - 1) / 3, posy = i < 4 ? i : (i - 1) % 3, symbol = i == 3 ? 4 : i < 4 ? i + 1 : (i - 1) % 3 + 1 };
			}
			// The deletion covers row 2 of all three columns and wins 50.
			SymbolInfo[] row = { new SymbolInfo { posx = 0, posy = 2, symbol = 7 }, new SymbolInfo { posx = 1, posy = 2, symbol = 7 }, new SymbolInfo { posx = 2, posy = 2, symbol = 7 } };
			// logicSeq is copied from the table so the reply is in sequence; AReplyOutOfSequence
			// overrides it with 99. periode "G101" is what the unique-id text shows after a
			// replay.
			return new SC_SUBS_GAME_START { logicSeq = this.mRoot.LogicSeq, iBet = 3, curStage = 1, lastStage = 1, curStageSymbol = 7, curStageSymbolCnt = 4, curStageSymbolTotal = 10, bHaveSmallGame = freeGame, iTotalWinScore = 50, curJetton = 1100, periode = "G101", allSymbol = all, delInfo = new[] { new DelSymbolList { allPoint = row, winScore = 50 } } };
		}

		[Fact]
		public void EnteringRestoresTheTableReplaysTheLastSpinAndShowsTheOpenRoomTip()
		{
			SC_CMD_GAME_MESSAGE last = new SC_CMD_GAME_MESSAGE { gameid = "21", subcmd = 1, body = new SC_CMD_GAME_MESSAGE_body() };
			// The first Enter only sets up; the second brings the wrapped result in
			// lastSubMessage, so the unique id read below is the result's G101, not the table's
			// G100.
			this.Enter(Table());
			last.body.privatedata = JsonUtility.ToJson(this.Result());
			TableInfo table = Table();
			table.lastSubMessage = JsonUtility.ToJson(last);
			this.Enter(table);

			Assert.Equal(new[] { "3", "4/10", "G101", "R9" }, new[] { this.Text("m_UIScp/m_BetText"), this.Text("m_UIScp/m_SymbolCountText"), this.Text("m_UIScp/m_UniqueIdText"), this.Text("m_UIScp/m_RoomIdText") });
			// The expected 6 and 100 are the bet 3 and the win 50, each times the 2 coins per
			// point that the room-open tip names.
			Assert.Equal(new[] { "Ann", "1,000", "6", "100" }, new[] { this.Text("m_PlayerInfoScp/m_NameText"), this.Text("m_PlayerInfoScp/m_CoinText"), this.Text("m_PlayerInfoScp/m_BetText"), this.Text("m_PlayerInfoScp/m_WinText") });
			Assert.Equal("5", this.Text("m_UIScp/m_BetItemTexts2"));
			Assert.True(this.Shown("m_UIScp/m_Layers0"));
			Assert.Equal(UIGame21MidSprite.DropStatus.Drop, this.Find<UIGame21MidSprite>("m_MidSpriteScp").GetDropStatus());
			Assert.Equal(UIGame21SpinButton.ButtonState.StopScroll, this.Find<UIGame21SpinButton>("m_SpinButtonScpV").GetState());
			Assert.Equal("Room open: 1 point = 2 coins", GameObject.Find("UITipsPage/mTipsText").GetComponent<Text>().text);

			// The same logicSeq again on a reconnect changes nothing; another rebuilds the table.
			table.betCnt = 5;
			// Cleared so the reconnects replay nothing. betCnt 5 is the marker: it shows only once
			// logicSeq differs from 5.
			table.lastSubMessage = null;
			this.Enter(table, "me", true);
			Assert.Equal("3", this.Text("m_UIScp/m_BetText"));
			table.logicSeq = 9;
			this.Enter(table, "me", true);
			Assert.Equal("5", this.Text("m_UIScp/m_BetText"));
		}

		[Fact]
		public void ASpinSendsTheStartAndTheReplyDropsExplodesAndSettles()
		{
			this.Enter(Table());
			this.Spin();
			// The start carries the current bet 3, and the button stays unclickable until the
			// reply arrives.
			this.AssertSent("21", 1, "{\"LineCount\":0,\"iBet\":3,\"bIsAuto\":false}");
			Assert.Equal(UIGame21SpinButton.ButtonState.CanNotClick, this.Find<UIGame21SpinButton>("m_SpinButtonScp").GetState());

			// Dispatch is synchronous, so the board already shows the result before any time
			// passes; cell0_2 is column 0, row 2, symbol 3.
			Reply("21", (int)Game21SubCmd.SUBS_GAME_START, this.Result());
			Assert.Equal("symbol_3", this.Find<Image>("m_MidSpriteScp/m_Board/cell0_2").sprite.name);
			Assert.Equal("6", this.Text("m_PlayerInfoScp/m_BetText"));
			// After 1.2 s the row is deleted and column 0's fourth symbol (4) has fallen into row
			// 2, but the coins are still 1,000 until the settle about 3 s later brings 1,100 and
			// the win 50.
			Engine.Run(1.2f);
			Assert.Equal("symbol_4", this.Find<Image>("m_MidSpriteScp/m_Board/cell0_2").sprite.name);
			Assert.False(this.Shown("m_MidSpriteScp/m_Board/cell1_2"));
			Assert.Equal("1,000", this.Text("m_PlayerInfoScp/m_CoinText"));
			Engine.Run(3f);
			Assert.Equal(UIGame21SpinButton.ButtonState.Defalut, this.Find<UIGame21SpinButton>("m_SpinButtonScp").GetState());
			Assert.Equal(new[] { "50", "1,100", "6" }, new[] { this.Text("m_UIScp/m_WinText"), this.Text("m_PlayerInfoScp/m_CoinText"), this.Text("m_PlayerInfoScp/m_BetText") });
			// Sounds reach the output as lines "sound NAME", which Printed captures.
			Assert.Contains("sound BIRDSPARTY_BUTTON_SPIN", this.Printed());
			Assert.Contains("sound BIRDSPARTY_BET_ADD", this.Printed());
		}

		[Fact]
		public void ALongPressSpinsAgainUntilAPressStopsIt()
		{
			this.Enter(Table());
			UIGame21SpinButton spin = this.Find<UIGame21SpinButton>("m_SpinButtonScp");
			spin.OnPointerDown(null);
			// Held past 1.1 s the press turns automatic: once the round settles, a second start
			// goes out with no new press.
			Engine.Run(1.1f);
			spin.OnPointerUp(null);
			Assert.Equal(1, this.Sent<CS_CMD_GAME_MESSAGE>().subcmd);
			Reply("21", (int)Game21SubCmd.SUBS_GAME_START, this.Result());
			Engine.Run(3.5f);
			Assert.Equal(1, this.Sent<CS_CMD_GAME_MESSAGE>().subcmd);

			// This press stops the automatic play and sends no start of its own. The bet change
			// must be the next line read, so any further start would fail the check on subcmd 10.
			this.Spin();
			Assert.Equal(UIGame21SpinButton.PressStatus.Default, spin.GetPressStatus());
			Reply("21", (int)Game21SubCmd.SUBS_GAME_START, this.Result());
			Engine.Run(3.5f);
			Assert.Equal(UIGame21SpinButton.ButtonState.Defalut, spin.GetState());
			this.Click("m_UIScp/m_BetItems0");
			Assert.Equal(10, this.Sent<CS_CMD_GAME_MESSAGE>().subcmd);
		}

		[Fact]
		public void TheFreeGameCountsItsSpinsEndsInCoinRainAndALevelChange()
		{
			this.Enter(Table());
			this.Spin();
			// Discards the start line so the next Sent reads what follows.
			this.Sent();
			Reply("21", (int)Game21SubCmd.SUBS_GAME_START, this.Result(true));
			// Six seconds after a result that opens the free game, the program has switched to
			// layer 4, hidden the spin button and the music, and sent subcmd 2 by itself.
			Engine.Run(6f);
			Assert.True(this.Shown("m_UIScp/m_Layers4"));
			Assert.False(this.Find<UIGame21SpinButton>("m_SpinButtonScp").gameObject.activeSelf);
			Assert.Equal("0/10", this.Text("m_UIScp/m_FreeTimesText"));
			Assert.Equal("BIRDSPARTY_BG_FREE", LMMonoSingleton<SoundManager>.GetInstance().GetComponent<AudioSource>().clip.name);
			Assert.Equal(2, this.Sent<CS_CMD_GAME_MESSAGE>().subcmd);

			SC_SUBS_GAME_START spin = this.Result();
			// Reuses the level-1 board and deletion; stage 2 with a total win of 200 is what the
			// coin rain and the level change below show.
			Reply("21", (int)Game21SubCmd.SUBS_GAME_SMALLGAME_START, new SC_SUBS_GAME_SMALLGAME_START { logicSeq = this.mRoot.LogicSeq, curTotalFreeTimes = 10, curUseFreeTimes = 10, curStage = 2, curStageSymbol = 8, curStageSymbolTotal = 10, iTotalWinScore = 200, curJetton = 1300, allSymbol = spin.allSymbol, delInfo = spin.delInfo });
			Assert.Equal("10/10", this.Text("m_UIScp/m_FreeTimesText"));
			Engine.Run(3.2f);
			Assert.True(this.Shown("m_UIScp/m_CoinRain"));
			Assert.Equal("200", this.Text("m_UIScp/m_CoinRainText"));
			// m_Layers1 is the stage-2 layer, as stage 1 showed m_Layers0; the new stage starts
			// its count at 0/10.
			Engine.Run(6f);
			Assert.True(this.Shown("m_UIScp/m_Layers1"));
			Assert.True(this.Find<UIGame21SpinButton>("m_SpinButtonScp").gameObject.activeSelf);
			Assert.Equal("0/10", this.Text("m_UIScp/m_SymbolCountText"));
			Assert.Contains("sound BIRDSPARTY_COIN_RAINING", this.Printed());
			Assert.Contains("sound BIRDSPARTY_LEVEL_CHANGE", this.Printed());
		}

		[Fact]
		public void TheBetChangesFromTheMenuAndTheSideButtonsButNotDuringADrop()
		{
			this.Enter(Table());
			// The menu closes on a choice, and the bet changes only when the broadcast reply comes
			// back.
			this.Click("m_UIScp/m_BetMenuButton");
			Assert.True(this.Shown("m_UIScp/m_BetMenu"));
			this.Click("m_UIScp/m_BetItems2");
			Assert.False(this.Shown("m_UIScp/m_BetMenu"));
			this.AssertSent("21", 10, "{\"bet\":5}");
			Reply("21", (int)Game21SubCmd.SUBS_BROAD_CHANGE_BET, new SC_SUBS_BROAD_CHANGE_BET { logicSeq = this.mRoot.LogicSeq, bet = 5 });
			Assert.Equal("5", this.Text("m_UIScp/m_BetText"));

			// The side buttons wrap round the bet list both ways.
			this.Click("m_UIScp/m_BetAddButton");
			this.AssertSent("21", 10, "{\"bet\":1}");
			this.Click("m_UIScp/m_BetSubButton");
			this.AssertSent("21", 10, "{\"bet\":3}");

			this.Spin();
			this.Sent();
			Reply("21", (int)Game21SubCmd.SUBS_GAME_START, this.Result());
			// Ignored during the drop: after the round, the bet-item choice is the next line sent,
			// so a line from this click would have failed that check.
			this.Click("m_UIScp/m_BetAddButton");
			Engine.Run(4f);
			this.Click("m_UIScp/m_BetItems0");
			this.AssertSent("21", 10, "{\"bet\":1}");
		}

		[Fact]
		public void LeavingAsksFirstSendsTheBackRequestAndTheReplyGoesHome()
		{
			// playerState 4 with a free-game scene (3 of 10 spins, 30 won) makes the program send
			// subcmd 2 on entering.
			TableInfo table = Table(4);
			table.sceneInfo = JsonUtility.ToJson(new FreeGame_Scene { totalWin = 30, curFreeTimes = 3, TotalFreeTimes = 10 });
			this.Enter(table);
			Assert.Equal(2, this.Sent<CS_CMD_GAME_MESSAGE>().subcmd);
			Assert.Equal(new[] { "3/10", "30" }, new[] { this.Text("m_UIScp/m_FreeTimesText"), this.Text("m_UIScp/m_WinText") });
			this.Click("m_UIScp/m_BackButton");
			Assert.Equal("You cannot leave during the free game.", GameObject.Find("UITipsPage/mTipsText").GetComponent<Text>().text);
			Assert.Null(GameObject.Find("UIMessageBoxPage"));

			// A second Enter on the same root turns the table back to the plain state, after which
			// leaving asks first.
			this.Enter(Table());
			this.Click("m_UIScp/m_BackButton");
			Assert.Equal("Are you sure you want to leave?", GameObject.Find("UIMessageBoxPage/mContentText").GetComponent<Text>().text);
			GameObject.Find("UIMessageBoxPage/mOkButton").GetComponent<Button>().OnPointerClick(null);
			// The back request is a bare command line, not a game message.
			Assert.Equal("{\"cmd\":32}", this.Sent());
			Assert.True(GameObject.Find("UIWaitMask").activeSelf);
			Reply("21", (int)Game21SubCmd.SUBS_LEAVE, new SC_SUBS_LEAVE { levelPlayerId = "me", result = true, jetton = 900, reason = "bye", bMustOut = true });
			// The reply's jetton 900 becomes the account's coin, and its reason is kept by the
			// lobby.
			Assert.Equal(new object[] { "CStateHome", "bye", 900L }, new object[] { GameStateManager.GetCurState(), LobbyManager.GetInstance().GetBackReason(), LoginManager.GetInstance().GetAccountBaseInfo().coin });
			// The table is gone only after one more frame.
			Engine.Step();
			Assert.True(UIGame21Root.Instance == null);
		}

		[Fact]
		public void AWatcherCannotSpinUntilTheSeatedPlayerLeavesAndARefusedLeaveShowsItsReason()
		{
			this.Enter(Table(), "other");
			Assert.False(this.Find<UIGame21SpinButton>("m_SpinButtonScp").gameObject.activeSelf);
			Assert.False(this.Find<Button>("m_UIScp/m_BetAddButton").interactable);
			// This press sends nothing while another player holds the seat: after that player
			// leaves, the next line sent is the bet change.
			this.Spin();
			Reply("21", (int)Game21SubCmd.SUBS_LEAVE, new SC_SUBS_LEAVE { levelPlayerId = "other", result = true });
			Assert.True(this.Find<UIGame21SpinButton>("m_SpinButtonScp").gameObject.activeSelf);
			this.Click("m_UIScp/m_BetItems0");
			Assert.Equal(10, this.Sent<CS_CMD_GAME_MESSAGE>().subcmd);

			// A refused leave shows its reason and stays in the game.
			Reply("21", (int)Game21SubCmd.SUBS_LEAVE, new SC_SUBS_LEAVE { levelPlayerId = "me", result = false, reason = "not now" });
			Assert.Equal("not now", GameObject.Find("UITipsPage/mTipsText").GetComponent<Text>().text);
			Assert.Equal("CStateGame", GameStateManager.GetCurState());
		}

		[Fact]
		public void AKickDuringTheDropWaitsForItsEnd()
		{
			this.Enter(Table());
			this.Spin();
			this.Sent();
			Reply("21", (int)Game21SubCmd.SUBS_GAME_START, this.Result());
			// The kick arrives mid-drop; the state changes only after the drop's end, between 1 s
			// and 3 s. The coin stays the 1000 set at Enter, not the reply's jetton.
			Reply("21", (int)Game21SubCmd.SUBS_LEAVE, new SC_SUBS_LEAVE { levelPlayerId = "me", result = true, jetton = -999999999, bMustOut = true });
			Engine.Run(1f);
			Assert.Equal("CStateGame", GameStateManager.GetCurState());
			Engine.Run(2f);
			Assert.Equal(new object[] { "CStateHome", 1000L }, new object[] { GameStateManager.GetCurState(), LoginManager.GetInstance().GetAccountBaseInfo().coin });
		}

		[Fact]
		public void AReplyOutOfSequenceIsDroppedWithTheConnection()
		{
			this.Enter(Table());
			SC_SUBS_GAME_START result = this.Result();
			result.logicSeq = 99;
			// 99 against the table's 5: nothing drops, LogicSeq becomes -1 and the connection
			// closes, so Sent reads null.
			Reply("21", (int)Game21SubCmd.SUBS_GAME_START, result);
			Assert.Equal(UIGame21MidSprite.DropStatus.Default, this.Find<UIGame21MidSprite>("m_MidSpriteScp").GetDropStatus());
			Assert.Equal(-1, this.mRoot.LogicSeq);
			Assert.Null(this.Sent());
		}
	}
}
