/*
 * Drives the lobby's looping icon carousel after a scripted login reply. The tests check which
 * icons stay and which one is centred, how buttons, clicks and drags move the carousel, and what
 * entering a game sends. A bank record row's request and the Game8 rules page's close buttons are
 * covered as well. Positions are read as local x, with the centred icon at x 0. A turn is expected
 * to end within 0.2 seconds, so tests step 0.1 to see it midway and run 0.2 to see it settled.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class LobbyTests : EngineTest
	{
		/// <summary>
		/// Logs in with the login reply's game list, favourites and event game, then starts a
		/// carousel of the icons named, its curves looping as the scene sets them.
		/// </summary>
		private static InfiniteLoopView Carousel(string loginBody, params string[] icons)
		{
			LoginManager.GetInstance().Init();
			// loginBody is spliced in right after "result":true, so it must either start with a
			// comma or be empty.
			Reply("{\"cmd\":1,\"body\":{\"result\":true" + loginBody + "}}");
			InfiniteLoopView view = Make<InfiniteLoopView>("carousel");
			foreach (string name in new[] { "m_PositionCurve", "m_ScaleCurve", "m_DepthCurve" })
			{
				// With Loop on both ends, evaluating a curve past its keys repeats it instead of
				// clamping it.
				Get<AnimationCurve>(view, name).preWrapMode = WrapMode.Loop;
				Get<AnimationCurve>(view, name).postWrapMode = WrapMode.Loop;
			}
			foreach (string name in icons)
			{
				GameObject icon = new GameObject(name);
				icon.transform.SetParent(view.transform, false);
				// Every icon is added before the view is activated, so the view finds them all
				// when it starts.
				Engine.FillSerializedFields(icon.AddComponent<InfiniteLoopViewItem>());
			}
			view.gameObject.SetActive(true);
			// A short run lets the view place and sort out its icons before the tests read
			// positions.
			Engine.Run(0.05f);
			return view;
		}

		private static Transform Icon(InfiniteLoopView view, string name)
		{
			return view.transform.Find(name);
		}

		private static float X(InfiniteLoopView view, string name)
		{
			return Icon(view, name).localPosition.x;
		}

		private static void Press(InfiniteLoopView view, string button)
		{
			// The click is fired straight on the button with no pointer event.
			Part<Button>(view, button).OnPointerClick(null);
		}

		/// <summary>
		/// Presses the button, lets the move run, and gives the icon then centred.
		/// </summary>
		private static string Turn(InfiniteLoopView view, string button)
		{
			Press(view, button);
			Engine.Run(0.2f);
			return Centred(view);
		}

		private static string Centred(InfiniteLoopView view)
		{
			foreach (InfiniteLoopViewItem item in view.GetComponentsInChildren<InfiniteLoopViewItem>())
			{
				// The 0.01 tolerance makes this return null while icons are mid-move, which the
				// drag test relies on.
				if (Math.Abs(item.transform.localPosition.x) < 0.01f)
				{
					return item.name;
				}
			}
			return null;
		}

		[Fact]
		public void CarouselKeepsTheLoginsGamesAndCentresTheEventGameWithFavouritesMarked()
		{
			InfiniteLoopView view = Carousel(",\"gameId\":[9,12,19],\"newIconGameId\":[12,4],\"centerGameId\":12",
				"4", "9", "12", "13", "17", "30", "x_dontdestroy");

			// 13 and 30 are expected to be removed, while 4, 17 and x_dontdestroy stay even though
			// they are absent from gameId.
			Assert.Null(Icon(view, "13"));
			Assert.Null(Icon(view, "30"));
			Assert.Equal("12", Centred(view));
			Assert.Equal(1f, Icon(view, "12").localScale.x, 3);
			// Icons before the centred one in child order lie to its left, and those after it lie
			// to its right.
			Assert.True(X(view, "4") < X(view, "9") && X(view, "9") < 0f);
			Assert.True(0f < X(view, "17") && X(view, "17") < X(view, "x_dontdestroy"));
			foreach (string name in new[] { "4", "9", "12", "17", "x_dontdestroy" })
			{
				// The marks are expected to follow newIconGameId [12,4].
				bool favourite = name == "4" || name == "12";
				Assert.Equal(favourite, Icon(view, name).Find("m_PriorityMark").gameObject.activeSelf);
			}
		}

		[Fact]
		public void CarouselWithoutGameListKeepsEveryIconAndStartsAtTheFirst()
		{
			InfiniteLoopView view = Carousel("", "13", "30", "17");

			// With no gameId every icon stays, and without centerGameId the first child is
			// centred.
			Assert.Equal(3, view.GetComponentsInChildren<InfiniteLoopViewItem>().Length);
			Assert.Equal("13", Centred(view));
		}

		[Fact]
		public void ButtonsTurnOneItemOverTheLerpTimeAndWrapAround()
		{
			InfiniteLoopView view = Carousel(",\"gameId\":[9,12,17],\"centerGameId\":12", "4", "9", "12", "17", "x_dontdestroy");
			float start = X(view, "17");

			Press(view, "m_RightButton");
			Engine.Step(0.1f);
			// Halfway through the 0.2 s turn, 17 is expected to sit between its start and the
			// centre.
			Assert.InRange(X(view, "17"), 1f, start - 1f);
			// A press while the carousel moves is ignored.
			Press(view, "m_RightButton");
			Engine.Step(0.1f);
			Assert.Equal("17", Centred(view));

			// Right from the last icon wraps round to the first, and left from the first goes back
			// to the last.
			Assert.Equal("x_dontdestroy", Turn(view, "m_RightButton"));
			Assert.Equal("4", Turn(view, "m_RightButton"));
			Assert.Equal("x_dontdestroy", Turn(view, "m_LeftButton"));
		}

		[Fact]
		public void ClickOnTheCentredIconEntersItsGameUnlessAnotherGameIsLocked()
		{
			InfiniteLoopView view = Carousel(",\"gameId\":[9,12],\"centerGameId\":12", "4", "9", "12");
			// This game list supplies the name "Fruit Slots" that the lock message quotes.
			Reply("{\"cmd\":8,\"body\":{\"gamelist\":[{\"gameid\":\"9\",\"name\":\"Fruit Slots\"}]}}");
			Page<UIMessageBoxPage>(UIManager.GetMessageBoxPanelName());
			new GameObject("vertical lobby").AddComponent<UILobbyForVerticalReal>();
			this.Server();

			// A click on an icon off centre turns the carousel to it; on the centred one it enters.
			Press(view, "9/m_Btn");
			// A click on an icon that is not centred only turns the carousel, and is expected to
			// send nothing.
			Engine.Run(0.2f);
			Assert.Equal("9", Centred(view));
			string printed = Printed(() => Press(view, "9/m_Btn"));
			Assert.Contains("sound CommonButton", printed);
			Assert.Equal("{\"cmd\":31,\"body\":{\"gameid\":\"9\",\"roomid\":\"\",\"coin\":-1,\"chair\":-1}}", this.Sent());

			// Sitting in game 9, another game shows the box naming game 9 and sends nothing.
			Reply("{\"cmd\":31,\"body\":{\"gameid\":\"9\",\"roomid\":\"r1\"}}");
			Assert.Equal("12", Turn(view, "m_RightButton"));
			Press(view, "12/m_Btn");
			Text content = GameObject.Find(UIManager.GetMessageBoxPanelName()).transform.Find("mContentText").GetComponent<Text>();
			// The box text names the locked game by its entry in the game list.
			Assert.Equal("You are still in Fruit Slots. Finish that game first.", content.text);

			// With the horizontal lobby up as well, the locked game itself goes through.
			new GameObject("lobby").AddComponent<UILobby>();
			Assert.Equal("9", Turn(view, "m_LeftButton"));
			Press(view, "9/m_Btn");
			Assert.Equal("{\"cmd\":31,\"body\":{\"gameid\":\"9\",\"roomid\":\"\",\"coin\":-1,\"chair\":-1}}", this.Sent());

			// Back in the lobby the player sits in no game any more, so another game goes through.
			GameStateManager.ChangeState("CStateHome", false);
			Assert.Equal("12", Turn(view, "m_RightButton"));
			Press(view, "12/m_Btn");
			Assert.Equal("{\"cmd\":31,\"body\":{\"gameid\":\"12\",\"roomid\":\"\",\"coin\":-1,\"chair\":-1}}", this.Sent());
		}

		[Fact]
		public void DragMovesAtOnceAndTheReleaseSnapsToTheNearestIconAlsoPastTheEnd()
		{
			InfiniteLoopView view = Carousel(",\"gameId\":[9,12,17],\"centerGameId\":12", "4", "9", "12", "17", "x_dontdestroy");
			InfiniteLoopViewItem item = Icon(view, "12").GetComponent<InfiniteLoopViewItem>();
			PointerEventData drag = new PointerEventData(null);

			drag.delta = new Vector2(-150f, 0f);
			item.OnDrag(drag);
			// A drag moves the icons at once, so no icon is centred until the release snaps them.
			Assert.True(X(view, "12") < -1f);
			Assert.Null(Centred(view));
			item.OnEndDrag(drag);
			Engine.Step(0.1f);
			Assert.Null(Centred(view));
			Engine.Step(0.1f);
			// The snap takes 0.2 s: after moving 150 left from 12, it settles on 17.
			Assert.Equal("17", Centred(view));

			// A 50 drag to the right is too small to reach the next icon, so the carousel snaps
			// back to 17.
			drag.delta = new Vector2(50f, 0f);
			item.OnDrag(drag);
			item.OnEndDrag(drag);
			Engine.Run(0.2f);
			Assert.Equal("17", Centred(view));

			// Past the last icon the first comes round again.
			drag.delta = new Vector2(-350f, 0f);
			// From 17, a 350 drag to the left passes x_dontdestroy and ends on 4.
			item.OnDrag(drag);
			item.OnEndDrag(drag);
			Engine.Run(0.2f);
			Assert.Equal("4", Centred(view));
		}

		[Fact]
		public void BankRecordRowAsksForTheRecordsOfTheDateInItsTimeCell()
		{
			this.Server();
			GameObject row = new GameObject("row");
			GameObject time = new GameObject("time");
			time.transform.SetParent(row.transform);
			time.AddComponent<Text>().text = "2024-05-01 12:30:00";
			GameObject cell = new GameObject("cell");
			cell.transform.SetParent(row.transform);
			UIBankRecordPageWlClick click = cell.AddComponent<UIBankRecordPageWlClick>();
			PointerEventData pointer = new PointerEventData(null);
			// The click finds its row through pointerEnter. The sibling "time" cell supplies the
			// date, and only its date part is sent, with page 1.
			pointer.pointerEnter = cell;

			click.OnPointerClick(pointer);
			Assert.Equal("{\"cmd\":67,\"body\":{\"date\":\"2024-05-01\",\"page\":1}}", this.Sent());

			click.SetRecordType(UIBankRecordPageWlClick.RecordType.NumberGame);
			// This click has no pointerEnter. The checked message comes from the next click, where
			// the record type changes cmd from 67 to 88.
			click.OnPointerClick(new PointerEventData(null));
			click.OnPointerClick(pointer);
			Assert.Equal("{\"cmd\":88,\"body\":{\"date\":\"2024-05-01\",\"page\":1}}", this.Sent());
		}

		[Fact]
		public void Game8RulesShowCommasAndEitherCloseGoesBackOncePerClick()
		{
			UIGame8Rule rule = Make<UIGame8Rule>("rule");
			// Both pages are registered by name so UISystem.GotoUI can open them. Opening the
			// rules after Game8 makes Game8 the page to return to.
			Engine.AddResource("UIGame8Rule", rule.gameObject);
			GameObject table = new GameObject("table");
			Engine.AddResource("Game8", table);
			UISystem.GotoUI("Game8");
			UISystem.GotoUI("UIGame8Rule");
			// The step lets the rules page finish opening before its text is read.
			Engine.Step();
			GameObject page = GameObject.Find("UIGame8Rule");
			Assert.Equal("Bet on a number, roll the dice, and win when your number comes up.", page.transform.Find("text1").GetComponent<Text>().text);

			foreach (string close in new[] { "close", "close_v", "close" })
			{
				// GameObject.Find only finds active objects, so null means Game8 is hidden while
				// the rules show.
				Assert.Null(GameObject.Find("Game8"));
				string printed = Printed(() => page.transform.Find(close).GetComponent<Button>().OnPointerClick(null));
				// Exactly one close sound per click shows that no single close fires twice.
				Assert.Single(Regex.Matches(printed, "sound BANDERDADU_UICLOSE"));
				Assert.False(page.activeSelf);
				Assert.NotNull(GameObject.Find("Game8"));
				// The rules are reopened so the next close can be checked. "close" appears twice
				// to show it still works after a return.
				UISystem.GotoUI("UIGame8Rule");
			}
		}
	}
}
