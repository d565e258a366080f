/*
 * Checks that localized label components write their phrase into the Text on the same object. It
 * also checks that a Big2 move line switches between its start text and its face-and-move group.
 * Labels are built inactive, so each component acts only once the test has set its key and
 * activates it.
 */
using Game19;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class LabelTests : EngineTest
	{
		/// <summary>
		/// The object starts inactive so Unity's activation callbacks run after the key is set. The
		/// "old" text shows that the label overwrites it, even with an empty string.
		/// </summary>
		private static Text Label<T>(out T loc) where T : Component
		{
			GameObject obj = new GameObject("label");
			obj.SetActive(false);
			Text text = obj.AddComponent<Text>();
			text.text = "old";
			loc = obj.AddComponent<T>();
			return text;
		}

		[Fact]
		public void LocTextShowsThePhraseOfItsKeyAndIdWins()
		{
			UGUILocText loc;
			Text text = Label(out loc);
			loc.locType = LobbyTextKey.KEY_NOTICE_TITLE;
			loc.gameObject.SetActive(true);
			Assert.Equal("Notice", text.text);

			loc.SetLocId((int)LobbyTextKey.KEY_VERSION_IS_OLD);
			Assert.Equal("Your version is too old.\nPlease update to the new version.", text.text);

			// The key given through AssignLocType wins over a later direct write to locType when
			// UpdateText runs.
			loc.AssignLocType(LobbyTextKey.KEY_REGISTER_SUCCESS);
			loc.locType = LobbyTextKey.KEY_NOTICE_TITLE;
			loc.UpdateText();
			Assert.Equal("Register success", text.text);

			// An id with no phrase clears the text instead of keeping the previous phrase.
			loc.SetLocId(999);
			Assert.Equal("", text.text);
		}

		[Fact]
		public void Game10AndGame19LabelsClearOnAKeyTheTableLacks()
		{
			UGUIGame10LocText loc10;
			Text text10 = Label(out loc10);
			// Both table labels are expected to clear "old" when their table has no phrase for the
			// key. The Game19 label does so with its default key.
			loc10.locID = 4;
			loc10.gameObject.SetActive(true);
			Assert.Equal("", text10.text);

			UGUIGame19LocText loc19;
			Text text19 = Label(out loc19);
			loc19.gameObject.SetActive(true);
			Assert.Equal("", text19.text);
		}

		[Fact]
		public void Big2MoveLineShowsTheStartTextOrTheFaceAndMove()
		{
			UIBig2GameMoveItem item = Make<UIBig2GameMoveItem>("item");
			item.gameObject.SetActive(true);
			Text start = item.transform.Find("gameStart").GetComponent<Text>();
			Text move = item.transform.Find("playMove").GetComponent<Text>();
			Image head = item.transform.Find("head").GetComponent<Image>();
			GameObject info = item.transform.Find("infoParent").gameObject;

			item.Update_Info("*/Game start", 3);
			Assert.Equal("3", item.name);
			Assert.Equal("Game start", start.text);
			Assert.True(start.gameObject.activeSelf);
			Assert.False(info.activeSelf);

			// UpdateSky_Info reads "*1/7/Pass" as face 7 and move "Pass", and swaps which group is
			// shown.
			item.UpdateSky_Info("*1/7/Pass", 4);
			Assert.Equal("4", item.name);
			Assert.Equal("thumb_face_7", head.sprite.name);
			Assert.Equal("Pass", move.text);
			Assert.True(info.activeSelf);
			Assert.False(start.gameObject.activeSelf);

			// Without the leading mark, the first field is the face number, and the raw string is
			// kept in mFixPlayInfo.
			item.Update_Info("5/Call", 5);
			Assert.Equal("thumb_face_5", head.sprite.name);
			Assert.Equal("Call", move.text);
			Assert.Equal("5/Call", item.mFixPlayInfo);
		}
	}
}
