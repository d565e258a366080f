using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
	/// <summary>
	/// One view of the player's seven cards: the card art, or in sport mode the figure of the suit
	/// and the number of the rank. The first four cards are dealt face up and the last three face
	/// down, until the hand is complete or turned.
	/// </summary>
	public class UIGame6Poker : MonoBehaviour
	{
		private const int OPEN_COUNT = 4;

		private const int HAND_COUNT = 7;

		[SerializeField]
		private bool mIsSportMode;

		[SerializeField]
		private Image[] mCardImages;

		/// <summary>
		/// The rank's number over each card, in sport mode only.
		/// </summary>
		[SerializeField]
		private Image[] mNumImages;

		/// <summary>
		/// The mark of each card that belongs to the winning hand.
		/// </summary>
		[SerializeField]
		private GameObject[] mSelectObjs;

		[SerializeField]
		private Sprite mBackSprite;

		[SerializeField]
		private GameObject mLogo;

		[SerializeField]
		private GameObject mWinImg;

		[SerializeField]
		private GameObject mFulWinImg;

		private int[] mCards = new int[0];

		private int mDealtCount;

		private readonly List<Tween> mFlipTweens = new List<Tween>();

		/// <summary>
		/// Shows the cards at once, hides the win marks, and shows or hides the logo.
		/// </summary>
		public void Init(int[] cards, bool isShowLogo)
		{
			this.StopFlips();
			this.ShowHand(cards ?? new int[0]);
			this.mWinImg.SetActive(false);
			this.mFulWinImg.SetActive(false);
			this.ShowLogo(isShowLogo);
		}

		public void ShowLogo(bool isShow)
		{
			this.mLogo.SetActive(isShow);
		}

		/// <summary>
		/// One step of the idle animation: the cards, all face up.
		/// </summary>
		public void ShowPokerAni(int[] cards)
		{
			this.ShowCards(cards, cards.Length, true);
		}

		/// <summary>
		/// Deals the cards one by one, at most TWEEN_SHOWCARD_TIME apart and within duration in all.
		/// The cards already dealt that the new deal starts with stay; onEnd is told when the last
		/// card is down.
		/// </summary>
		public IEnumerator ShowCardAni2(int[] cards, float duration, Action onEnd)
		{
			int kept = 0;
			while (kept < this.mDealtCount && kept < cards.Length && this.mCards[kept] == cards[kept])
			{
				kept++;
			}
			this.StopFlips();
			this.ShowCards(cards, kept, false);
			float step = Mathf.Min(UIGame6Config.TWEEN_SHOWCARD_TIME, duration / cards.Length);
			for (int i = kept; i < cards.Length && i < this.mCardImages.Length; i++)
			{
				yield return new WaitForSeconds(step);
				this.mDealtCount = i + 1;
				this.ShowCard(i, i < OPEN_COUNT);
			}
			if (onEnd != null)
			{
				onEnd();
			}
		}

		/// <summary>
		/// Fixes the hand: every card shown, the last three face down.
		/// </summary>
		public void SetHandCard(int[] cards)
		{
			this.GetPokerFromServer(cards, false);
		}

		/// <summary>
		/// Shows the cards the server sent at once, the last three face up or down.
		/// </summary>
		public void GetPokerFromServer(int[] cards, bool isLastOpen)
		{
			this.StopFlips();
			this.ShowCards(cards, cards.Length, isLastOpen);
		}

		/// <summary>
		/// Turns the last three cards face up; with isAni each turns over TWEEN_SHOWCARD_TIME.
		/// </summary>
		public void ShowLastThreeCard(bool isAni)
		{
			for (int i = OPEN_COUNT; i < this.mDealtCount; i++)
			{
				this.ShowCard(i, true);
				if (isAni)
				{
					Transform card = this.mCardImages[i].transform;
					card.localScale = new Vector3(0f, 1f, 1f);
					this.mFlipTweens.Add(card.DOScale(Vector3.one, UIGame6Config.TWEEN_SHOWCARD_TIME));
				}
			}
		}

		/// <summary>
		/// Blinks the marks of the cards of the winning hand until it is stopped.
		/// </summary>
		public IEnumerator SelectWinCard(int[] keyCards)
		{
			bool isOn = true;
			while (true)
			{
				for (int i = 0; i < this.mSelectObjs.Length; i++)
				{
					this.mSelectObjs[i].SetActive(isOn && i < this.mDealtCount && Array.IndexOf(keyCards, this.mCards[i]) >= 0);
				}
				isOn = !isOn;
				yield return new WaitForSeconds(UIGame6Config.TWEEN_FLASHING_TIME_IMG);
			}
		}

		/// <summary>
		/// Ends a deal or a turn that was cut off: every card of the hand is shown at once.
		/// </summary>
		public void StopCardAnimator()
		{
			this.StopFlips();
			this.ShowHand(this.mCards);
		}

		public void ShowWinImg()
		{
			this.mWinImg.SetActive(true);
		}

		public void ShowFulWin()
		{
			this.mFulWinImg.SetActive(true);
		}

		/// <summary>
		/// Every card shown, the last three face up only in a complete hand; no card marked.
		/// </summary>
		private void ShowHand(int[] cards)
		{
			this.ShowCards(cards, cards.Length, cards.Length >= HAND_COUNT);
			for (int i = 0; i < this.mSelectObjs.Length; i++)
			{
				this.mSelectObjs[i].SetActive(false);
			}
		}

		private void ShowCards(int[] cards, int count, bool isLastOpen)
		{
			this.mCards = cards;
			this.mDealtCount = Math.Min(count, cards.Length);
			for (int i = 0; i < this.mCardImages.Length; i++)
			{
				this.ShowCard(i, i < OPEN_COUNT || isLastOpen);
			}
		}

		/// <summary>
		/// Draws one place: empty past the cards dealt, else the card's back or its face.
		/// </summary>
		private void ShowCard(int index, bool isOpen)
		{
			Image image = this.mCardImages[index];
			image.gameObject.SetActive(index < this.mDealtCount);
			if (this.mIsSportMode)
			{
				this.mNumImages[index].gameObject.SetActive(index < this.mDealtCount && isOpen);
			}
			if (index >= this.mDealtCount)
			{
				return;
			}
			if (!isOpen)
			{
				image.sprite = this.mBackSprite;
			}
			else if (this.mIsSportMode)
			{
				Sprite man;
				Sprite num;
				Color color;
				UIGame6Root.GetInstance().GetSportModeImage(this.mCards[index], out man, out num, out color);
				image.sprite = man;
				this.mNumImages[index].sprite = num;
				this.mNumImages[index].color = color;
			}
			else
			{
				image.sprite = UIGame6Root.GetCardSprite(this.mCards[index]);
			}
		}

		private void StopFlips()
		{
			for (int i = 0; i < this.mFlipTweens.Count; i++)
			{
				this.mFlipTweens[i].Kill(true);
			}
			this.mFlipTweens.Clear();
		}

		private void OnDestroy()
		{
			this.StopFlips();
		}
	}
}
