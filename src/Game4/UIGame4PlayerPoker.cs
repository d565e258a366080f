using System;
using DG.Tweening;
using TexaspokerProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The card view of a Texas poker seat: the player's name and chips, the turn clock, the seat's
/// marks (light, shine, grey, winning), the hand cards and the bet. A seat has one view for the
/// game mode and one for the watch mode.
/// </summary>
public class UIGame4PlayerPoker : MonoBehaviour
{
	/// <summary>
	/// Seconds a turn lasts on the clock.
	/// </summary>
	protected const float TURN_TIME = 15f;

	/// <summary>
	/// Seconds the cards take to move to the show-all place.
	/// </summary>
	protected const float CARD_MOVE_TIME = 0.3f;

	[SerializeField]
	protected Text mNameText;

	[SerializeField]
	protected Text mCoinText;

	/// <summary>
	/// The change of the last hand, or what a pot gave.
	/// </summary>
	[SerializeField]
	protected Text mResultText;

	[SerializeField]
	protected Text mBetText;

	[SerializeField]
	protected Image mBetStateImage;

	[SerializeField]
	protected Image mClockImage;

	[SerializeField]
	protected GameObject mLightObj;

	[SerializeField]
	protected GameObject mShineObj;

	[SerializeField]
	protected GameObject mGrayObj;

	[SerializeField]
	protected GameObject mGrayLogoObj;

	[SerializeField]
	protected GameObject mStartUpChipObj;

	[SerializeField]
	protected GameObject mWinningObj;

	/// <summary>
	/// The hand cards sit under this root at its own place (local zero).
	/// </summary>
	[SerializeField]
	protected Transform mCardRoot;

	[SerializeField]
	protected Image[] mCards;

	[SerializeField]
	protected Image mSwitchLookCard;

	[SerializeField]
	protected Transform mChipTransform;

	[SerializeField]
	protected UIGame4SendCardAnimation mSendCardAnimation;

	[SerializeField]
	protected Image mBGImage;

	private long mCoin;

	/// <summary>
	/// The hand cards shown.
	/// </summary>
	protected int[] mHandCards = new int[0];

	/// <summary>
	/// When the clock started (Time.time), while it runs.
	/// </summary>
	private float mClockStart;

	private bool mIsClockRunning;

	private Tween mCardTween;

	/// <summary>
	/// The sprite of a card value.
	/// </summary>
	public static Sprite GetCardSprite(int card)
	{
		return Resources.Load<Sprite>("Poker/" + card);
	}

	/// <summary>
	/// Back to an empty seat: no name, chips, bet, clock or marks.
	/// </summary>
	public void Init()
	{
		this.mNameText.text = string.Empty;
		this.SetAllChips(0);
		this.mBetText.gameObject.SetActive(false);
		this.mBetStateImage.gameObject.SetActive(false);
		this.HideClock();
		this.mLightObj.SetActive(false);
		this.mShineObj.SetActive(false);
		this.mGrayObj.SetActive(false);
		this.mGrayLogoObj.SetActive(false);
		this.mStartUpChipObj.SetActive(false);
	}

	/// <summary>
	/// Clears the hand: the cards go back to their place hidden, and the result and winning marks
	/// hide.
	/// </summary>
	public virtual void ResetView()
	{
		this.ShowHandCards(new int[0]);
		this.ShowShowAllCardStart(false, null, false);
		this.mSwitchLookCard.gameObject.SetActive(false);
		this.mResultText.gameObject.SetActive(false);
		this.mWinningObj.SetActive(false);
	}

	public void ShowPlayerInfo(ClientProto.RoomMember member)
	{
		this.mNameText.text = member.name;
		this.SetAllChips(member.jetton);
	}

	public void SetAllChips(long chip)
	{
		this.mCoin = chip;
		this.mCoinText.text = NumberFormat.GroupThousands(chip);
	}

	/// <summary>
	/// The chips after a hand, with the hand's change shown signed.
	/// </summary>
	public void RefreshMemberInfo(long score, long changeScore, long sessionWinning)
	{
		this.SetAllChips(score);
		this.ShowResult(changeScore);
	}

