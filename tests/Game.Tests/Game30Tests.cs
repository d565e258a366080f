/*
 * Drives the joker poker table of room 30 through its buttons and server replies, then checks what
 * the table shows and sends. The constructor builds a GameObject tree laid out like the table's
 * scene, registers it as the Game30 resource, registers the pages the table opens and enters the
 * room with seven odds. Replies must carry the room's logicSeq of 3, which is why Hand always uses
 * it. Dispose puts back the two static settings that the tests can change, so each test starts
 * from the same statics.
 */
using System;
using System.Collections.Generic;
using ClientProto;
using JokerPokerProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The joker poker table, entered through the room-enter reply, driven by clicks on its buttons
	/// and the server's lines, its requests read on a local socket.
	/// </summary>
	public class Game30Tests : EngineTest, IDisposable
	{
		public Game30Tests()
		{
			Server();
			LobbyManager.GetInstance();
			BuildTable();
			// Registered before entering the room so UIManager.Show can find the tips, message
			// box, bank, wait mask, lock and lobby pages that the tests open and read.
			Page<UITipsPage>(UIManager.GetTipsPanelName());
			Page<UIMessageBoxPage>(UIManager.GetMessageBoxPanelName());
			Page<UIBankPageForVertical>(UIManager.GetBankPanelName());
			Page<UIBankGartaroPage>(UIManager.GetBankGartaroPanelName());
			Page<Transform>(UIManager.UI_WAIT_MASK);
			Page<Transform>(UIManager.UI_LOCK_PAGE);
			Page<UILobby>(UIManager.UI_LOBBY);
			// The id "me" is what the leave replies are matched against, and the 100 coins are
			// what a refused leave leaves unchanged.
			LoginManager.GetInstance().mAccountBaseInfo = new AccountBaseInfo { id = "me", coin = 100 };
			// Seven odds, which fill list rows 0 to 6 and leave row 7 hidden; maxOdds picks the
			// last one, 100.
			Enter("30", Room(1, 2, 5, 10, 20, 50, 100));
		}

		/// <summary>
		/// Because the class lists IDisposable again, the interface call reaches this method rather
		/// than the base one. The base cleanup runs first, then the identifier that the cash test
		/// sets to the live id is reset, along with the bank rule flag.
		/// </summary>
		public new void Dispose()
		{
			base.Dispose();
			Application.identifier = "com.DefaultCompany.Game";
			LoginManager.IsBankRequireRule = true;
		}

		// ---- the layout a scene would give ----

		private static void Win(GameObject frame)
		{
			// The frame's own Image is the one whose enabled flag the hand test checks; the WIN
			// child receives the win-type sprite.
			frame.AddComponent<Image>();
			Node(frame.transform, "WIN").AddComponent<Image>();
		}

		private static void Row(GameObject row)
		{
			// A lit row enables both Outlines and shows its Image child.
			Node(row.transform, "name").AddComponent<Outline>();
			Node(row.transform, "num").AddComponent<Outline>();
			Node(row.transform, "Image");
		}

		/// <summary>
		/// The odds button with its TextNum label beside it, under a node of its own.
		/// </summary>
		private static void OddsButton(Transform root, string field)
		{
			// The button is moved into a new "<field>Box" node so that TextNum sits beside it;
			// tests therefore use paths such as "changeOddsBox/changeOdds". Passing false to
			// SetParent keeps the button's local values. The arrow child is what turns 180 degrees
			// while the list is open.
			Transform button = root.Find(field);
			button.SetParent(Node(root, field + "Box").transform, false);
			Node(button.parent, "TextNum").AddComponent<Text>();
			Node(button, "UIarrow");
		}

		private static void BuildTable()
		{
			GameObject table = new GameObject("Game30", typeof(RectTransform));
			// The template stays inactive while it is built, so its components do not wake up
			// half-dressed.
			table.SetActive(false);
			UIGame30Root root = table.AddComponent<UIGame30Root>();
			// The array fields get 12 elements each; the loops below rely on the children this
			// creates, found by field name plus index.
			Engine.FillSerializedFields(root, 12);
			// Sprite index follows the win type, for example type 3 shows "type3". Reward type 2
			// shows "bouns0" and reward type 1 shows "bouns1".
			Set(root, "txtType", Sprites("type", 13));
			Set(root, "bounsRew", Sprites("bouns", 2));
			Transform t = table.transform;
			Win(t.Find("winCardType").gameObject);
			Win(t.Find("winCardTypeS").gameObject);
			// Twelve rows per layout. A win type lights the row one below its number: type 12
			// lights row 11 and type 4 lights row 3.
			for (int i = 0; i < 12; i++)
			{
				Row(t.Find("cardTypeOdds" + i).gameObject);
				Row(t.Find("cardTypeOddsS" + i).gameObject);
			}
			// Only the portrait slot gets the Card_back child. The landscape slot gets a Button
			// child that toggles the hold from the card itself.
			for (int i = 0; i < 5; i++)
			{
				Node(t.Find("fiveHold" + i), "ImageC");
				Node(t.Find("fiveHold" + i), "Card_back");
				Node(t.Find("fiveHoldS" + i), "ImageC");
				Node(t.Find("fiveHoldS" + i), "Button").AddComponent<Button>();
			}
			OddsButton(t, "changeOdds");
			OddsButton(t, "changeOddsS");
			// Both lists start hidden with eight rows; the room's odds decide how many of the rows
			// are shown.
			foreach (string list in new[] { "oddsScroll", "oddsScrollS" })
			{
				t.Find(list).gameObject.SetActive(false);
				for (int i = 0; i < 8; i++)
				{
					GameObject row = Node(t.Find(list), "row" + i);
					row.AddComponent<Button>();
					Node(row.transform, "label").AddComponent<Text>();
				}
			}
			// The banner stays hidden until a result carries a jackpot reward.
			GameObject banner = t.Find("BigBounsS").gameObject;
			banner.SetActive(false);
			banner.AddComponent<Image>();
			Node(banner.transform, "Image_Local").AddComponent<Image>();
			Node(banner.transform, "Text_Local").AddComponent<Text>();
			Engine.AddResource("Game30", table);
		}

		private static Sprite[] Sprites(string name, int count)
		{
			Sprite[] sprites = new Sprite[count];
			for (int i = 0; i < count; i++)
			{
				sprites[i] = Resources.Load<Sprite>(name + i);
			}
			return sprites;
		}

		// ---- the server's side ----

		private static string Room(params int[] odds)
		{
			// A logicSeq of 3 sets the sequence that later replies must carry to be accepted.
			return JsonUtility.ToJson(new TableInfo { logicSeq = 3, roomType = 5, betArry = new List<int>(odds) });
		}

		protected override UIGame30Root Root
		{
			get { return UIGame30Root.GetInstance(); }
		}

		/// <summary>
		/// The start's reply, at the room's logic sequence.
		/// </summary>
		private static void Hand(bool isDeal, int cardWinType, long winCoin, int rewardType = 0)
		{
			// Sub-message 18 is the start's reply. isDeal true is the deal, and false is the
			// result that closes the hand.
			Reply("30", 18, new SC_SUBS_GAME_START { logicSeq = 3, isDeal = isDeal, cardWinType = cardWinType, winCoin = winCoin, rewardType = rewardType });
		}

		// ---- the jobs ----

		[Fact]
		public void TheCardButtonsOfBothLayoutsHoldAndReleaseTheCard()
		{
			Click("fiveHoldBtn1");
			// The card rises over 0.2 s, from the resting y of -26 to -10, in both layouts, and
			// both hold buttons hide.
			Engine.Run(0.2f, 0.05f);
			Assert.True(Shown("fiveHold1/ImageC") && Find<Image>("fiveHoldS1").enabled);
			Assert.Equal(-10f, Find<Transform>("fiveHold1").localPosition.y, 3);
			Assert.Equal(-10f, Find<Transform>("fiveHoldS1").localPosition.y, 3);
			Assert.False(Shown("fiveHoldBtn1") || Shown("fiveHoldBtnS1"));

			// The landscape card's own Button releases the hold and restores both layouts.
			Click("fiveHoldS1/Button");
			Engine.Run(0.2f, 0.05f);
			Assert.False(Shown("fiveHoldS1/ImageC") || Find<Image>("fiveHold1").enabled);
			Assert.Equal(-26f, Find<Transform>("fiveHoldS1").localPosition.y, 3);
			Assert.True(Shown("fiveHoldBtn1") && Shown("fiveHoldBtnS1"));

			Click("fiveHoldBtnS1");
			// Holding from the landscape button shows the marks at once, with no time run.
			Assert.True(Shown("fiveHold1/ImageC") && Shown("fiveHoldS1/ImageC"));
		}

		[Fact]
		public void ChoosingOddsFromTheListSetsTheBetAndClosesTheList()
		{
			// Row 4 holds the fifth odds, 20. With seven odds, row 7 stays hidden.
			Assert.Equal("20", Text("oddsScroll/row4/label"));
			Assert.False(Shown("oddsScroll/row7"));
			Click("changeOddsBox/changeOdds");
			Assert.True(Shown("oddsScroll"));
			Click("oddsScroll/row3");
			Assert.Equal("10", Text("changeOddsBox/TextNum"));
			Assert.Equal("10", Text("changeOddsSBox/TextNum"));
			Assert.False(Shown("oddsScroll"));
			// maxOdds sets the bet without opening the list, and the list stays closed.
			Click("maxOdds");
			Assert.Equal("100", Text("changeOddsSBox/TextNum"));
			Assert.False(Shown("oddsScroll"));
			Click("changeOddsBox/changeOdds");
			Assert.True(Shown("oddsScroll"));
		}

		[Fact]
		public void TheLandscapeDropdownGrowsToItsCappedHeightAndFoldsAwayOnAChoice()
		{
			RectTransform list = Find<RectTransform>("oddsScrollS");
			Click("changeOddsSBox/changeOddsS");
			Engine.Run(0.3f, 0.05f);
			// Seven odds of 90 each pass the 565 cap.
			Assert.Equal(new Vector2(200, 565), list.sizeDelta);
			// While the list is open, the arrow is turned 180 degrees.
			Assert.Equal(180f, Find<Transform>("changeOddsSBox/changeOddsS/UIarrow").localRotation.eulerAngles.z, 3);

			// The bet changes at once, but the list stays shown until its 0.3 s fold ends.
			Click("oddsScrollS/row0");
			Assert.Equal("1", Text("changeOddsBox/TextNum"));
			Assert.True(Shown("oddsScrollS"));
			Engine.Run(0.3f, 0.05f);
			Assert.Equal(new Vector2(200, 0), list.sizeDelta);
			Assert.False(Shown("oddsScrollS") || Shown("oddsScroll"));
			Assert.Equal(0f, Find<Transform>("changeOddsSBox/changeOddsS/UIarrow").localRotation.eulerAngles.z, 3);

			// Room data with five odds: five rows, and the dropdown under the cap at 5 times 90.
			Reply(new SC_CMD_ROOM_DATA { cmd = 41, body = new FixRoomInfo { fixRoomPrivate = Room(2, 4, 6, 8, 10) } });
			Assert.True(Shown("oddsScrollS/row4"));
			Assert.False(Shown("oddsScrollS/row5"));
			Click("changeOddsSBox/changeOddsS");
			Engine.Run(0.3f, 0.05f);
			// Five rows of 90 make 450, under the cap.
			Assert.Equal(new Vector2(200, 450), list.sizeDelta);

			// The table gone, its handlers are gone with it.
			GameStateManager.ChangeState("CStateHome", false);
			// One frame lets the table's teardown finish. A false return from Notify for events 6
			// and 9 is read as no handler taking them.
			Engine.Step();
			Assert.False(GlobalEventNotify.GetInstance().Notify(6, null) || GlobalEventNotify.GetInstance().Notify(9, null));
		}

		[Fact]
		public void StartSendsSub18AndItsReplyShowsTheWinTypeLightsItsRowOnceOverAndAJackpotShowsTheBanner()
		{
			Click("startBtn");
			// No hand has been won yet, so the first start sends a bet of 0, and the wait mask
			// shows until the reply arrives.
			AssertSent("30", 18, "{\"iBet\":0}");
			Assert.NotNull(GameObject.Find(UIManager.UI_WAIT_MASK));

			// The deal: the win type shows in both layouts, its row unlit while the hand runs.
			Hand(true, 3, 250);
			Assert.Null(GameObject.Find(UIManager.UI_WAIT_MASK));
			Assert.Equal("type3", Find<Image>("winCardType/WIN").sprite.name);
			Assert.Equal("type3", Find<Image>("winCardTypeS/WIN").sprite.name);
			Assert.True(Find<Image>("winCardType").enabled && Find<Image>("winCardTypeS").enabled);
			// Normal win types use 593 by 78 in portrait and 1043 by 133 in landscape; type 12
			// below uses 805 by 212.
			Assert.Equal(new Vector2(593f, 78f), Find<RectTransform>("winCardType/WIN").sizeDelta);
			Assert.Equal(new Vector2(1043f, 133f), Find<RectTransform>("winCardTypeS/WIN").sizeDelta);
			// During the deal, type 3's row (row 2) stays unlit.
			Assert.False(Find<Outline>("cardTypeOdds2/name").enabled || Shown("cardTypeOddsS2/Image"));

			// The result: type 12 shows its art alone and larger, its row lit; a small jackpot
			// (none shown yet) puts the jackpot phrase's amount on the banner.
			Click("startBtn");
			// The next start sends the last reply's winCoin, 250.
			AssertSent("30", 18, "{\"iBet\":250}");
			Hand(false, 12, 400, 2);
			Assert.False(Find<Image>("winCardType").enabled || Find<Image>("winCardTypeS").enabled);
			Assert.Equal(new Vector2(805f, 212f), Find<RectTransform>("winCardTypeS/WIN").sizeDelta);
			Assert.True(Find<Outline>("cardTypeOdds11/name").enabled && Find<Outline>("cardTypeOddsS11/num").enabled);
			Assert.True(Shown("cardTypeOdds11/Image") && Shown("cardTypeOddsS11/Image"));
			// The banner appears within 0.1 s and holds the animation open; it is gone by 16 s,
			// when IsAnimationEnd turns true.
			Engine.Run(0.1f, 0.05f);
			Assert.True(Shown("BigBounsS"));
			Assert.Equal("bouns0", Find<Image>("BigBounsS/Image_Local").sprite.name);
			Assert.Equal("1,000,000", Text("BigBounsS/Text_Local"));
			Assert.False(Root.IsAnimationEnd());
			Engine.Run(16f, 0.5f);
			Assert.False(Shown("BigBounsS"));
			Assert.True(Root.IsAnimationEnd());
		}

		[Fact]
		public void TheNextDealStartsWithNoHoldLitRowOrWinArtOfTheLastHand()
		{
			// A message the table does not take passes no sequence check.
			Reply("30", 7, new SC_SUBS_GAME_START());
			Hand(true, 4, 0);
			// Card 3 is held from portrait and card 0 from landscape, so the reset below is
			// checked in both layouts.
			Click("fiveHoldBtn3");
			Click("fiveHoldBtnS0");
			Hand(false, 4, 50);
			Assert.True(Shown("cardTypeOdds3/Image") && Shown("fiveHoldS0/ImageC"));

			// A new deal clears holds, lit rows and win art; 0.2 s lets the held cards drop back
			// to -26.
			Hand(true, 0, 0);
			Engine.Run(0.2f, 0.05f);
			foreach (int i in new[] { 0, 3 })
			{
				Assert.False(Shown("fiveHold" + i + "/ImageC") || Find<Image>("fiveHoldS" + i).enabled);
				Assert.True(Shown("fiveHoldBtn" + i) && Shown("fiveHoldBtnS" + i));
				Assert.Equal(-26f, Find<Transform>("fiveHold" + i).localPosition.y, 3);
			}
			Assert.False(Shown("cardTypeOdds3/Image") || Shown("cardTypeOddsS3/Image") || Find<Outline>("cardTypeOddsS3/num").enabled);
			Assert.False(Shown("winCardType/WIN") || Shown("winCardTypeS/WIN"));

			// Type 12 lights row 11 only; the old row 3 stays dark.
			Hand(false, 12, 0);
			Assert.True(Shown("winCardType/WIN") && Shown("cardTypeOddsS11/Image"));
			Assert.False(Shown("cardTypeOdds3/Image"));
		}

		[Fact]
		public void TheJackpotReplyShowsTheCountersAndABigJackpotShowsItOnTheBigBanner()
		{
			Reply("30", 19, new SC_SUBS_QUERY_JACKPOT { logicSeq = 3, localJackpotScore = 1234, onlineJackpotScore = 56789 });
			// The counters are padded with zeros to nine digits.
			Assert.Equal("000001234", Text("localJackpot"));
			Assert.Equal("000056789", Text("onlineJackpotS"));
			// Reward type 1 puts the local jackpot, 1234, on the banner with thousands separators.
			Hand(false, 11, 0, 1);
			Engine.Run(0.1f, 0.05f);
			Assert.Equal("bouns1", Find<Image>("BigBounsS/Image_Local").sprite.name);
			Assert.Equal("1,234", Text("BigBounsS/Text_Local"));
		}

		[Fact]
		public void AMessageOutOfSequenceIsDroppedWithTheConnection()
		{
			// Sequence 9 differs from the room's 3, so the reply is dropped and the connection
			// closes. Even the later Hand at sequence 3 then changes nothing, and nothing is sent.
			Reply("30", 19, new SC_SUBS_QUERY_JACKPOT { logicSeq = 9, localJackpotScore = 1234 });
			Hand(true, 3, 250);
			Assert.Equal("", Text("localJackpot"));
			Assert.Null(Find<Image>("winCardType/WIN").sprite);
			Assert.Null(Sent());
		}

		[Fact]
		public void SaveSendsSub17AndItsReplyUpdatesTheCoinsWon()
		{
			Click("saveBtn");
			// Save is sub-message 17 and carries the last winCoin: 0 first, then the reply's 300.
			AssertSent("30", 17, "{\"iBet\":0}");
			Reply("30", 17, new SC_SUBS_GAME_START { logicSeq = 3, winCoin = 300 });
			Click("saveBtn");
			AssertSent("30", 17, "{\"iBet\":300}");
		}

		[Fact]
		public void BackDuringAHandShowsTheTipOtherwiseTheBoxWhoseOkGoesBackToTheLobby()
		{
			Hand(true, 0, 0);
			// During a dealt hand, back only shows the tip and opens no box.
			Click("backBtn");
			Assert.Equal("The game is not over yet, you cannot leave.", UIManager.Show(UIManager.GetTipsPanelName(), false).transform.Find("mTipsText").GetComponent<Text>().text);
			Assert.Null(GameObject.Find(UIManager.GetMessageBoxPanelName()));

			Hand(false, 0, 0);
			// Once the result is in, either back button opens the box. Cancel hides it, and OK
			// sends cmd 32 and shows the wait mask.
			Click("backBtnS");
			GameObject box = UIManager.Show(UIManager.GetMessageBoxPanelName(), false);
			Assert.Equal("Are you sure you want to leave?", box.transform.Find("mContentText").GetComponent<Text>().text);
			box.transform.Find("mCancelButton").GetComponent<Button>().onClick.Invoke();
			Assert.False(box.activeSelf);
			Click("backBtn");
			box.transform.Find("mOkButton").GetComponent<Button>().onClick.Invoke();
			Assert.Equal("{\"cmd\":32}", Sent());
			Assert.NotNull(GameObject.Find(UIManager.UI_WAIT_MASK));

			// The leave answer: another player's changes nothing, a refusal shows its reason and
			// keeps the table, a granted one brings its coins home.
			Reply("30", 3, new SC_SUBS_LEAVE { levelPlayerId = "other", result = true, jetton = 5 });
			// A leave by "other" keeps the wait mask.
			Assert.NotNull(GameObject.Find(UIManager.UI_WAIT_MASK));
			Reply("30", 3, new SC_SUBS_LEAVE { levelPlayerId = "me", result = false, reason = "not now" });
			// A refusal removes the mask, shows the reason, and keeps the game state and the 100
			// coins.
			Assert.Null(GameObject.Find(UIManager.UI_WAIT_MASK));
			Assert.Equal("not now", UIManager.Show(UIManager.GetTipsPanelName(), false).transform.Find("mTipsText").GetComponent<Text>().text);
			Assert.Equal(new object[] { "CStateGame", 100L }, new object[] { GameStateManager.GetCurState(), LoginManager.GetInstance().GetAccountBaseInfo().coin });
			Click("backBtn");
			box.transform.Find("mOkButton").GetComponent<Button>().onClick.Invoke();
			// A granted leave sets the coins to its jetton, 900, goes to CStateHome and shows the
			// lobby.
			Reply("30", 3, new SC_SUBS_LEAVE { levelPlayerId = "me", result = true, jetton = 900 });
			Assert.Null(GameObject.Find(UIManager.UI_WAIT_MASK));
			Assert.Equal(new object[] { "CStateHome", 900L }, new object[] { GameStateManager.GetCurState(), LoginManager.GetInstance().GetAccountBaseInfo().coin });
			Assert.NotNull(GameObject.Find(UIManager.UI_LOBBY));
		}

		[Fact]
		public void TheCashButtonOpensTheBankPageOfTheAppAndRule()
		{
			Click("cashBtn");
			// With the default identifier, cash opens the vertical bank page for room 30; with the
			// live id, it opens the other bank page.
			Assert.Equal("30", UIManager.Show(UIManager.GetBankPanelName(), false).GetComponent<UIBankPageForVertical>().mRoomId);

			Application.identifier = LoginManager.NORMAL_APP_LIVE_ID;
			Click("cashBtn");
			Assert.Equal("30", UIManager.Show(UIManager.GetBankGartaroPanelName(), false).GetComponent<UIBankGartaroPage>().mRoomId);
		}
	}
}
