/*
 * Builds a Game7 data panel with four pages under one parent and tests it only through the panel's
 * own calls. The tests check which page is shown, how each page turns its data into list rows, and
 * what a click on a history row sends. Each test gets a fresh panel from the constructor. The page
 * fields are read back only to inspect visibility, rows and scroll state. Rows are read as "row
 * name:text|text|…" strings, so one expected value pins both the row's name and its cell texts in
 * hierarchy order.
 */
using System.Text.Json;
using Game7;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class Game7Tests : EngineTest
	{
		private readonly UIGame7DataBase mPanel;
		private readonly UIGame7DataPayout mPayout;
		private readonly UIGame7DataStatistic mStatistic;
		private readonly UIGame7DataHistory mHistory;
		private readonly UIGame7DataPayout mLimit;

		/// <summary>
		/// The table's root and its data panel with the four pages in the scene's order (the limit
		/// page is the second payout page), started as the table starts it.
		/// </summary>
		public Game7Tests()
		{
			new GameObject("Game7").AddComponent<UIGame7Root>();
			GameObject panel = new GameObject("data");
			this.mPanel = panel.AddComponent<UIGame7DataBase>();
			this.mPayout = Page<UIGame7DataPayout>(panel, "text_name", "text_value");
			this.mStatistic = Page<UIGame7DataStatistic>(panel);
			this.mHistory = Page<UIGame7DataHistory>(panel, "text_game", "text_periode", "text_type", "text_amount", "text_balance");
			this.mLimit = Page<UIGame7DataPayout>(panel, "text_name", "text_value");
			// Both payout-type pages use the same component, so this setting alone separates the
			// "min - max" limit rows from the "n to 1" payout rows. It is set before MyStart runs.
			this.mLimit.CurType = UIGame7DataPayout.PayoutOrLimit.Limit;
			// Called only once all four pages sit under the panel object. From here the tests
			// expect no page to be shown until one is asked for.
			this.mPanel.MyStart();
		}

		/// <summary>
		/// A page whose lists sit in a scroll view, each row prefab an inactive button with the texts named.
		/// </summary>
		private static T Page<T>(GameObject panel, params string[] texts) where T : Component
		{
			// The lookups below expect the object from Make to hold mContentH/mContentV and
			// mItemPrefabH/mItemPrefabV children. A side that has content must also have its
			// prefab, because the prefab lookup is not null-checked.
			T page = Make<T>(typeof(T).Name);
			page.transform.SetParent(panel.transform, false);
			foreach (string side in new[] { "H", "V" })
			{
				Transform content = page.transform.Find("mContent" + side);
				// A page without content on this side gets no scroll wrapper, and its row prefab
				// for that side is left untouched.
				if (content == null)
				{
					continue;
				}
				GameObject scroll = new GameObject("scroll" + side, typeof(RectTransform));
				scroll.AddComponent<ScrollRect>();
				scroll.transform.SetParent(page.transform, false);
				GameObject view = new GameObject("view", typeof(RectTransform));
				view.transform.SetParent(scroll.transform, false);
				// Moving the content under scroll/view creates the path that List looks up;
				// without this move, List returns null for the side.
				content.SetParent(view.transform, false);
				GameObject row = page.transform.Find("mItemPrefab" + side).gameObject;
				row.AddComponent<Button>();
				// The prefab stays inactive, so cloned rows are visible only if the page activates
				// them, which the payout test checks on row 0.
				row.SetActive(false);
				foreach (string name in texts)
				{
					// These texts are added after any children Make already gave the row, and Row
					// reports them in that child order.
					new GameObject(name, typeof(RectTransform)).AddComponent<Text>().transform.SetParent(row.transform, false);
				}
			}
			page.gameObject.SetActive(true);
			return page;
		}

		private static Transform List(Component page, string side)
		{
			// Follows the scroll → view → content chain built by Page, for side "H" or "V".
			return page.transform.Find("scroll" + side + "/view/mContent" + side);
		}

		private static string Row(Transform list, int index)
		{
			// includeInactive is true so cells are still read on pages that are hidden, as in the
			// test that fills pages without showing them.
			Text[] texts = list.GetChild(index).GetComponentsInChildren<Text>(true);
			return list.GetChild(index).name + ":" + string.Join("|", System.Array.ConvertAll(texts, t => t.text));
		}

		private bool[] Shown()
		{
			// Flags are in the order Payout, Statistic, History, Limit, matching the expected
			// arrays below. activeSelf looks only at each page, not at the panel.
			return new[] { this.mPayout.gameObject.activeSelf, this.mStatistic.gameObject.activeSelf, this.mHistory.gameObject.activeSelf, this.mLimit.gameObject.activeSelf };
		}

		private static HistoryData Record(bool isAdd, string periode)
		{
			// Fixed values give known texts: amount -1500 is expected as "-1.5K", balance 2345678
			// as "2.34M" (cut, not rounded) and roomId 12 as the row's name.
			return new HistoryData { isAdd = isAdd, game = "Roulette", periode = periode, type = "Win", amount = -1500, balance = 2345678, roomId = 12 };
		}

		[Fact]
		public void PanelShowsOnePageAtATimeTogglesAndDefaultsToPayout()
		{
			// After MyStart nothing is shown, and OpenDefaultPage then opens Payout because no
			// page is open.
			Assert.Equal(new[] { false, false, false, false }, this.Shown());
			this.mPanel.OpenDefaultPage();
			Assert.Equal(new[] { true, false, false, false }, this.Shown());
			// SpecialOpen is expected false here, and true further on once a toggling show has
			// closed history.
			Assert.False(this.mPanel.SpecialOpen(UIGame7DataBase.enDataPageType.History));
			Assert.True(this.mPanel.ShowDataPage(UIGame7DataBase.enDataPageType.History, true));
			Assert.Equal(new[] { false, false, true, false }, this.Shown());
			Assert.True(this.mPanel.CurIsHistoryPageOpen());

			// Showing the open page again with toggle true closes it, returns false and leaves no
			// page shown.
			Assert.False(this.mPanel.ShowDataPage(UIGame7DataBase.enDataPageType.History, true));
			Assert.Equal(new[] { false, false, false, false }, this.Shown());
			Assert.True(this.mPanel.SpecialOpen(UIGame7DataBase.enDataPageType.Limit));
			Assert.True(this.mPanel.ShowDataPage(UIGame7DataBase.enDataPageType.Statistic, false));
			// With toggle false, a repeated show keeps the page open and still returns true.
			Assert.True(this.mPanel.ShowDataPage(UIGame7DataBase.enDataPageType.Statistic, false));
			Assert.Equal(new[] { false, true, false, false }, this.Shown());
			// OpenDefaultPage does not replace a page that is already shown.
			this.mPanel.OpenDefaultPage();
			Assert.Equal(new[] { false, true, false, false }, this.Shown());

			this.mPanel.CloseAllPage();
			Assert.Equal(new[] { false, false, false, false }, this.Shown());
			// Limit lands on the fourth flag, not on Payout, though both pages are
			// UIGame7DataPayout.
			Assert.True(this.mPanel.ShowDataPage(UIGame7DataBase.enDataPageType.Limit, true));
			Assert.Equal(new[] { false, false, false, true }, this.Shown());
		}

		[Fact]
		public void DataReachesThePageAskedForWhileItIsHidden()
		{
			// SetData fills a page whether or not it is shown; every page stays hidden after these
			// three calls.
			this.mPanel.SetData(UIGame7DataBase.enDataPageType.Limit, new PayoutData { straight = new[] { 100f, 5000f } });
			this.mPanel.SetData(UIGame7DataBase.enDataPageType.History, Record(false, "1024"));
			// Statistic accepts a plain string here; only its visibility is checked.
			this.mPanel.SetData(UIGame7DataBase.enDataPageType.Statistic, "trend");
			Assert.Equal(new[] { false, false, false, false }, this.Shown());
			// Limit rows read "min - max": 100 stays "100" and 5000 becomes "5K".
			Assert.Equal("mItemPrefabH(Clone):Straight|100 - 5K", Row(List(this.mLimit, "H"), 0));
			// Limit data reaches only the page whose CurType is Limit; the payout page of the same
			// type gets no rows.
			Assert.Equal(0, List(this.mPayout, "H").childCount);
			Assert.Equal("12:Roulette|1024|Win|___|-1.5K|2.34M", Row(List(this.mHistory, "V"), 0));
		}

		[Fact]
		public void PayoutPageListsTheOfferedTypesInOrderWithTheirPayout()
		{
			this.mPanel.OpenDefaultDataPage();
			// Only five of the eight entries are expected to get rows. The three left out are
			// evenodd (null), smallbig (0 as its second value) and evenoddsmall (a single
			// element). The rows come in a fixed type order, not the order set here, each as
			// "first to second".
			this.mPanel.SetPageData(UIGame7DataBase.enDataPageType.Payout, new PayoutData
			{
				evenoddbig = new[] { 3f, 1f },
				head = new[] { 5f, 1f },
				dozen = new[] { 2f, 1f },
				evenodd = null,
				smallbig = new[] { 1f, 0f },
				redblack = new[] { 1f, 1f },
				straight = new[] { 35f, 1f },
				evenoddsmall = new[] { 1f },
			});
			foreach (string side in new[] { "H", "V" })
			{
				Transform list = List(this.mPayout, side);
				// The horizontal and the vertical list both get the same five rows.
				Assert.Equal(5, list.childCount);
				Assert.Equal("mItemPrefab" + side + "(Clone):Straight|35 to 1", Row(list, 0));
				Assert.Equal("mItemPrefab" + side + "(Clone):Red / Black|1 to 1", Row(list, 1));
				Assert.Equal("mItemPrefab" + side + "(Clone):Dozen|2 to 1", Row(list, 2));
				Assert.Equal("mItemPrefab" + side + "(Clone):Head|5 to 1", Row(list, 3));
				Assert.Equal("mItemPrefab" + side + "(Clone):Big even / odd|3 to 1", Row(list, 4));
				Assert.True(list.GetChild(0).gameObject.activeSelf);
			}

			// A second SetData replaces the rows instead of adding to them: only the Red / Black
			// row remains, now reading "1 to 2".
			this.mPanel.SetData(UIGame7DataBase.enDataPageType.Payout, new PayoutData { redblack = new[] { 1f, 2f } });
			// The old rows are counted only after a step, so their removal is not expected inside
			// the SetData call itself.
			Engine.Step();
			Assert.Equal(1, List(this.mPayout, "V").childCount);
			Assert.Equal("mItemPrefabV(Clone):Red / Black|1 to 2", Row(List(this.mPayout, "V"), 0));
		}

		[Fact]
		public void LimitPageListsMinAndMaxShortened()
		{
			this.mPanel.ShowDataPage(UIGame7DataBase.enDataPageType.Limit, true);
			this.mPanel.SetData(UIGame7DataBase.enDataPageType.Limit, new PayoutData
			{
				dozen = new[] { 999.9f, 1999999f },
				straight = new[] { 1500.9f, 2000000000f },
			});
			Transform list = List(this.mLimit, "H");
			// Worked shortening: 1500.9 gives "1.5K", 2000000000 gives "2B", 999.9 gives "999" and
			// 1999999 gives "1.99M". Values are cut to two decimals and trailing zeros are
			// dropped.
			Assert.Equal("mItemPrefabH(Clone):Straight|1.5K - 2B", Row(list, 0));
			Assert.Equal("mItemPrefabH(Clone):Dozen|999 - 1.99M", Row(list, 1));
		}

		[Fact]
		public void HistoryPageAddsRowsInBothListsClearsUnlessAddingAndScrollsToTheTop()
		{
			this.mPanel.ShowDataPage(UIGame7DataBase.enDataPageType.History, false);
			ScrollRect scroll = List(this.mHistory, "H").parent.parent.GetComponent<ScrollRect>();
			// Scrolling to the bottom first lets the next check show that SetData moves the view
			// back to the top (1).
			scroll.verticalNormalizedPosition = 0f;
			this.mPanel.SetData(UIGame7DataBase.enDataPageType.History, Record(false, "1024"));
			Assert.Equal(1f, scroll.verticalNormalizedPosition);
			Text amount = List(this.mHistory, "H").GetChild(0).Find("text_amount").GetComponent<Text>();
			// The amount cell is expected to be set to font size 18 by the page.
			Assert.Equal(18, amount.fontSize);

			HistoryData second = Record(true, "1025");
			second.roomId = 13;
			second.amount = 20;
			this.mPanel.SetData(UIGame7DataBase.enDataPageType.History, second);
			// isAdd true appends after the existing rows, while a record with an empty periode
			// adds no row, so both lists stay at two.
			this.mPanel.SetData(UIGame7DataBase.enDataPageType.History, Record(true, ""));
			foreach (string side in new[] { "H", "V" })
			{
				Transform list = List(this.mHistory, side);
				Assert.Equal(2, list.childCount);
				Assert.Equal("12:Roulette|1024|Win|___|-1.5K|2.34M", Row(list, 0));
				Assert.Equal("13:Roulette|1025|Win|___|20|2.34M", Row(list, 1));
			}

			// isAdd false clears both lists before adding, leaving one row once a step has passed.
			this.mPanel.SetData(UIGame7DataBase.enDataPageType.History, Record(false, "1026"));
			Engine.Step();
			Assert.Equal(1, List(this.mHistory, "V").childCount);
			// HistoryClearData empties the lists, again counted only after a step.
			this.mPanel.HistoryClearData();
			Engine.Step();
			Assert.Equal(0, List(this.mHistory, "H").childCount);

			// The moved content is expected back at zero after the page is closed and reopened.
			List(this.mHistory, "V").localPosition = new Vector3(0f, 300f, 0f);
			this.mPanel.ClosePage();
			this.mPanel.ShowDataPage(UIGame7DataBase.enDataPageType.History, true);
			Assert.Equal(Vector3.zero, List(this.mHistory, "V").localPosition);
		}

		[Fact]
		public void ClickOnAHistoryRowAsksForThatPeriodsDetail()
		{
			this.Server();
			this.mPanel.SetData(UIGame7DataBase.enDataPageType.History, Record(false, "P7"));
			this.mPanel.SetData(UIGame7DataBase.enDataPageType.History, Record(true, "1024"));
			// Row 0 of the horizontal list holds periode "P7" and row 1 of the vertical list holds
			// "1024"; both rows get their Button from the prefab.
			List(this.mHistory, "H").GetChild(0).GetComponent<Button>().onClick.Invoke();
			List(this.mHistory, "V").GetChild(1).GetComponent<Button>().onClick.Invoke();

			// The checked message carries periode 1024 as a JSON number, with type and roomId from
			// the record, inside privatedata as a string.
			JsonElement message = JsonDocument.Parse(this.Sent()).RootElement;
			Assert.Equal(40, message.GetProperty("cmd").GetInt32());
			Assert.Equal("7", message.GetProperty("gameid").GetString());
			Assert.Equal(8, message.GetProperty("subcmd").GetInt32());
			Assert.Equal("{\"periode\":1024,\"type\":\"Win\",\"roomId\":12}", message.GetProperty("body").GetProperty("privatedata").GetString());
		}
	}
}
