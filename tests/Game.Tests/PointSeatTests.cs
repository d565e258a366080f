/*
 * Tests the point game's seats: the 2D seat UIPointPlayer with its game and watch poker views, the
 * 3D seat Point3DPlayerInfo, the detail panel a 3D seat opens, and the head-mask timer ring. Seat
 * builds a 2D seat, fills the serialized fields of its poker and talk parts, sets its mode and
 * stores it in mSeat. The Game and Watch properties read mSeat, so they always refer to the last
 * seat Seat made. Table adds the root that holds the seat places and the sit number set on sitting
 * down. Pages registered through Page are read by an accessor that is null while the page is
 * closed.
 */
using System;
using ClientProto;
using DG.Tweening;
using DominoProto;
using PointGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class PointSeatTests : EngineTest
	{
		/// <summary>
		/// Set by Seat; every Game and Watch lookup goes through it, so a test that builds a second
		/// seat reads that one afterwards.
		/// </summary>
		private UIPointPlayer mSeat;

		/// <summary>
		/// The table's root with the seat places of 5 and 7 seats.
		/// </summary>
		private static RootForPointGame Table()
		{
			RootForPointGame root = Make<RootForPointGame>("root", 7);
			root.gameObject.SetActive(true);
			return root;
		}

		/// <summary>
		/// A 2D seat laid out as its prefab would be, shown in the mode.
		/// </summary>
		private UIPointPlayer Seat(string name, EnPlayerMode mode)
		{
			this.mSeat = Make<UIPointPlayer>(name);
			// The true argument includes inactive children, so parts under whichever mode view is
			// hidden are filled too; only poker and talk parts are filled.
			foreach (Component part in this.mSeat.GetComponentsInChildren<Component>(true))
			{
				if (part is UIPointPlayerPoker || part is UIPointTalk)
				{
					Engine.FillSerializedFields(part, 2);
				}
			}
			this.mSeat.SetMode(mode, true);
			return this.mSeat;
		}

		/// <summary>
		/// Looked up by child name under the current seat; in these tests watch mode with a member
		/// shows Watch and hides Game.
		/// </summary>
		private UIPointPlayerPoker Game => Part<UIPointPlayerPoker>(this.mSeat, "mUIGame4PlayerPokerGame");

		private UIPointPlayerPoker Watch => Part<UIPointPlayerPoker>(this.mSeat, "mUIGame4PlayerPokerWatch");

		private static Point3DPlayerInfo Seat3D(string name)
		{
			Point3DPlayerInfo seat = Make<Point3DPlayerInfo>(name);
			// Only the head mask and the history result parts are filled, each found by child name
			// before the seat is activated.
			Engine.FillSerializedFields(seat.transform.Find("m_HeadMaskScp").GetComponent<Point3DPlayerHeadMask>());
			Engine.FillSerializedFields(seat.transform.Find("m_SpecialForHisResult").GetComponent<UIPointPlayerResult>());
			seat.gameObject.SetActive(true);
			return seat;
		}

		[Fact]
		public void SeatTakesItsPlaceForFiveOrSevenSeats()
		{
			// Seven-seat place 2 is put at x 7 so that UpdatePosition(2, 7) can be checked by
			// position alone.
			Table().GetSevenSeat(2).position = new Vector3(7f, 0f, 0f);
			Seat("PlayerInfo_0 (1)", EnPlayerMode.enPlayerMode_Game);
			Transform five = this.mSeat.transform.Find("playerFivePosition");
			// Detached so its world position is exactly 1, 2, 0; SetPosition moves the seat there
			// and shows only the five-seat layout.
			five.SetParent(null);
			five.position = new Vector3(1f, 2f, 0f);
			this.mSeat.SetPosition();
			Assert.Equal(new Vector3(1f, 2f, 0f), this.mSeat.transform.position);
			Assert.True(Obj(this.Game, "mFiveSeatLayout").activeSelf);
			Assert.False(Obj(this.Game, "mSevenSeatLayout").activeSelf || Obj(this.Game, "mCardRoot").activeSelf);

			this.mSeat.UpdatePosition(2, 7);
			Assert.Equal(7f, this.mSeat.transform.position.x);
			// A table size with no place for the seat hides it.
			UnityEngine.Object.Destroy(this.mSeat.transform.Find("playerSevenPosition").gameObject);
			// Destroy takes effect at the end of the frame, so one step is needed before the seat
			// finds its seven-seat place gone.
			Engine.Step();
			this.mSeat.SetPosition(-1, 7);
			Assert.False(this.mSeat.gameObject.activeSelf);
		}

		[Fact]
		public void BindingAMemberOrNoneAndEmptyingTheSeat()
		{
			EnterRoom(1000, 100, 5000);
			Table();
			// A watch-mode seat with a member shows the poker root and the watch view, whose name
			// and coin texts take the member's name and jetton.
			Seat("PlayerInfo_0 (2)", EnPlayerMode.enPlayerMode_Watch).SetMember(new RoomMember { id = "u3", name = "Flo", jetton = 900 }, 2, "r1");
			Assert.True(Obj(this.mSeat, "mPokerRootObj").activeSelf && this.Watch.gameObject.activeSelf);
			Assert.False(this.Game.gameObject.activeSelf);
			Assert.Equal(("Flo", "900"), (Part<Text>(this.Watch, "mNameText").text, Part<Text>(this.Watch, "mCoinText").text));

			// A null member empties the seat to the sit-down root, and SwitchSitdown(false) swaps
			// that for the invite root.
			this.mSeat.SetRoomMember(null, 2, "r1");
			Assert.False(Obj(this.mSeat, "mPokerRootObj").activeSelf || this.Watch.gameObject.activeSelf);
			Assert.True(Obj(this.mSeat, "mSitdownRootObj").activeSelf);
			this.mSeat.SwitchSitdown(false);
			Assert.True(Obj(this.mSeat, "mInviteRootObj").activeSelf);

			// In game mode, ClearSeat empties everything set before it: the id, the turn chip, the
			// name, and the bet text from Bet, leaving the invite root.
			this.mSeat.ChangeMode(EnPlayerMode.enPlayerMode_Game, true);
			this.mSeat.SetMember(new RoomMember { id = "u4", name = "Gus", jetton = 10 }, 2, "r1");
			this.mSeat.Bet((ja)1, 30);
			this.mSeat.ClearSeat(30);
			Assert.True(Obj(this.mSeat, "mInviteRootObj").activeSelf);
			Assert.False(Obj(this.mSeat, "mPokerRootObj").activeSelf);
			Assert.Equal(("", 0L, ""), (this.mSeat.GetID(), this.mSeat.GetTurnChip(), Part<Text>(this.Game, "mNameText").text));
			Assert.False(Obj(this.Game, "mBetText").activeSelf);
		}

		[Fact]
		public void SitdownOnBothSeatsNeedsTheMinimumThenOpensTheBuyInWithTheSeatNumber()
		{
			// The page accessors return the page only while it is open, which is how a refused
			// sit-down shows up as a null buy-in page.
			Func<UITipsPage> tips = Page<UITipsPage>(UIManager.GetTipsPanelName());
			Func<UITakeCoinPage> take = Page<UITakeCoinPage>(UIManager.GetTakeCoinPanelName());
			EnterRoom(50, 100, 800);
			RootForPointGame root = Table();
			Seat("PlayerInfo_0 (3)", EnPlayerMode.enPlayerMode_Watch).SetMember(null, 6, "r7");
			Button sit = Part<Button>(this.mSeat, "mSitdownButton");
			// The first press is refused: only the tip appears and no buy-in page opens.
			sit.onClick.Invoke();
			Assert.Equal("You need more coins to sit down here.", Part<Text>(tips(), "mTipsText").text);
			Assert.Null(take());

			LoginManager.GetInstance().mAccountBaseInfo.coin = 300;
			sit.onClick.Invoke();
			// With 300 coins the buy-in page opens holding all 300, game 4, room r7 and chair 6
			// from SetMember, and the table's sit number becomes 3, the number in the seat's name.
			Assert.Equal((300L, "4", "r7", 6, 3), (take().mTakeCoin, take().mGameId, take().mRoomId, take().mChairId, root.mCurSitNum));
			Assert.Equal("800", Part<Text>(take(), "mMaxCoinText").text);

			// The 3D seat: the room is the one entered, the seat number its whole name.
			Point3DPlayerInfo seat3D = Seat3D("5");
			seat3D.SetPlayerMode(EnPlayerMode.enPlayerMode_Watch);
			// Init(4) gives chair 4; in watch mode with no member, the sit-down part shows.
			seat3D.Init(4);
			Assert.True(Obj(seat3D, "m_SitdownGo").activeSelf);
			seat3D.OnInfoClick();
			Assert.Equal(("r1", 4, 5), (take().mRoomId, take().mChairId, root.mCurSitNum));
			// At 99 coins the click is refused; the page is closed first so the null check proves
			// the click did not reopen it.
			LoginManager.GetInstance().mAccountBaseInfo.coin = 99;
			take().gameObject.SetActive(false);
			seat3D.OnInfoClick();
			Assert.Null(take());
		}

		[Fact]
		public void ConfirmingTheTakeCoinPageEntersTheRoomAtTheSeatsChairAndClosesIt()
		{
			// The server is opened before the seat, so the room-enter request can be read with
			// Sent.
			Server();
			Func<UITakeCoinPage> take = Page<UITakeCoinPage>(UIManager.GetTakeCoinPanelName());
			EnterRoom(300, 100, 800);
			Table();
			Seat("PlayerInfo_0 (3)", EnPlayerMode.enPlayerMode_Watch).SetMember(null, 6, "r7");
			this.Click("PlayerInfo_0 (3)/mSitdownButton");
			this.Click(UIManager.GetTakeCoinPanelName() + "/mConfirmButton");
			CS_CMD_ROOM_ENTER sent = this.Sent<CS_CMD_ROOM_ENTER>();
			// Confirm sends cmd 31 with the page's values (game 4, room r7, the 300 coins, chair
			// 6) and then closes the page.
			Assert.Equal((31, "4", "r7", 300L, 6), (sent.cmd, sent.body.gameid, sent.body.roomid, sent.body.coin, sent.body.chair));
			Assert.Null(take());
		}

		[Fact]
		public void FoldTurnCardsAndTheirTween()
		{
			Seat("PlayerInfo_0 (0)", EnPlayerMode.enPlayerMode_Game).SetMember(new RoomMember { name = "Hal" }, 0, "r1");
			this.mSeat.ChangeTurnState(true);
			Assert.True(Obj(this.Game, "mLightObj").activeSelf);
			Image first = Part<Image>(this.Game, "mCards0");
			// The cards stay face down, sprite back, until ShowSelfCards turns them; each sprite
			// is named after its card value.
			this.mSeat.ShowCards(12, 25);
			Assert.Equal("back", first.sprite.name);
			this.mSeat.ShowSelfCards();
			Assert.Equal(("12", "25"), (first.sprite.name, Part<Image>(this.Game, "mCards1").sprite.name));
			this.mSeat.ShowCardType(7);
			Assert.Equal("7 points", Part<Text>(this.Game, "mCardTypeText").text);
			// Folding greys the cards and shows the fold mark, and RefreshPokerViews sets the
			// colour back to white.
			this.mSeat.FoldCards();
			Assert.True(this.mSeat.IsPlayerFold && Obj(this.Game, "mFoldObj").activeSelf);
			Assert.Equal(Color.gray, first.color);
			this.mSeat.RefreshPokerViews();
			Assert.Equal(Color.white, first.color);

			Transform target = new GameObject("middle").transform;
			target.position = new Vector3(0f, -3f, 0f);
			// 0.35 s of frames lets the tween finish; the card root then sits at the target's y to
			// three decimals.
			Tween move = this.mSeat.MoveCardsTween(true, target);
			Engine.Run(0.35f);
			Assert.False(move.IsActive());
			Assert.Equal(-3f, Part<Transform>(this.Game, "mCardRoot").position.y, 3);
			// Without a target, MoveCards returns null and puts the card root straight back at its
			// local origin.
			Assert.Null(this.mSeat.MoveCards(false, null));
			Assert.Equal(Vector3.zero, Part<Transform>(this.Game, "mCardRoot").localPosition);

			this.mSeat.BeginCardAnimation();
			Assert.True(Obj(this.Game, "mPointSendCardAnimation").activeSelf);
			this.mSeat.FinishSendCard();
			Assert.False(Obj(this.Game, "mPointSendCardAnimation").activeSelf);

			// Another seat's cards stay face down.
			Seat("PlayerInfo_0 (4)", EnPlayerMode.enPlayerMode_Game).ShowPokerCards(3, 9);
			this.mSeat.RevealSelfCards();
			Assert.Equal("back", Part<Image>(this.Game, "mCards0").sprite.name);
		}

		[Fact]
		public void ANewHandOnAFoldedSeatShowsNoFoldPointsOrResult()
		{
			Seat("PlayerInfo_0 (0)", EnPlayerMode.enPlayerMode_Game).SetMember(new RoomMember { name = "Hal" }, 0, "r1");
			this.mSeat.ShowCardType(5);
			this.mSeat.FoldCards();
			this.mSeat.ShowSettlement();
			// Points, fold and settlement set during one hand are all cleared by ResetPlayerView
			// for the next.
			this.mSeat.ResetPlayerView();
			Assert.False(Obj(this.Game, "mFoldObj").activeSelf || Obj(this.Game, "mCardTypeText").activeSelf || Obj(this.Game, "mResultObj").activeSelf);
		}

		[Fact]
		public void HistoryResultCoinsBetsChatAndTips()
		{
			// A set history member in watch mode still shows the game view, with the win written
			// as +300 and card sprites taken from handCards.
			Seat("PlayerInfo_0 (1)", EnPlayerMode.enPlayerMode_Watch).ShowHistoryMember(new hisMemberInfo { bIsSet = true, name = "Ivy", handCards = new[] { 8, 30 }, winJetton = 300 }, false);
			Assert.True(this.Game.gameObject.activeSelf && !this.Watch.gameObject.activeSelf);
			Assert.Equal(("Ivy", "+300", "30"), (Part<Text>(this.Game, "mNameText").text, Part<Text>(this.Game, "mResultText").text, Part<Image>(this.Game, "mCards1").sprite.name));
			// Passing false as the third argument hides the cards; an unset member then shows the
			// invite root.
			this.mSeat.ShowHistoryInfo(new hisMemberInfo { bIsSet = true, handCards = new[] { 8, 30 } }, false, false);
			Assert.False(Obj(this.Game, "mCards0").activeSelf);
			this.mSeat.ShowHistoryInfo(new hisMemberInfo(), false);
			Assert.True(Obj(this.mSeat, "mInviteRootObj").activeSelf);

			this.mSeat.SetMode(EnPlayerMode.enPlayerMode_Game, true);
			this.mSeat.ShowSettlement();
			Assert.True(Obj(this.Game, "mResultObj").activeSelf);
			// Pot results show the win with a sign and thousands separators, so 1200 becomes
			// +1,200.
			this.mSeat.ShowPotCompare(new PotCmpRes { winJetton = 1200 });
			Assert.Equal("+1,200", Part<Text>(this.Game, "mResultText").text);
			this.mSeat.HidePotResult();
			Assert.False(Obj(this.Game, "mResultText").activeSelf);
			// Cards missing from the highlight list grey out: 5 turns grey while 6 stays white.
			this.mSeat.ShowPlayerCompare(new CmpPlayer { handCards = new[] { 5, 6 } }, new[] { 6 });
			Assert.Equal(("5", Color.gray, Color.white), (Part<Image>(this.Game, "mCards0").sprite.name, Part<Image>(this.Game, "mCards0").color, Part<Image>(this.Game, "mCards1").color));

			this.mSeat.ShowCoin(1500);
			Assert.Equal("1,500", Part<Text>(this.Game, "mCoinText").text);
			this.mSeat.RefreshCoin(200);
			Assert.Equal(200, this.mSeat.GetPokerCoin());
			// Bet and PlaceBet on the same state add up, 100 + 50 = 150, and the state image is
			// named ja plus the state number.
			this.mSeat.Bet((ja)2, 100);
			this.mSeat.PlaceBet((ja)2, 50);
			Assert.Equal(("150", "ja2"), (Part<Text>(this.Game, "mBetText").text, Part<Image>(this.Game, "mBetStateImage").sprite.name));

			this.mSeat.Talk(true, "hi", null);
			Assert.Equal("hi", Part<Text>(this.mSeat, "mTalk/mTalkText").text);
			// The tip lasts the given second, so 1.1 s of frames hides it.
			this.mSeat.ShowTip("Wait", 1f);
			Assert.Equal("Wait", Part<Text>(this.Game, "mTipText").text);
			Engine.Run(1.1f);
			Assert.False(Obj(this.Game, "mTipText").activeSelf);
		}

		[Fact]
		public void The3DSeatShowsOccupantEmptySeatAndChairStatus()
		{
			Table();
			Point3DPlayerInfo seat = Seat3D("2");
			// A member who is not ready shows the head with the black mask; the head texture is
			// named after the icon, and chips get separators.
			seat.SetPlayerInfo(new RoomMember { name = "Jo", icon = "7", jetton = 2500, bReady = false });
			Assert.True(Obj(seat, "m_HeadGo").activeSelf && Obj(seat, "m_HeadBlackMaskGo").activeSelf);
			Assert.Equal(("Jo", "2,500"), (Part<TextMesh>(seat, "m_NameText").text, Part<TextMesh>(seat, "m_ChipText").text));
			Material head = Get<Material>(seat, "m_HeadMaterial");
			Assert.Equal("7", head.mainTexture.name);

			// A cleared seat shows the invite part, and watch mode turns that into the sit-down
			// part.
			seat.ClearPlayerInfo();
			Assert.True(Obj(seat, "m_InviteGo").activeSelf);
			Assert.False(Obj(seat, "m_HeadGo").activeSelf || Obj(seat, "m_HeadBlackMaskGo").activeSelf);
			seat.SetPlayerMode(EnPlayerMode.enPlayerMode_Watch);
			Assert.True(Obj(seat, "m_SitdownGo").activeSelf && !Obj(seat, "m_InviteGo").activeSelf);

			// A chair status fills name and chips the same way and masks a player who is not
			// playing; an unset status shows a dash for chips.
			seat.SetChairStatus(new ChairStatus { bIsSet = true, playerNickName = "Kim", totalJetton = 40, isPlaying = false });
			Assert.Equal(("Kim", "40"), (Part<TextMesh>(seat, "m_NameText").text, Part<TextMesh>(seat, "m_ChipText").text));
			Assert.True(Obj(seat, "m_HeadBlackMaskGo").activeSelf);
			seat.SetChairStatus(new ChairStatus());
			Assert.Equal("-", Part<TextMesh>(seat, "m_ChipText").text);
			// Chips, win and fee go on three lines: 1000, 50 and 5 give 1,000, +50 and Fee: 5.
			seat.UpdateChipText(1000, 50, 5);
			Assert.Equal("1,000\n+50\nFee: 5", Part<TextMesh>(seat, "m_ChipText").text);

			Transform d = seat.transform.Find("m_DGo");
			d.position = new Vector3(3f, 1f, 0f);
			// The chat position is the D marker's position.
			seat.EnableD(true);
			Assert.True(d.gameObject.activeSelf);
			Assert.Equal(d.position, seat.GetChatPosition());
		}

		[Fact]
		public void The3DHistoryRowShowsWinningsFeeHandTypeAndTheFoldMask()
		{
			Table();
			Point3DPlayerInfo seat = Seat3D("1");
			// Chair id 2 shows as 3, betState 1 gives the FOLD text and the black mask, win and
			// fee go on two lines, and cards 4 and 5 give 9 points in the hand-type text.
			seat.SetPlayerHisInfo(new hisMemberInfo { bIsSet = true, iChairId = 2, betState = 1, name = "Lu", icon = "3", winJetton = 300, feeJetton = 15, handCards = new[] { 4, 5 } });
			Assert.Equal(("3", "FOLD", "Lu"), (Part<TextMesh>(seat, "m_ChairText").text, Part<TextMesh>(seat, "m_SpecialForHistoryText").text, Part<TextMesh>(seat, "m_NameText").text));
			Assert.True(Obj(seat, "m_HeadBlackMaskGo").activeSelf);
			Assert.Equal("300\nFee: 15", Part<TextMesh>(seat, "m_ChipText").text);
			TextMesh handType = Part<TextMesh>(seat, "m_SpecialForHisResult/mCenterText");
			Assert.Equal("9 points", handType.text);
			Assert.True(handType.gameObject.activeSelf);

			// After HisGameResult, a later row with no fold state or cards drops the mask and the
			// hand type, and a loss prints as -20 with no plus.
			seat.HisGameResult();
			seat.SetPlayerHisInfo(new hisMemberInfo { bIsSet = true, name = "Mo", winJetton = -20 });
			Assert.False(Obj(seat, "m_HeadBlackMaskGo").activeSelf || handType.gameObject.activeSelf);
			Assert.Equal("-20", Part<TextMesh>(seat, "m_ChipText").text);
			// A row that is not set shows the invite part even when it carries a chair id.
			seat.SetPlayerHisInfo(new hisMemberInfo { iChairId = 4 });
			Assert.True(Obj(seat, "m_InviteGo").activeSelf && !Obj(seat, "m_HeadGo").activeSelf);
		}

		[Fact]
		public void ClickingAnOccupied3DSeatOpensOrClosesItsDetails()
		{
			// The controller sits in the table's page; its panel is the detail page, hidden, above it.
			UGUIHelper ui = Make<UGUIHelper>("ui");
			Transform uiRoot = ui.transform.Find("mUIRoot");
			InfoDetailForPointGame detail = Make<InfoDetailForPointGame>("detail");
			detail.transform.SetParent(Node(uiRoot, "Game5").transform, false);
			GameObject panel = Obj(detail, "mPanel");
			panel.name = UIPageHelper.GetInfoDetailUIName();
			panel.transform.SetParent(uiRoot, false);
			panel.SetActive(false);
			ui.gameObject.SetActive(true);
			detail.gameObject.SetActive(true);
			Point3DPlayerInfo seat = Seat3D("0");
			// The member is ready; the first click opens the panel filled with the member's name
			// and jetton, and a second click closes it.
			seat.SetPlayerInfo(new RoomMember { name = "Ned", jetton = 70, bReady = true });
			seat.OnInfoClick();
			Assert.True(panel.activeSelf);
			Assert.Equal(("Ned", "70"), (Part<Text>(detail, "mNameText").text, Part<Text>(detail, "mCoinText").text));
			seat.OnInfoClick();
			Assert.False(panel.activeSelf);
		}

		[Fact]
		public void TheTimerRingRunsFromGreenToRedWarnsOnceAndHides()
		{
			Point3DPlayerHeadMask ring = Make<Point3DPlayerHeadMask>("ring");
			Material mat = Get<Material>(ring, "m_HeadMaskMaterial");
			// (20000 − 5000) / 20000 = 0.75, and 0.75 × 360 gives the starting angle of 270.
			ring.Play(5000, 20000);
			Assert.True(ring.gameObject.activeSelf);
			Assert.Equal(270f, mat.GetFloat("_Angle"), 1);
			// A full 20000 restarts the ring at the green start colour.
			ring.Play(20000, 20000);
			Assert.Equal(new Color(97 / 255f, 236 / 255f, 110 / 255f), mat.color);
			// After 7 of 20 s the angle is 0.35 × 360 = 126 and the colour is 40% of the way to
			// yellow; by 12 s it is fully yellow.
			Engine.Run(7f);
			Assert.Equal(0.35f * 360f, mat.GetFloat("_Angle"), 0);
			Assert.Equal(Color.Lerp(new Color(97 / 255f, 236 / 255f, 110 / 255f), new Color(234 / 255f, 222 / 255f, 62 / 255f), 0.4f), mat.color);
			Engine.Run(5f);
			Assert.Equal(new Color(234 / 255f, 222 / 255f, 62 / 255f), mat.color);

			// Running 8.5 s more passes the 20 s end; the number of split pieces minus one shows
			// the warning sound was logged exactly once, and the ring hides.
			Assert.Equal(1, Printed(() => Engine.Run(8.5f)).Split("sound DOMINO_TIME_OUT").Length - 1);
			Assert.False(ring.gameObject.activeSelf);

			// CloseTimer hides a running ring before its time is up.
			ring.Play(10000, 20000);
			Engine.Run(1f);
			ring.CloseTimer();
			Assert.False(ring.gameObject.activeSelf);
		}
	}
}