	/// <summary>
	/// The chips the seat shows.
	/// </summary>
	public long GetDealCarGameChip()
	{
		return this.mCoin;
	}

	public Transform GetChipTransform()
	{
		return this.mChipTransform;
	}

	public UIGame4SendCardAnimation GetUIGame4SendCardAnimation()
	{
		return this.mSendCardAnimation;
	}

	/// <summary>
	/// Starts the turn clock full.
	/// </summary>
	public void ShowTime()
	{
		this.ShowTimeEx(0, true);
	}

	/// <summary>
	/// Starts the turn clock passTime ms into the turn. Only a seat in the hand shows it.
	/// </summary>
	public void ShowTimeEx(long passTime, bool isPlaying)
	{
		if (!isPlaying)
		{
			this.HideClock();
			return;
		}
		this.mClockStart = Time.time - passTime / 1000f;
		this.mIsClockRunning = true;
		this.mClockImage.gameObject.SetActive(true);
		this.Update();
	}

	public void HideClock()
	{
		this.mIsClockRunning = false;
		this.mClockImage.gameObject.SetActive(false);
	}

	/// <summary>
	/// The clock empties over the turn and hides when the turn is over.
	/// </summary>
	private void Update()
	{
		if (!this.mIsClockRunning)
		{
			return;
		}
		float left = 1f - (Time.time - this.mClockStart) / TURN_TIME;
		if (left <= 0f)
		{
			this.HideClock();
			return;
		}
		this.mClockImage.fillAmount = left;
	}

	public void ShowLight(bool isOn)
	{
		this.mLightObj.SetActive(isOn);
	}

	/// <summary>
	/// A flash on the seat for one second.
	/// </summary>
	public void ShowShine()
	{
		this.mShineObj.SetActive(true);
		base.CancelInvoke("HideShine");
		base.Invoke("HideShine", 1f);
	}

	private void HideShine()
	{
		this.mShineObj.SetActive(false);
	}

	/// <summary>
	/// Greys the seat of a player who sits out the hand.
	/// </summary>
	public void ShowPlayingGray()
	{
		this.mGrayObj.SetActive(true);
	}

	public void ShowGrayLogo()
	{
		this.mGrayLogoObj.SetActive(true);
	}

	public void ShowStartUpChip(bool isShow)
	{
		this.mStartUpChipObj.SetActive(isShow);
	}

	/// <summary>
	/// The seat's bet this turn: the running total and the kind of bet.
	/// </summary>
	public void ShowBetState(texaspb.BetState betState, long turnChip)
	{
		this.ShowBet(betState, turnChip);
	}

	/// <summary>
	/// The running total and the sprite of the kind of bet.
	/// </summary>
	protected void ShowBet(Enum betState, long turnChip)
	{
		this.mBetText.gameObject.SetActive(true);
		this.mBetText.text = NumberFormat.GroupThousands(turnChip);
		this.mBetStateImage.gameObject.SetActive(true);
		this.mBetStateImage.sprite = Resources.Load<Sprite>("BetState/" + betState.GetType().Name + betState);
	}

	/// <summary>
	/// Deals the cards: each grows in over scaleTime seconds. A seat that may look at its cards
	/// gets the switch-look card too.
	/// </summary>
	public void ShowShootCardAnimation(int[] cards, bool acceptSwitch, float scaleTime)
	{
		this.ShowHandCards(cards);
		for (int i = 0; i < cards.Length && i < this.mCards.Length; i++)
		{
			this.mCards[i].transform.localScale = Vector3.zero;
			this.mCards[i].transform.DOScale(1f, scaleTime);
		}
		if (acceptSwitch)
		{
			this.ShowSwitchLookCard(scaleTime);
		}
	}

