using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
	/// <summary>
	/// The card view of a point-game seat: the game-4 seat's view with the point game's own parts,
	/// the layout for 5 or 7 seats, the fold, the two cards dealt face down, the card type, the
	/// result, the seat's tip and the deal animation.
	/// </summary>
	public class UIPointPlayerPoker : UIGame4PlayerPoker
	{
		[SerializeField]
		private GameObject mFiveSeatLayout;

		[SerializeField]
		private GameObject mSevenSeatLayout;

		[SerializeField]
		private GameObject mFoldObj;

		[SerializeField]
		private GameObject mResultObj;

		[SerializeField]
		private Text mCardTypeText;

		[SerializeField]
		private Text mTipText;

		[SerializeField]
		private UIPointSendCardAnimation mPointSendCardAnimation;

		/// <summary>
		/// The layout for the table size; only a seat in the hand shows its cards.
		/// </summary>
		public void SetTableLayout(int roomCount, bool isPlaying)
		{
			this.mFiveSeatLayout.SetActive(roomCount == 5);
			this.mSevenSeatLayout.SetActive(roomCount == 7);
			this.mCardRoot.gameObject.SetActive(isPlaying);
		}

		/// <summary>
		/// Clears the hand, the fold mark, the points and the result with it.
		/// </summary>
		public override void ResetView()
		{
			base.ResetView();
			this.mFoldObj.SetActive(false);
			this.mCardTypeText.gameObject.SetActive(false);
			this.mResultObj.SetActive(false);
		}

		/// <summary>
		/// A fold marks the seat and greys its cards.
		/// </summary>
		public void ShowFold(bool isFold)
		{
			this.mFoldObj.SetActive(isFold);
			foreach (Image card in this.mCards)
			{
				card.color = isFold ? Color.gray : Color.white;
			}
		}

		/// <summary>
		/// The two cards dealt, face down.
		/// </summary>
		public void ShowFaceDownCards(int first, int second)
		{
			this.ShowHandCards(new int[] { first, second });
			foreach (Image card in this.mCards)
			{
				card.sprite = Resources.Load<Sprite>("Poker/back");
			}
		}

		/// <summary>
		/// Turns the player's own cards up.
		/// </summary>
		public void TurnCardsUp()
		{
			this.ShowHandCards(this.mHandCards);
		}

		/// <summary>
		/// The cards back to their plain look: full size and not greyed.
		/// </summary>
		public void ResetCardLook()
		{
			foreach (Image card in this.mCards)
			{
				card.color = Color.white;
				card.transform.localScale = Vector3.one;
			}
		}

		/// <summary>
		/// The points of the hand.
		/// </summary>
		public void ShowCardType(bool isSelf, int type)
		{
			this.mCardTypeText.gameObject.SetActive(true);
			this.mCardTypeText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(Language.KEY_GAME5_POINT).Replace("{POINT}", type.ToString());
		}

		public void ShowCoin(long coin, bool isPlaying, bool flag)
		{
			this.SetAllChips(coin);
		}

		public void UpdateCoin(long coin, bool flag)
		{
			this.SetAllChips(coin);
		}

		public void ShowTurnBet(ja betType, long turnChip, bool flag)
		{
			this.ShowBet(betType, turnChip);
		}

		public void ShowResultMark()
		{
			this.mResultObj.SetActive(true);
		}

		public void HideResultText()
		{
			this.mResultText.gameObject.SetActive(false);
		}

		/// <summary>
		/// A history row: the member's name, cards (shown or not) and winnings.
		/// </summary>
		public void ShowHistoryInfo(DominoProto.hisMemberInfo memberInfo, bool bMainPlayer, bool isShowCard)
		{
			this.RefreshCards(memberInfo, bMainPlayer);
			if (!isShowCard)
			{
				this.RefreshHandCards();
			}
		}

		public UIPointSendCardAnimation GetSendCardAnimation()
		{
			return this.mPointSendCardAnimation;
		}

		/// <summary>
		/// A tip on the seat; it hides after duration seconds, or stays for a negative duration.
		/// </summary>
		public void ShowTip(string text, float duration)
		{
			this.mTipText.gameObject.SetActive(true);
			this.mTipText.text = text;
			base.CancelInvoke("HideTip");
			if (duration >= 0f)
			{
				base.Invoke("HideTip", duration);
			}
		}

		private void HideTip()
		{
			this.mTipText.gameObject.SetActive(false);
		}
	}
}
