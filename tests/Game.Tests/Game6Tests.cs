/*
 * Drives the seven-poker table of room 6 through entry snapshots, sub-command replies, button
 * invokes and time runs, then checks what it shows, plays and sends. The constructor starts the
 * server side, gives player p1 500 coins, builds a Game6 layout template with its jackpot rows and
 * two sets of layout slots, and registers the pages the table opens. Room writes a snapshot at
 * logicSeq 5; later replies are accepted only inside a short window past the current sequence.
 * Dispose restores the vertical-mode flag that the exit test sets.
 */
using System;
using ClientProto;
using Game6;
using Poker7Proto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The seven-poker table, entered through the room-enter reply, with the server's messages
	/// handed to NetworkManager and its requests read on a local socket.
	/// </summary>
	public class Game6Tests : EngineTest, IDisposable
	{
		public Game6Tests()
		{
			Server();
			LoginManager.GetInstance().mAccountBaseInfo = new AccountBaseInfo { id = "p1", coin = 500 };
			LobbyManager.GetInstance();
			BuildTable();
			Page<UIGame6TipsPage>(UIGame6Config.S_GAME6_TIPSPAGE);
			Page<UIGame6TishiPage>(UIGame6Config.S_GAME6_TISHIPAGE);
			// Arrays of 13, so the FUL page has card buttons 0 to 12.
			Page<UIGame6EditFULPage>(UIGame6Config.S_GAME6_EDITFULPAGE, 13);
			Page<UIBankPageForVertical>(UIManager.GetBankPanelName());
			Page<UITipsPage>(UIManager.GetTipsPanelName());
			Page<Transform>(UIGame6Config.S_GAME6_RULERPAGE);
			Page<Transform>(UIManager.UI_WAIT_MASK);
			Page<Transform>(UIManager.UI_LOCK_PAGE);
		}

		/// <summary>
		/// Since the class lists IDisposable again, the interface call lands here. The base cleanup
		/// runs first, and then vertical mode is cleared.
		/// </summary>
		public new void Dispose()
		{
			base.Dispose();
			LoginManager.IsVerticalMode = false;
		}

		// ---- the layout a scene would give ----

		private static T Part<T>(Component owner, string field, int arrayLength) where T : Component
		{
			// Unlike the two-argument Part, this one also fills the child's serialized fields,
			// with arrays of the given length.
			T part = owner.transform.Find(field).GetComponent<T>();
			Engine.FillSerializedFields(part, arrayLength);
			return part;
		}

		private static void Dress(Component owner, string field)
		{
			GameObject button = owner.transform.Find(field).gameObject;
			button.AddComponent<Image>();
			Node(button.transform, "label").AddComponent<Text>();
			Node(button.transform, "icon").AddComponent<Image>();
		}

		/// <summary>
		/// Three layout slots (top 2, middle 3, bottom 8), as the position change reads them.
		/// </summary>
		private static Transform Slots(Transform parent, string name)
		{
			Transform slots = Node(parent, name).transform;
			int[] counts = { 2, 3, 8 };
			for (int i = 0; i < 3; i++)
			{
				GameObject row = Node(slots, "slot" + i);
				for (int j = 0; j < counts[i]; j++)
				{
					// x is 100 times (name length plus slot index), and y is 10 times the item
					// index. So "H" slot 0 sits at x 100 and "Vert" slot 0 at x 400, which lets
					// the layout test tell the two apart.
					Node(row.transform, "s" + j).transform.position = new Vector3(100 * (name.Length + i), 10 * j, 0);
				}
			}
			return slots;
		}

		private static void BuildTable()
		{
			GameObject table = new GameObject("Game6");
			// The template stays inactive while it is built, so its components do not wake up
			// before the layout exists.
			table.SetActive(false);
			UIGame6Root root = table.AddComponent<UIGame6Root>();
			// Seven-element arrays, one per card of the seven-card hand.
			Engine.FillSerializedFields(root, 7);
			Sprite[] men = new Sprite[4];
			Sprite[] nums = new Sprite[13];
			for (int i = 0; i < 13; i++)
			{
				nums[i] = Resources.Load<Sprite>("num" + (i + 1));
				// The four face sprites are assigned more than once as i wraps modulo 4, and the
				// thirteen number sprites load as num1 to num13.
				men[i % 4] = Resources.Load<Sprite>("man" + i % 4);
			}
			Set(root, "mLYMNumAry", nums);
			Set(root, "mLYMManAry", men);
			Dress(root, "mSprotButton");
			Dress(root, "mWinEffectButton");
			Part<UIGame6Poker>(root, "mCardPoker", 7);
			// The second poker is flagged as sport mode and draws with the face and number
			// sprites.
			Set(Part<UIGame6Poker>(root, "mSprotPoker", 7), "mIsSportMode", true);
			// The jackpot rows: a label, its value text (child 0) and a mask.
			GameObject jackpot = Node(Node(Node(table.transform, "Mid").transform, "BetAndJackpotText").transform, "JackpotText");
			// Ten jackpot rows, each 120 by 40, whose value texts are handed to the chips part
			// below.
			Text[] values = new Text[10];
			for (int i = 0; i < 10; i++)
			{
				GameObject row = Node(jackpot.transform, "row" + i);
				row.AddComponent<Text>();
				((RectTransform)row.transform).sizeDelta = new Vector2(120, 40);
				values[i] = Node(row.transform, "value").AddComponent<Text>();
				Node(row.transform, "Mask").AddComponent<Image>();
			}
			UIGame6Chips chips = root.transform.Find("mGameChips").GetComponent<UIGame6Chips>();
			Set(chips, "mJackPotRoot", jackpot);
			Set(chips, "mJappyValueTexts", values);
			Engine.FillSerializedFields(chips, 10);
			// The credit and bet readouts each get a value child, which the tests read.
			Node(chips.transform.Find("mTFCrditText"), "value").AddComponent<Text>();
			Node(chips.transform.Find("mTFBetText"), "value").AddComponent<Text>();
			UIGame6UserBar bar = Part<UIGame6UserBar>(root, "mUserBar", 2);
			Dress(bar, "mBetButton");
			Dress(bar, "mFoldButton");
			bar.transform.Find("mFullHouseBtn").gameObject.AddComponent<Image>();
			// The position change moves this node onto slot 0's first item of the current layout.
			Node(table.transform, "Top");
			UIGame6PositionChange position = table.AddComponent<UIGame6PositionChange>();
			Set(position, "mHorizontalTf", Slots(table.transform, "H"));
			Set(position, "mVerticalTf", Slots(table.transform, "Vert"));
			Engine.FillSerializedFields(position);
			Engine.AddResource("Game6", table);
		}

		// ---- the server's side ----

		private static string Room(Poker7GameState status, string playerid, params int[] cards)
		{
			// Coin-to-cash 100 produces the entry scale tip, callInCoin 1 is sent as
			// callCoinCount, and totalJetton 50 is sent as nowCoin. The eleventh win value, 1000,
			// is shown in jackpot row 0. A fullSet of 12 shows as "FUL Q".
			return JsonUtility.ToJson(new PveRoomPoker7Info
			{
				blind = 10,
				coinToCash = 100,
				callInCoin = 1,
				gameStatus = new SC_SUBS_GAME_STATUS
				{
					logicSeq = 5,
					gameUniqueId = 77,
					gameStatus = status,
					fullSet = 1,
					mWinGet = new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 1000 },
					bBet = new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 },
					nowPlayer = new ChairStatus { playerid = playerid, playerNickName = "Ann", holeCards = cards, betLists = new int[0], totalJetton = 50, fullSet = 12 }
				}
			});
		}

		protected override UIGame6Root Root
		{
			get { return UIGame6Root.GetInstance(); }
		}

		private static string Tip()
		{
			// Reads the table's own tips page, not the shared one.
			return UIManager.Show(UIGame6Config.S_GAME6_TIPSPAGE, false).transform.Find("mTipsText").GetComponent<Text>().text;
		}

		// ---- the jobs ----

		[Fact]
		public void EnteringBuildsTheTableFromTheSnapshotInEachMode()
		{
			Enter("6", Room(Poker7GameState.enGameState_waitBet_1, "p1", 1, 18));
			Assert.Equal("Room R1", Find<Text>("mRoomIdText").text);
			Assert.Equal("Ann", Find<Text>("mPlayerNameText").text);
			Assert.Equal("PERIODE 77", Find<Text>("mUniqueIdText").text);
			Assert.False(Shown("mTishiText") || Shown("mViewModeText"));
			// Cash comes from the account's 500 coins.
			Assert.Equal(500, Root.Cash);
			Assert.Equal("1D", Find<Image>("mCardPoker/mCardImages0").sprite.name);
			Assert.Equal("2H", Find<Image>("mCardPoker/mCardImages1").sprite.name);
			// Only the two snapshot cards are drawn; slot 2 stays hidden.
			Assert.False(Shown("mCardPoker/mCardImages2"));
			Assert.Equal("man1", Find<Image>("mSprotPoker/mCardImages1").sprite.name);
			Assert.Equal("num2", Find<Image>("mSprotPoker/mNumImages1").sprite.name);
			Assert.True(Shown("mCardPoker/mLogo") && Shown("mCardPokerRoot") && !Shown("mSprotPokerRoot"));
			Assert.Equal("1,000", Find<Text>("Mid/BetAndJackpotText/JackpotText/row0/value").text);
			Assert.Equal("FUL Q", Find<Text>("mGameChips/mTFFULText").text);
			Assert.Equal("100X", Find<Text>("mGameChips/mTFBetText/value").text);
			Assert.True(Shown("mUserBar/mBetButton") && Shown("mCashierButton"));
			// Entering shows the exchange scale as a tip.
			Assert.Equal("Scale: 100 cash = 1 chips", Tip());

			// Another player's seat: watching, without the action buttons or the cash.
			Reply(new SC_CMD_ROOM_DATA { cmd = 41, body = new FixRoomInfo { fixRoomPrivate = Room(Poker7GameState.enGameState_waitBet_2, "p2", 1) } });
			// A snapshot for p2 switches to watch mode.
			Assert.True(Shown("mViewModeText"));
			Assert.False(Shown("mUserBar/mBetButton") || Shown("mGameChips/mCashText"));
			Assert.Equal("Another player is playing", Tip());

			// No one seated and idle: the hint, and the demo hand cycling.
			Reply(new SC_CMD_ROOM_DATA { cmd = 41, body = new FixRoomInfo { fixRoomPrivate = Room(Poker7GameState.enGameState_noStart, null) } });
			// With no player and the game not started, the table goes to NoPlayer. A demo hand
			// then cycles, and by 2.1 s the first card returns.
			Assert.True(Shown("mTishiText"));
			Assert.Equal(UIGame6Root.eGameState.NoPlayer, Root.mCurGameState);
			Engine.Run(2.1f, 0.1f);
			Assert.Equal("1D", Find<Image>("mCardPoker/mCardImages1").sprite.name);
			Assert.False(Shown("mCardPoker/mCardImages2"));
		}

		[Fact]
		public void ServerMessagesChangeTheTableAndOutOfWindowOnesAreDropped()
		{
			Enter("6", Room(Poker7GameState.enGameState_waitBet_1, "p1"));
			// Call-in sets credit 300 and cash 200, and set-full with card 1 shows "FUL A". The
			// hand cards at sequence 6 fall inside the window. Card five is shown with no sprite.
			Reply("6", 1, new SC_SUBS_CALL_IN { logicSeq = 5, nowCoin = 300, allPacketJetton = 200 });
			Reply("6", 3, new SC_SUBS_SET_FULL { logicSeq = 5, card = 1 });
			Reply("6", 6, new SC_SUBS_SEND_HAND_CARD { logicSeq = 6, cardList = new[] { 1, 2, 3, 4, 5 } });
			Engine.Run(3f, 0.1f);
			Assert.Equal(300, Root.Credit);
			Assert.Equal("300", Find<Text>("mGameChips/mTFCrditText/value").text);
			Assert.Equal("CASH: 200", Find<Text>("mGameChips/mCashText").text);
			Assert.Equal("FUL A", Find<Text>("mGameChips/mTFFULText").text);
			Assert.Equal("4D", Find<Image>("mCardPoker/mCardImages3").sprite.name);
			Assert.True(Shown("mCardPoker/mCardImages4"));
			Assert.Null(Find<Image>("mCardPoker/mCardImages4").sprite);

			// Credit follows the bet's totalJetton of 250, and the last win value, 8, fills the
			// first chip count. The balance refresh sets cash to 999.
			Reply("6", 5, new SC_SUBS_SEND_BET { logicSeq = 7, betType = 5, totalJetton = 250, allPacketJetton = 150, mGameState = (int)Poker7GameState.enGameState_sendCard_2, betLists = new[] { 5, 5 }, murniWinGet = new[] { 7, 8 } });
			Reply("6", 15, new SC_SUBS_REFRESH_BALANCE { logicSeq = 7, allPacketJetton = 999 });
			Engine.Run(1.1f, 0.1f);
			Assert.Equal(new[] { 5, 5 }, Root.BetLists);
			Assert.Equal(250, Root.Credit);
			Assert.Equal("100", Find<Text>("mGameChips/mBonusCountText").text);
			Assert.Equal("8", Find<Text>("mGameChips/mChipsCountTexts0").text);
			Assert.Equal(999, Root.Cash);

			// Sequence 7 accepts 7 to 9; 20 is dropped and the connection with it.
			Reply("6", 4, new SC_SUBS_SEND_BET { logicSeq = 20, betLists = new[] { 9 } });
			// The bet list keeps its earlier value, LogicSeq drops to -1, and nothing is sent.
			Assert.Equal(new[] { 5, 5 }, Root.BetLists);
			Assert.Equal(-1, Root.LogicSeq);
			Assert.Null(Sent());
		}

		[Fact]
		public void UserBarButtonsSendTheirRequestsAndBetNeedsTheBlind()
		{
			Enter("6", Room(Poker7GameState.enGameState_waitBet_1, "p1"));
			Reply(new SC_CMD_ROOM_DATA { cmd = 41, body = new FixRoomInfo { fixRoomPrivate = Room(Poker7GameState.enGameState_waitBet_1, "p1") } });
			// Splitting into two parts means exactly one click sound was logged.
			Assert.Equal(2, Printed(() => Invoke("mUserBar/mFullHouseBtn")).Split("sound SevenPoker_CLICK").Length);
			Invoke("mUserBar/mBetButton");
			// Bet is sub 4 with betType 5, and fold is sub 4 with betType 1.
			AssertSent("6", 4, "{\"betType\":5}");
			Reply("6", 6, new SC_SUBS_SEND_HAND_CARD { logicSeq = 6, cardList = new[] { 1, 2, 3 } });
			Engine.Run(3f, 0.1f);
			Invoke("mUserBar/mFoldButton");
			AssertSent("6", 4, "{\"betType\":1}");
			Invoke("mUserBar/mConvertButton");
			// Convert is sub 1 and cash-out is sub 2; both carry the player's 50 and the call-in
			// of 1.
			AssertSent("6", 1, "{\"nowCoin\":50,\"callCoinCount\":1}");
			Invoke("mUserBar/mCoinOutButton");
			AssertSent("6", 2, "{\"nowCoin\":50,\"callCoinCount\":1}");
			Invoke("mUserBar/mCashRefreshButton");
			// A cash refresh is sub 15 and locks the screen until a reply.
			AssertSent("6", 15, "{\"logicSeq\":0,\"allPacketJetton\":0}");
			Assert.True(UIManager.Show(UIManager.UI_LOCK_PAGE, false).activeSelf);

			// This start leaves the player 5 chips with FUL at 12. Button 11, the current FUL, is
			// disabled, and button 0 sends card 1.
			Reply("6", 9, new SC_SUBS_GAME_START { logicSeq = 8, gameStatus = Poker7GameState.enGameState_waitBet_1, murniWinGet = new int[0], nowPlayer = new ChairStatus { playerid = "p1", totalJetton = 5, fullSet = 12 } });
			Invoke("mUserBar/mFullHouseBtn");
			GameObject ful = UIManager.Show(UIGame6Config.S_GAME6_EDITFULPAGE, false);
			Assert.False(ful.transform.Find("mCardButtons11").GetComponent<Button>().interactable);
			ful.transform.Find("mCardButtons0").GetComponent<Button>().onClick.Invoke();
			AssertSent("6", 3, "{\"card\":1}");
			Invoke("mUserBar/mBetButton");
			// 5 chips is less than the blind of 10, so bet only shows a tip.
			Assert.Equal("Not enough chips", Tip());
			// Once the save button is shown, bet sends sub 8 with betType 0.
			Root.ShowSaveButton();
			Invoke("mUserBar/mBetButton");
			AssertSent("6", 8, "{\"betType\":0}");
		}

		private static SC_SUBS_COMP_CARDS_RES Result(int cardType, long jp, long full, long murni, long shadow, long win)
		{
			// Sequence 6 lies inside the window from 5. Win amounts go in order: jackpot, full,
			// murni, shadow and plain win, with the player's total becoming credit 900.
			return new SC_SUBS_COMP_CARDS_RES
			{
				logicSeq = 6,
				cardType = cardType,
				jPCardType = cardType,
				cardList = new[] { 1, 2, 3, 4, 5, 6, 7 },
				ShowKeyCard = new[] { 1, 2 },
				nowPlayer = new ChairStatus { totalJetton = 900, jpWin = jp, fullWin = full, murniWin = murni, shadowWin = shadow, winJetton = win }
			};
		}

		[Fact]
		public void AResultPlaysFullMurniShadowThenThePlainWinCountUp()
		{
			Enter("6", Room(Poker7GameState.enGameState_waitBet_4, "p1", 1, 2, 3, 4, 5, 6, 7));
			// Full comes first: by 1.1 s its image shows and bonus 20 is counted. Shadow 40
			// follows by 3.6 s. The plain win of 50 lands in row 2 afterwards, and the hand-type
			// sound comes only after the earlier steps.
			Reply("6", 7, Result(8, 0, 20, 30, 40, 50));
			Assert.True(Shown("mCardPoker/mSelectObjs0") && !Shown("mCardPoker/mSelectObjs2"));
			Assert.Equal("7D", Find<Image>("mCardPoker/mCardImages6").sprite.name);
			Engine.Run(1.1f, 0.05f);
			Assert.True(Shown("mCardPoker/mFulWinImg") && !Shown("mCardPoker/mWinImg"));
			Assert.Equal("20", Find<Text>("mGameChips/mBonusCountText").text);
			Engine.Run(2.5f, 0.05f);
			Assert.True(Shown("mCardPoker/mWinImg"));
			Assert.Equal("40", Find<Text>("mGameChips/mBonusShadowText").text);
			Assert.DoesNotContain("SevenPoker_CARDTYPE_STRAIGHTFLUSH", Printed());
			Engine.Run(2.5f, 0.05f);
			Assert.Equal("50", Find<Text>("Mid/BetAndJackpotText/JackpotText/row2/value").text);
			Assert.Equal("900", Find<Text>("mGameChips/mTFCrditText/value").text);
			Assert.Contains("sound SevenPoker_FUL_GOLD", Printed());
			Assert.Contains("sound SevenPoker_CARDTYPE_STRAIGHTFLUSH", Printed());

			// A hand with nothing won plays the lose sound.
			Reply("6", 7, Result(1, 0, 0, 0, 0, 0));
			Engine.Run(3f, 0.05f);
			Assert.Contains("sound SevenPoker_GAME_LOSE", Printed());
		}

		[Fact]
		public void AJackpotChasesToItsRowAndANewRoundStopsTheResult()
		{
			Enter("6", Room(Poker7GameState.enGameState_waitBet_4, "p1", 1, 2, 3, 4, 5, 6, 7));
			// The jackpot first loops its sound while chasing to its row. After the full chase
			// time, it plays the win sound and half-masks row 1.
			Reply("6", 7, Result(9, 500, 0, 0, 0, 0));
			Engine.Run(1.1f, 0.05f);
			Assert.Contains("sound SevenPoker_JIPPY_LOOP", Printed());
			Assert.DoesNotContain("SevenPoker_JIPPY_WIN", Printed());
			Engine.Run(UIGame6Config.TWEEN_JAPPY_TIME_ALL + 1.5f, 0.05f);
			Assert.Contains("sound SevenPoker_JIPPY_WIN", Printed());
			Assert.Equal(0.5f, Find<Image>("Mid/BetAndJackpotText/JackpotText/row1/Mask").color.a);
			Assert.Equal("900", Find<Text>("mGameChips/mTFCrditText/value").text);

			// A round that starts while a result plays ends that result.
			Reply("6", 7, Result(8, 0, 20, 0, 0, 0));
			// The start arrives at sequence 7 while the full step is pending, so the gold sound
			// never plays and the logo returns.
			Reply("6", 9, new SC_SUBS_GAME_START { logicSeq = 7, gameStatus = Poker7GameState.enGameState_waitBet_1, murniWinGet = new int[0], nowPlayer = new ChairStatus { playerid = "p1", totalJetton = 5 } });
			Engine.Run(4f, 0.1f);
			Assert.DoesNotContain("SevenPoker_FUL_GOLD", Printed());
			Assert.True(Shown("mCardPoker/mLogo"));
		}

		[Fact]
		public void AShownResultOfNoHandTypeHighlightsTheLastRow()
		{
			Enter("6", Room(Poker7GameState.enGameState_waitBet_4, "p1", 1, 2, 3, 4, 5, 6, 7));
			// Sub 8 shows the stop button. Hand type 0 ends in row 9, shown in red, and stopping
			// sends sub 14 with card 0.
			Reply("6", 8, Result(0, 0, 0, 30, 0, 10));
			Assert.True(Shown("mStopWinButoon"));
			Engine.Run(8f, 0.1f);
			Assert.Equal("0", Find<Text>("Mid/BetAndJackpotText/JackpotText/row9/value").text);
			Assert.Equal(Color.red, Find<Text>("Mid/BetAndJackpotText/JackpotText/row9/value").color);
			Assert.Contains("sound SevenPoker_GAME_WIN", Printed());
			Invoke("mStopWinButoon");
			AssertSent("6", 14, "{\"card\":0}");
		}

		[Fact]
		public void AGameStartWithNoOneSeatedStillStartsTheRound()
		{
			Enter("6", Room(Poker7GameState.enGameState_waitBet_4, "p1"));
			// A start without a player id still resets the table to the logo but does not enter
			// the Player state.
			Reply("6", 9, new SC_SUBS_GAME_START { logicSeq = 6, gameStatus = Poker7GameState.enGameState_waitBet_1, murniWinGet = new int[0], nowPlayer = new ChairStatus { totalJetton = 5 } });
			Assert.True(Shown("mCardPoker/mLogo"));
			Assert.NotEqual(UIGame6Root.eGameState.Player, Root.mCurGameState);
		}

		[Fact]
		public void TheChangeButtonSwitchesTheLayout()
		{
			Enter("6", Room(Poker7GameState.enGameState_waitBet_1, "p1"));
			UIGame6PositionChange position = Root.GetComponent<UIGame6PositionChange>();
			Transform row5 = Root.transform.Find("Mid/BetAndJackpotText/JackpotText/row5");
			// One press goes to portrait. After 0.6 s, row 5 sits 120 left and 200 below its
			// landscape spot, and Top follows the Vert slots; a second press reverses both.
			Invoke("mChangeButton");
			Engine.Run(0.6f, 0.05f);
			Assert.Equal(UIGame6PositionChange.enPositionType.VerticalScreen, position.CurPositionType);
			Assert.Equal(new Vector3(-156, 95 - 200, 0), row5.localPosition);
			Assert.Equal(Root.transform.Find("Vert/slot0/s0").position, Root.transform.Find("Top").position);
			Invoke("mChangeButton");
			Engine.Run(0.6f, 0.05f);
			Assert.Equal(new Vector3(-36, 95, 0), row5.localPosition);
			Assert.Equal(Root.transform.Find("H/slot0/s0").position, Root.transform.Find("Top").position);
		}

		[Fact]
		public void ExitAsksThenLeavesAndTheTopButtonsOpenTheirPages()
		{
			Enter("6", Room(Poker7GameState.enGameState_waitBet_1, "p1"));
			// The cashier opens the bank page with room R1.
			Invoke("mRulerButton");
			Assert.True(UIManager.Show(UIGame6Config.S_GAME6_RULERPAGE, false).activeSelf);
			Invoke("mCashierButton");
			Assert.Equal("R1", UIManager.Show(UIManager.GetBankPanelName(), false).GetComponent<UIBankPageForVertical>().mRoomId);

			// A refused leave shows the server's reason as a tip.
			Reply("6", 13, new SC_SUBS_ROOM_BACKLOBBY { result = false, reason = "busy" });
			Assert.Equal("busy", UIManager.Show(UIManager.GetTipsPanelName(), false).transform.Find("mTipsText").GetComponent<Text>().text);
			// Escape is read on the next frame, which opens the notice box; OK hides it and sends
			// cmd 32.
			Engine.PressKey(KeyCode.Escape);
			Engine.Step();
			GameObject box = UIManager.Show(UIGame6Config.S_GAME6_TISHIPAGE, false);
			Assert.Equal("Notice", box.transform.Find("mTitleText").GetComponent<Text>().text);
			Assert.Equal("Leave the table?", box.transform.Find("mContentText").GetComponent<Text>().text);
			box.transform.Find("mOkButton").GetComponent<Button>().onClick.Invoke();
			Assert.False(box.activeSelf);
			Assert.Equal("{\"cmd\":32}", Sent());

			// Leaving from portrait in the vertical app keeps portrait.
			LoginManager.IsVerticalMode = true;
			// Portrait device and screen in the vertical app, so the orientation after leaving can
			// be checked.
			Input.deviceOrientation = DeviceOrientation.Portrait;
			Screen.orientation = ScreenOrientation.Portrait;
			// A granted leave sets the coins to 700, goes home, stores the reason for the lobby
			// and keeps portrait.
			Reply("6", 13, new SC_SUBS_ROOM_BACKLOBBY { result = true, levelPlayerId = "p1", jetton = 700, reason = "left" });
			Assert.Equal(700, LoginManager.GetInstance().mAccountBaseInfo.coin);
			Assert.Equal("CStateHome", GameStateManager.GetCurState());
			Assert.Equal("left", LobbyManager.GetInstance().GetBackReason());
			Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
			// The table is destroyed one frame after the state change.
			Engine.Step();
			Assert.True(UIGame6Root.GetInstance() == null);
		}
	}
}