	/// <summary>
	/// The card the player taps to look at the hand, growing in over scaleTime seconds.
	/// </summary>
	public void ShowSwitchLookCard(float scaleTime)
	{
		this.mSwitchLookCard.gameObject.SetActive(true);
		this.mSwitchLookCard.transform.localScale = Vector3.zero;
		this.mSwitchLookCard.transform.DOScale(1f, scaleTime);
	}

	/// <summary>
	/// Showing moves the cards to target (a deal brings them from target back to their place) and
	/// returns the tween; hiding puts them back at once and returns null.
	/// </summary>
	public Tween ShowShowAllCardStart(bool bIsShow, Transform target, bool isDealCard = false)
	{
		if (this.mCardTween != null)
		{
			this.mCardTween.Kill(false);
			this.mCardTween = null;
		}
		this.mCardRoot.localPosition = Vector3.zero;
		if (!bIsShow)
		{
			return null;
		}
		this.mCardRoot.gameObject.SetActive(true);
		if (isDealCard)
		{
			Vector3 home = this.mCardRoot.position;
			this.mCardRoot.position = target.position;
			this.mCardTween = this.mCardRoot.DOMove(home, CARD_MOVE_TIME);
		}
		else
		{
			this.mCardTween = this.mCardRoot.DOMove(target.position, CARD_MOVE_TIME);
		}
		return this.mCardTween;
	}

	/// <summary>
	/// Marks the best five: the hand cards among them stay bright, the others grey.
	/// </summary>
	public void ShowGameResult(int[] aiBestCard, bool bMainPlayer)
	{
		for (int i = 0; i < this.mHandCards.Length && i < this.mCards.Length; i++)
		{
			this.mCards[i].color = Array.IndexOf(aiBestCard, this.mHandCards[i]) >= 0 ? Color.white : Color.gray;
		}
	}

	/// <summary>
	/// The showdown: the player's hand turns up with the best five marked.
	/// </summary>
	public void ShowCompareCards(CmpPlayer cmpPlayer, int[] aiBestCard)
	{
		this.ShowHandCards(cmpPlayer.handCards);
		this.ShowGameResult(aiBestCard, false);
	}

	/// <summary>
	/// What the seat wins from a pot.
	/// </summary>
	public void ShowCompareCards(PotCmpRes potCmpRes)
	{
		this.ShowResult(potCmpRes.winJetton);
	}

	public void ShowWinning(int id, int index)
	{
		this.mWinningObj.SetActive(true);
	}

	/// <summary>
	/// A history row: the member's name, cards and winnings.
	/// </summary>
	public void RefreshCards(hisMemberInfo memberInfo, bool bMainPlayer)
	{
		this.mNameText.text = memberInfo.name;
		this.ShowHandCards(memberInfo.handCards);
		this.ShowResult(memberInfo.winJetton);
	}

	/// <summary>
	/// A history row of an empty chair: no cards.
	/// </summary>
	public void RefreshHandCards()
	{
		this.ShowHandCards(new int[0]);
	}

	/// <summary>
	/// Shows the sprite strName on the seat's background after fDelayTime seconds.
	/// </summary>
	public void PlayBG(string strName, float fDelayTime)
	{
		DOTween.Sequence().AppendInterval(fDelayTime).AppendCallback(delegate
		{
			this.mBGImage.sprite = Resources.Load<Sprite>("Game4/" + strName);
		});
	}

	/// <summary>
	/// The hand cards face up, bright; the card images past the hand hide.
	/// </summary>
	protected void ShowHandCards(int[] cards)
	{
		this.mHandCards = cards;
		for (int i = 0; i < this.mCards.Length; i++)
		{
			this.mCards[i].gameObject.SetActive(i < cards.Length);
			if (i < cards.Length)
			{
				this.mCards[i].sprite = GetCardSprite(cards[i]);
				this.mCards[i].color = Color.white;
			}
		}
	}

	/// <summary>
	/// A signed amount in the result text.
	/// </summary>
	protected void ShowResult(long chip)
	{
		this.mResultText.gameObject.SetActive(true);
		this.mResultText.text = (chip > 0 ? "+" : string.Empty) + NumberFormat.GroupThousands(chip);
	}
}
