/*
 * Plays a round's result as a timed sequence of callbacks driven by Update. SetResultData must be
 * called first: it stores the server result, totals the winnings, and either deals the cards
 * through the game root and defers the reveal, or reveals them at once. Update then runs one step
 * per deadline, reporting jackpot, full, murni, shadow and plain wins in that fixed priority and
 * zeroing each amount once reported. A final step calls WinAll or plays the lose sound. Stop ends
 * the sequence early.
 */
using UnityEngine;
using Poker7Proto;

namespace Game6
{
    public class UIGame6ResultControl : MonoBehaviour
    {
        public delegate void ShowDelegate(int[] card,int[] keyid);
        /// <summary>
        /// Receives the card list and key-card ids when the cards are revealed, either inside
        /// SetResultData or on the first Update step after dealing.
        /// </summary>
        public ShowDelegate OnShowCard;
        public delegate void VoidDelegate();
        public delegate void MurniDelegate(long murniWin, int cardType, long winJetton);
        public delegate void JappyDelegate(int cardType, int jpCardType, long amount);
        public delegate void WinDelegate(long amount);
        public delegate void OnlyWDelegate(long winJetton, int cardType);


        public MurniDelegate mMurniWin;
        public JappyDelegate mJpWin;
        public WinDelegate mFullWin;
        public OnlyWDelegate mOnlyWin;
        public WinDelegate mShadowWin;
        SC_SUBS_COMP_CARDS_RES mResultData;
        UIGame6Root mGameRoot;
        bool mIsDoTing;
        /// <summary>
        /// Time.time after which Update runs its next step; -1 or 0 makes the step run on the next
        /// frame.
        /// </summary>
        float mNextToThingTime = -1;
        int mStepIndex;
        long mBigWinCount = 100000;
        bool mIsJappyWin;
        /// <summary>
        /// Sum of all five prize amounts, captured before Update zeroes them one by one; at the end
        /// it decides between WinAll and the lose sound.
        /// </summary>
        long AllWin;
        long JattenWin;
        bool IsNotWait = false;
        bool isDirectWin = true;


        public void SetResultData(SC_SUBS_COMP_CARDS_RES data, UIGame6Root root, bool opt = false)
        {
            mResultData = data;
            mGameRoot = root;
            IsNotWait = false;
            isDirectWin = true;
            AllWin = data.nowPlayer.winJetton + data.nowPlayer.fullWin
                + data.nowPlayer.jpWin + data.nowPlayer.murniWin + data.nowPlayer.shadowWin;
            JattenWin = data.nowPlayer.winJetton;
            mStepIndex = 0;
            // When no cards are shown yet, all cards are dealt and the reveal waits one
            // TWEEN_SHOWCARD_TIME per card, so 7 cards wait seven times that delay.
            if (root.CurCard == null && data.cardList != null)
            {
                print("执行1");
                isDirectWin = false;
                root.ShowCards(6f, data.cardList);
                mNextToThingTime = Time.time + data.cardList.Length * UIGame6Config.TWEEN_SHOWCARD_TIME;
            }
            else if (data.cardList != null && data.cardList.Length > root.CurCard.Length)
            {
                // When more cards arrive than are shown, only the extra cards are waited for, e.g.
                // 7 new against 5 shown waits two show times.
                print("执行2" + Time.time);
                mNextToThingTime = Time.time + (data.cardList.Length - root.CurCard.Length) * UIGame6Config.TWEEN_SHOWCARD_TIME;
                isDirectWin = false;
                root.ShowCards(6f, data.cardList);
            }

            // With no cards to deal, the reveal callback fires now and the first prize step runs
            // one second later.
            if (isDirectWin)
            {
                if(OnShowCard!=null)
                {
                    print("执行3");
                    OnShowCard(mResultData.cardList, mResultData.ShowKeyCard);
                }
                mStepIndex = 0;
                //  下面的时间写死，
                mNextToThingTime = Time.time + 1.0f;
            }

            mIsDoTing = true;
            mIsJappyWin = false;
            // opt forces the first step onto the next frame regardless of the computed delay.
            mNextToThingTime = opt ? 0 : mNextToThingTime;
        }

