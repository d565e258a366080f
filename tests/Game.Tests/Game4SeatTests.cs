/*
 * Checks one four-player table seat shown in watch or game mode: binding a member, empty-seat
 * views, sit-down limits, bets and the clock, dealing and showdown, history rows and the chat
 * bubble. Seat builds the seat and stores it in mSeat, and the Game and Watch properties read its
 * two poker views from there, so every test calls Seat before using them. EnterRoom's arguments
 * work as the player's coins, then the room's minimum and maximum, as the sit-down checks read
 * them.
 */
using ClientProto;
using DG.Tweening;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class Game4SeatTests : EngineTest
	{
		/// <summary>
		/// The last seat made by Seat; it stays null until Seat runs.
		/// </summary>
		private UIGame4Player mSeat;

		/// <summary>
		/// A seat laid out as its prefab would be, shown in the mode.
		/// </summary>
		private UIGame4Player Seat(EnPlayerMode mode)
		{
			this.mSeat = Make<UIGame4Player>("seat");
			// The poker, chip and talk parts get two-element arrays, which is where the two cards
			// mCards0 and mCards1 come from.
			foreach (Component part in this.mSeat.GetComponentsInChildren<Component>(true))
			{
				if (part is UIGame4PlayerPoker || part is UIGame4PlayerChip || part is UIGame4Talk)
				{
					Engine.FillSerializedFields(part, 2);
				}
			}
			// This is the arrow that the sit-down check shows or hides.
			new GameObject("jiantou").transform.SetParent(this.mSeat.transform.Find("mSitdownRootObj"), false);
			this.mSeat.SetGameMode(mode, true);
			return this.mSeat;
		}

		private UIGame4PlayerPoker Game => Part<UIGame4PlayerPoker>(this.mSeat, "mUIGame4PlayerPokerGame");

		private UIGame4PlayerPoker Watch => Part<UIGame4PlayerPoker>(this.mSeat, "mUIGame4PlayerPokerWatch");

		[Fact]
		public void BindingShowsTheMemberInTheModesViewOrInviteOrSitdown()
		{
			// The player has 1000 coins in a room with a minimum of 100 and a maximum of 5000.
			EnterRoom(1000, 100, 5000);
			RoomMember member = new RoomMember { id = "u7", name = "Ann", jetton = 1500 };
			Seat(EnPlayerMode.enPlayerMode_Watch).SetPlayer(member, 3, "r1");
			Assert.True(Obj(this.mSeat, "mPokerRootObj").activeSelf);
			Assert.False(Obj(this.mSeat, "mSitdownRootObj").activeSelf);
			Assert.True(this.Watch.gameObject.activeSelf);
			Assert.False(this.Game.gameObject.activeSelf);
			Assert.Equal("Ann", Part<Text>(this.Watch, "mNameText").text);
			// The member's 1500 jetton shows with a thousands separator.
			Assert.Equal("1,500", Part<Text>(this.Watch, "mCoinText").text);
			Assert.Equal("u7", this.mSeat.GetID());

			// An empty seat: sit-down for a watcher, its arrow only from twice the minimum.
			this.mSeat.SetPlayerState(null, 3, "r1");
			Assert.False(Obj(this.mSeat, "mPokerRootObj").activeSelf);
			Assert.True(Obj(this.mSeat, "mSitdownRootObj").activeSelf);
			Assert.True(Obj(this.mSeat, "mSitdownRootObj/jiantou").activeSelf);
			// 199 is below twice the minimum of 100, so the arrow hides; at 200 it would show.
			LoginManager.GetInstance().mAccountBaseInfo.coin = 199;
			this.mSeat.RefreshSitdownButton();
			Assert.False(Obj(this.mSeat, "mSitdownRootObj/jiantou").activeSelf);

			// In game mode an empty seat shows the invite view instead; ShowInvite(true) swaps it
			// for sit-down.
			this.mSeat.SetMode(EnPlayerMode.enPlayerMode_Game, true);
			this.mSeat.SetPlayer(null, 3, "r1");
			Assert.True(Obj(this.mSeat, "mInviteRootObj").activeSelf);
			this.mSeat.ShowInvite(true);
			Assert.False(Obj(this.mSeat, "mInviteRootObj").activeSelf);
			Assert.True(Obj(this.mSeat, "mSitdownRootObj").activeSelf);
		}

		[Fact]
		public void EmptyingASeatSweepsItsChipsToThePot()
		{
			Seat(EnPlayerMode.enPlayerMode_Game).SetPlayer(new RoomMember { id = "u1", name = "Bo", jetton = 80 }, 0, "r1");
			this.mSeat.AddTurnChip((texaspb.BetState)2, 40);
			Transform chip = this.mSeat.transform.Find("mPlayerStartUpChip");
			Transform pot = chip.Find("mPotTransform");
			pot.position = new Vector3(5f, 0f, 0f);
			// The seat's id and turn chip clear at once, and the chip shows the 40. By 0.3 s it
			// has grown to full scale; by 0.65 s it is hidden and back at local zero.
			this.mSeat.ShowEmptySeat(40);
			Assert.True(Obj(this.mSeat, "mInviteRootObj").activeSelf);
			Assert.Equal("", this.mSeat.GetID());
			Assert.Equal(0, this.mSeat.GetTurnChip());
			Assert.True(chip.gameObject.activeSelf);
			Assert.Equal("40", Part<Text>(chip, "mChipText").text);
			Engine.Run(0.3f);
			Assert.Equal(1f, chip.localScale.y, 3);
			Engine.Run(0.35f);
			Assert.False(chip.gameObject.activeSelf);
			Assert.Equal(Vector3.zero, chip.localPosition);

			// Nothing in: no chips move.
			this.mSeat.ShowPlayerHide(0);
			Assert.False(chip.gameObject.activeSelf);
		}

		[Fact]
		public void SitdownNeedsTheRoomMinimumThenOpensTheTakeCoinPage()
		{
			// Both are read lazily; take() is null until the take-coin page opens.
			System.Func<UITipsPage> tips = Page<UITipsPage>(UIManager.GetTipsPanelName());
			System.Func<UITakeCoinPage> take = Page<UITakeCoinPage>(UIManager.GetTakeCoinPanelName());
			// 99 coins is below the minimum of 100.
			EnterRoom(99, 100, 500);
			Seat(EnPlayerMode.enPlayerMode_Watch).SetPlayer(null, 5, "r9");
			Button sit = Part<Button>(this.mSeat, "mSitdownButton");
			sit.onClick.Invoke();
			Assert.Equal("You need more coins to sit down here.", Part<Text>(tips(), "mTipsText").text);
			Assert.Null(take());

			// Exactly the minimum is enough. The page takes 100, with a maximum of 500, game "4",
			// room "r9" and chair 5.
			LoginManager.GetInstance().mAccountBaseInfo.coin = 100;
			sit.onClick.Invoke();
			UITakeCoinPage page = take();
			Assert.Equal(100, page.mTakeCoin);
			Assert.Equal("500", Part<Text>(page, "mMaxCoinText").text);
			Assert.Equal(("4", "r9", 5), (page.mGameId, page.mRoomId, page.mChairId));

			// More than the room's maximum: the page offers the maximum.
			LoginManager.GetInstance().mAccountBaseInfo.coin = 9000;
			sit.onClick.Invoke();
			Assert.Equal("500", Part<Text>(page, "mTakeCoinText").text);
		}

		[Fact]
		public void BetsAddUpAndTheClockRunsOutAndHides()
		{
			Seat(EnPlayerMode.enPlayerMode_Game).SetPlayer(new RoomMember { name = "Cy", jetton = 300 }, 1, "r1");
			this.mSeat.AddTurnChip((texaspb.BetState)1, 20);
			this.mSeat.AddBetChip((texaspb.BetState)3, 30);
			// Turn chip 20 plus bet chip 30 makes 50, and the bet state follows the last chip
			// added, 3.
			Assert.Equal("50", Part<Text>(this.Game, "mBetText").text);
			Assert.Equal("BetState3", Part<Image>(this.Game, "mBetStateImage").sprite.name);
			Assert.Equal(3, this.mSeat.GetBetState());

			Image clock = Part<Image>(this.Game, "mClockImage");
			this.mSeat.ShowTime();
			Assert.True(clock.gameObject.activeSelf);
			Engine.Run(6f);
			// The fill falls evenly over 15 s, so 6 s leaves 0.6. RefreshTime(12000) marks 12 s
			// gone, leaving 0.2, and 3.1 s more empties and hides the clock.
			Assert.Equal(0.6f, clock.fillAmount, 2);
			this.mSeat.SetPlayingState(true);
			this.mSeat.RefreshTime(12000);
			Assert.Equal(0.2f, clock.fillAmount, 2);
			Engine.Run(3.1f);
			Assert.False(clock.gameObject.activeSelf);
			// A seat out of the hand shows no clock.
			this.mSeat.SetIdentity(false);
			this.mSeat.ShowTimeEx(0);
			Assert.False(clock.gameObject.activeSelf);

			// Light, gray and start-up chip show in the game view only, and the shine goes off
			// within 1.1 s.
			this.mSeat.SetLight(true);
			this.mSeat.PlayShine();
			this.mSeat.ShowPlayingGray();
			this.mSeat.ShowStartUpChip();
			Assert.True(Obj(this.Game, "mLightObj").activeSelf && Obj(this.Game, "mGrayObj").activeSelf && Obj(this.Game, "mStartUpChipObj").activeSelf);
			Assert.True(Obj(this.Game, "mShineObj").activeSelf);
			Engine.Run(1.1f);
			Assert.False(Obj(this.Game, "mShineObj").activeSelf);
			Assert.False(Obj(this.Watch, "mLightObj").activeSelf);
		}

		[Fact]
		public void StoppingTheClockTakesInOnlyAFullGrownChip()
		{
			Seat(EnPlayerMode.enPlayerMode_Game).SetPlayer(null, 1, "r1");
			// With the game view off, the turn chip still grows. At 0.1 s HideClock leaves it
			// showing; at 0.4 s it is grown, and StopClock then takes it in.
			this.Game.gameObject.SetActive(false);
			this.mSeat.AddTurnChip((texaspb.BetState)1, 20);
			Transform chip = this.mSeat.transform.Find("mPlayerStartUpChip");
			Engine.Run(0.1f);
			this.mSeat.HideClock();
			Assert.True(chip.gameObject.activeSelf);
			Engine.Run(0.3f);
			this.mSeat.StopClock();
			Assert.False(chip.gameObject.activeSelf);
		}

		[Fact]
		public void CardsDealMoveAndShowTheShowdown()
		{
			Seat(EnPlayerMode.enPlayerMode_Game).SetPlayer(new RoomMember { name = "Di" }, 2, "r1");
			Image first = Part<Image>(this.Game, "mCards0");
			Image second = Part<Image>(this.Game, "mCards1");
			// Sprites are named by card value, and each card flips from an x scale of 0 to 1
			// within the 0.2 s.
			this.mSeat.ShowShootMyCard(new[] { 12, 40 }, true, 0.2f);
			Assert.Equal(("12", "40"), (first.sprite.name, second.sprite.name));
			Assert.Equal(0f, first.transform.localScale.x);
			Engine.Run(0.25f);
			Assert.Equal(1f, second.transform.localScale.x, 3);
			Assert.True(Obj(this.Game, "mSwitchLookCard").activeSelf);

			Transform cards = this.Game.transform.Find("mCardRoot");
			Transform target = new GameObject("pot").transform;
			target.position = new Vector3(0f, 4f, 0f);
			// The returned tween carries the card root to the target within 0.35 s. Calling with
			// false returns null and puts the root back at local zero.
			Tween move = this.mSeat.ShowAllCardStart(true, target);
			Engine.Run(0.35f);
			Assert.False(move.IsActive());
			Assert.Equal(4f, cards.position.y, 3);
			Assert.Null(this.mSeat.ShowShowAllCardStart(false, null));
			Assert.Equal(Vector3.zero, cards.localPosition);

			// 7 is not among the five best cards 40 to 44, so it turns gray, while 40 stays white.
			this.mSeat.ShowShowDown(new CmpPlayer { handCards = new[] { 7, 40 } }, new[] { 40, 41, 42, 43, 44 });
			Assert.Equal(("7", Color.gray, Color.white), (first.sprite.name, first.color, second.color));
			this.mSeat.ShowPotCompare(new PotCmpRes { winJetton = 2000 });
			// A win is shown with a plus sign and a thousands separator.
			Assert.Equal("+2,000", Part<Text>(this.Game, "mResultText").text);
			this.mSeat.ShowBet(1, 0);
			Assert.True(Obj(this.Game, "mWinningObj").activeSelf);
			this.mSeat.HidePokerView();
			Assert.False(first.gameObject.activeSelf || Obj(this.Game, "mWinningObj").activeSelf);
		}

		[Fact]
		public void HistoryRowsAndTheChatBubble()
		{
			// A set history row switches a watching seat to its game view; a loss shows as -50
			// with no sign added.
			Seat(EnPlayerMode.enPlayerMode_Watch).RefreshCards(new hisMemberInfo { bIsSet = true, name = "Ed", handCards = new[] { 3, 20 }, winJetton = -50 }, false);
			Assert.True(this.Game.gameObject.activeSelf && !this.Watch.gameObject.activeSelf);
			Assert.Equal(("Ed", "-50"), (Part<Text>(this.Game, "mNameText").text, Part<Text>(this.Game, "mResultText").text));
			Assert.Equal("20", Part<Image>(this.Game, "mCards1").sprite.name);
			// An empty history entry shows the invite and hides the cards.
			this.mSeat.UpdateCards(new hisMemberInfo(), false);
			Assert.True(Obj(this.mSeat, "mInviteRootObj").activeSelf);
			Assert.False(Obj(this.Game, "mCards1").activeSelf);

			Transform talk = this.mSeat.transform.Find("mTalk");
			this.mSeat.ShowTalk(false, "hello", null);
			Assert.Equal("hello", Part<Text>(talk, "mTalkText").text);
			// The chat bubble is gone after 3.1 s.
			Engine.Run(3.1f);
			Assert.False(talk.gameObject.activeSelf);
		}
	}
}