        void Update()
        {
            // Each time the deadline passes, exactly one step runs and the next one is scheduled
            // one second later: a deferred card reveal comes first, then the prizes in priority
            // order.
            if (mIsDoTing && mNextToThingTime < Time.time)
            {                
                mStepIndex++;
                mNextToThingTime = Time.time + 1.0f;
                if(!isDirectWin)
                {
                    isDirectWin = true;
                    if (OnShowCard != null)
                    {
                        OnShowCard(mResultData.cardList, mResultData.ShowKeyCard);
                    }
                    mStepIndex = 0;
                    print("select" +Time.time);

                }
                else if (mResultData.nowPlayer.jpWin > 0)
                {
                    if (mJpWin != null)
                    {
                        mJpWin(mResultData.cardType, mResultData.jPCardType, mResultData.nowPlayer.jpWin + mResultData.nowPlayer.winJetton);
                    }
                    // Zeroing each handled amount makes the next step fall through to the next
                    // prize. The jackpot step also zeroes winJetton because its callback already
                    // includes it, so the sequence then ends without WinAll.
                    mResultData.nowPlayer.jpWin = 0;
                    mResultData.nowPlayer.winJetton = 0;
                    mIsJappyWin = true;
                }
                else if (mResultData.nowPlayer.fullWin > 0)
                {
                    if (mFullWin != null)
                    {
                        mFullWin(mResultData.nowPlayer.fullWin);
                    }
                    mResultData.nowPlayer.fullWin = 0;
                }                    
                else if (mResultData.nowPlayer.murniWin > 0)
                {
                    if (mMurniWin != null)
                    {
                        // murniWin is zeroed, but winJetton is only passed along, so the plain-win
                        // step still follows.
                        mMurniWin(mResultData.nowPlayer.murniWin, mResultData.cardType, mResultData.nowPlayer.winJetton);

                    }
                    mResultData.nowPlayer.murniWin = 0;
                }
                else if (mResultData.nowPlayer.shadowWin > 0)
                {
                    if (mShadowWin != null)
                    {
                        mShadowWin(mResultData.nowPlayer.shadowWin);
                    }
                    mResultData.nowPlayer.shadowWin = 0;
                    mNextToThingTime = Time.time + 1.0f;
                }
                else if (mResultData.nowPlayer.winJetton > 0)
                {
                    if (mOnlyWin != null)
                    {
                        print("only win");
                        mOnlyWin(mResultData.nowPlayer.winJetton, mResultData.cardType);
                        
                    }
                    // WinAll runs only when something was won and no jackpot was shown. Example:
                    // winJetton 500 and fullWin 200 give AllWin 700; one step shows the full win,
                    // the next shows the plain win and calls WinAll, then the sequence stops.
                    if (AllWin > 0 && !mIsJappyWin)
                    {
                        mGameRoot.WinAll();
                    }

                    mIsDoTing = false;
                }
                else
                {
                    // Reached when every prize is already zero: WinAll if earlier steps paid out
                    // without a jackpot, otherwise the lose sound when nothing was won.
                    if ( AllWin > 0)
                    {
                        if (!mIsJappyWin)
                        {
                            mGameRoot.WinAll();
                        }
                    }
                    else
                    {
                        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_GAME_LOSE));
                    }
                    print("not win");
                    mIsDoTing = false;

                }
                // When IsNotWait is set, the following step runs on the next frame instead of
                // after one second.
                mNextToThingTime = IsNotWait ? 0 : mNextToThingTime;
            }
        }

        public void Stop()
        {
            // Halts the sequence; any unreported prize amounts stay in mResultData until
            // SetResultData replaces it.
            mIsDoTing = false;
        }
	}
}
