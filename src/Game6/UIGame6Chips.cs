/*
 * Drives the credit, bet, cash, chip, bonus and jackpot-row texts of the Game6 screen, turning
 * game status and win results into numbers on screen and DOTween animations. Setters either write
 * a value at once through SetTextFormat or hand it to one of two counters. LetNumberJump runs for
 * a fixed time. OnlyWinTextJump takes a length set by the size of the change and returns it, so
 * the End*Win methods can pass it on to SetTFCrditValue and to their callers. Both counters read
 * their starting number back from the text they animate, and a text that holds no number is left
 * as it is. Flash tweens, count tweens, the five jackpot tweens and the chase coroutine are kept
 * in fields and torn down together by Init and OnDestroy.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// The serialized texts must be wired in the scene. mJackPotRoot needs one child per
    /// enJoppyType value, in enum order. Each child holds a Text label, a first child with the
    /// row's value Text, and a child named Mask with an Image, because the jackpot methods cast the
    /// enum straight to a child index.
    /// </summary>
    public class UIGame6Chips : MonoBehaviour
    {
        /// <summary>
        /// Declaration order is the row index for mJackPotRoot children and mJappyValueTexts, so
        /// RoyalFlush is row 0 and AcePair row 9. Win methods that take an index convert it as 10 -
        /// index: index 10 gives RoyalFlush and index 1 gives AcePair. Reordering the values moves
        /// every highlight to a different row.
        /// </summary>
        public enum enJoppyType
        {
            RoyalFlush,
            FiveOfKind,
            StraightFlush,
            FourOfKind,
            FullHouse,
            Flush,
            Straight,
            ThreeOfKind,
            TwoPair,
            AcePair
        }
        #region 欄位

        [SerializeField]
        private Text mTFFULText;
        /// <summary>
        /// Label Text; SetTFCrditValue and SetChipsPrizeWin rewrite it with the localized word,
        /// while the number goes into the second Text from GetComponentsInChildren (the first is
        /// this component itself), so a child Text is required.
        /// </summary>
        [SerializeField]
        private Text mTFCrditText;      //自身GOLD text
        /// <summary>
        /// Same layout as mTFCrditText: the label here, the bet count in its child Text.
        /// </summary>
        [SerializeField]
        private Text mTFBetText;        //上方bet數量text
        [SerializeField]
        private Text mBonusShadowText;  //full
        [SerializeField]
        private Text mCashText;         //回到版面的cash text
        [SerializeField]
        private Text mBonusCountText;   //預算獲得cash
        [SerializeField]
        private Text mCurCardTypeText;  //顯示當前牌型
        [SerializeField]
        private Text mJappyPointText;   //jappy文字上"亮起"的tween
        /// <summary>
        /// Filled in reversed order by SetChipsPrize and counted down by SetChipsPrizeWin;
        /// ResetColor walks it with mChipsValueTexts by the same index, so that array must be at
        /// least as long.
        /// </summary>
        [SerializeField]
        private Text[] mChipsCountTexts;//chip上方數量
        [SerializeField]
        private Text[] mChipsValueTexts;//chip下方數量

        /// <summary>
        /// Row value texts in enJoppyType order; SetJappyText writes ten of them, so ten entries
        /// are needed.
        /// </summary>
        [SerializeField]
        private Text[] mJappyValueTexts;//jappy數量
        /// <summary>
        /// HideAllChipsMask walks every child and looks up Mask on each, so any extra child without
        /// a Mask image breaks the reset.
        /// </summary>
        [SerializeField]
        private GameObject mJackPotRoot;//jappy分數父節點

        /// <summary>
        /// Holds the running JappyBonusAnimation so StopJappyTween and StopCor can stop it before a
        /// new chase starts or the object is destroyed.
        /// </summary>
        private Coroutine mJappyAniCor;
        private Coroutine mJpTextAniCor;
        private Coroutine FullAniCor;

        //tween管理
        private List<Tween> mTextFlashingTweenLst = null;//文字閃亮tween列表
        private List<Tween> mImgFlashingTweenLst = null;//text背景亮起tween列表
        /// <summary>
        /// Count tweens from LetNumberJump and OnlyWinTextJump; created on first use and set back
        /// to null by StopTweens, which completes each entry so every text lands on its final
        /// number.
        /// </summary>
        private List<Tween> mCountJumpTweenLst = null;//跳動計數tween列表

        /// <summary>
        /// Slot 0 is the JP text flash, slots 1 and 2 the start row's label and value flash during
        /// a chase, slots 3 and 4 the winning row's pair; StopJappyTween completes and clears all
        /// five.
        /// </summary>
        private Tween[] mJappyTween = null;//jp字體特效
        /// <summary>
        /// The endless flash on mBonusShadowText; PriSetShadowBonusValue kills it before each new
        /// value so a second flash is not stacked on the same text.
        /// </summary>
        private Tween mFullWinTween = null;//full贏的tween

        /// <summary>
        /// 每小盲注完之後加成的數量
        /// </summary>
        private int mDefaultBlind = 0;

        //獎勵的左右計數
        private int mCurBonusCount;

        #endregion


        #region 方法

        public void ShowCash()
        {
            mCashText.gameObject.SetActive(true);
        }

        public void HideCash()
        {
            if (!mCashText.gameObject.activeSelf)
                return;

            mCashText.gameObject.SetActive(false);
        }

        #region 設置數值用
        public void SetCash(long value, bool isTween)
        {
            SetPlayerCash(value, isTween);
        }

        private void SetPlayerCash(long value, bool isTween)
        {
            // Negative amounts show as zero, and the count then cannot run below zero.
            value = value > 0 ? value : 0;

            if (isTween)
            {
                // The counter reads the number after the colon of the CASH text and keeps the
                // prefix, so from CASH: 1,000 it rewrites only the number part each frame; the
                // text must already be in that form for the count to start.
                LetNumberJump(value, mCashText, true, false, null, 0f);
                return;
            }

            mCashText.text = "CASH: " + NumberFormat.GroupThousands(value);
        }

        /// <summary>
        /// 以遊戲狀態設置所有數值
        /// </summary>
        /// <param name="status"></param>
        public void SetChipsInfo(Poker7Proto.SC_SUBS_GAME_STATUS status)
        {
            // Credit is written without a tween, the FUL face resets to A via SetFulShow(1), chip
            // rows and jackpot payouts follow the game state, and a zero shadow bonus clears its
            // text and kills its flash.
            SetTFCrditValue(status.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
            SetFulShow(1);
            SetChipsPrize(status.bBet);
            SetChipsCount(status.gameStatus, false, status.nowPlayer.betLists);
            SetShadowBonusValue(0L);
            SetCash(status.nowPlayer.allPacketJetton, false);
        }

        /// <summary>
        /// Writes the localized label, then the number into the child Text. With isAdd the number
        /// already shown is added first, so the End*Win methods pass only the amount won; that text
        /// must then hold a number, because long.Parse throws on anything else, including the empty
        /// string left by an earlier call with isAllJump false. isResetTween picks the size-based
        /// counter over the fixed-length one.
        /// </summary>
        public void SetTFCrditValue(long value, bool isTween, bool isAllJump, bool isAdd = false, float delayTime = 0f, float duTime = -1f, bool isResetTween = false)
        {
            //是否計數累加
            if (isAdd)
            {
                // Example: the value text shows 1,500 and value is 300, so the target becomes 1800
                // and the count runs from 1,500 to 1,800.
                value += long.Parse((mTFCrditText.GetComponentsInChildren<Text>()[1]).text.Replace(",", string.Empty));
            }

            mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(StringKeyDefines.KEY_GAME6_TEXT_CRDIT);

            if (isAllJump)
            {
                if (isTween)
                {
                    if (isResetTween)
                        OnlyWinTextJump(value, mTFCrditText.GetComponentsInChildren<Text>()[1], true, false, null, delayTime, duTime);
                    else
                        LetNumberJump(value, mTFCrditText.GetComponentsInChildren<Text>()[1], true, false, null, delayTime, duTime);
                }
                else
                    SetTextFormat(value, mTFCrditText.GetComponentsInChildren<Text>()[1], true, false, null);
            }
            else
            {
                (mTFCrditText.GetComponentsInChildren<Text>()[1]).text = string.Empty;
            }
        }

        public void SetTFBetValue(string betCount)
        {
            mTFBetText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(StringKeyDefines.KET_GAME6_TEXT_BET);

            // A null or empty count shows error; otherwise 5 becomes 5X.
            mTFBetText.GetComponentsInChildren<Text>()[1].text = string.IsNullOrEmpty(betCount) ? "error" : betCount + "X";
        }

        public void SetTFFulValue(string fulText)
        {
            if (!string.IsNullOrEmpty(fulText))
            {
                mTFFULText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(StringKeyDefines.KEY_GAME6_TEXT_FUL) + " " + fulText;
            }
            else
            {
                mTFFULText.text = "error";
            }
        }

        public void SetShadowBonusValue(long value)
        {
            PriSetShadowBonusValue(value);
        }

        private void PriSetShadowBonusValue(long value)
        {
            // The running endless flash is stopped first. Zero clears the text; any other value
            // restarts the flash.
            if (mFullWinTween != null)
            {
                mFullWinTween.Kill(false);
            }
            if (value == 0)
            {
                mBonusShadowText.text = string.Empty;
                return;
            }
            mBonusShadowText.text = value + string.Empty;
            mFullWinTween = ControlTextFlashing(mBonusShadowText, true, -1f);
        }

        /// <summary>
        /// 設置chip上方&下方數值
        /// </summary>
        /// <param name="gameState"></param>
        /// <param name="isTween"></param>
        /// <param name="chips"></param>
        public void SetChipsCount(Poker7GameState gameState, bool isTween, int[] chips)
        {
            // curChip ends as the last entry, not the largest, and the bonus is ten times the sum.
            // Example: chips {1, 2, 3} give a bonus of 60 and call SetJappyValue with 3 and 3, so
            // every payout is multiplied by 9.
            int totalChip = 0;
            int curChip = 0;
            if (chips != null)
            {
                for (int i = 0; i < chips.Length; i++)
                {
                    totalChip += chips[i];
                    curChip = chips[i];
                }
            }
            totalChip *= 10;
            // In the listed states chips must not be null, because chips.Length is read. Any other
            // state, including enGameState_noStart from Init, lands in the default branch. That
            // branch shows the base payouts (multiplier 1), clears the chip value texts when chips
            // is null and empties the bonus.
            switch (gameState)
            {
                case Poker7GameState.enGameState_sendCard_1:
                case Poker7GameState.enGameState_waitBet_2:
                    SetChipsShow(chips, mChipsValueTexts, true);
                    SetBonus(totalChip, isTween, 0f);
                    SetJappyValue(chips.Length, enJoppyType.FourOfKind, isTween, curChip);
                    break;
                case Poker7GameState.enGameState_sendCard_2:
                case Poker7GameState.enGameState_waitBet_3:
                    SetChipsShow(chips, mChipsValueTexts, true);
                    SetBonus(totalChip, isTween, 0f);
                    SetJappyValue(chips.Length, enJoppyType.FullHouse, isTween, curChip);
                    break;
                case Poker7GameState.enGameState_sendCard_3:
                case Poker7GameState.enGameState_waitBet_4:
                    SetChipsShow(chips, mChipsValueTexts, true);
                    SetBonus(totalChip, isTween, 0f);
                    SetJappyValue(chips.Length, enJoppyType.FullHouse, isTween, curChip);
                    break;
                case Poker7GameState.enGameState_sendCard_4:
                case Poker7GameState.enGameState_waitCompareCard:
                    SetChipsShow(chips, mChipsValueTexts, true);
                    SetBonus(totalChip, isTween, 0f);
                    SetJappyValue(chips.Length, enJoppyType.FullHouse, isTween, curChip);
                    break;
                default:
                    SetJappyValue(-1, enJoppyType.FullHouse, isTween, 1);
                    SetChipsShow(chips, mChipsValueTexts, true);
                    SetBonus(-1, false, 0);
                    break;
            }
        }

        /// <summary>
        /// chip bet第一排下方的數值用 
        /// xxxx->0012 顯示為 xxxx->12
        /// xxxx->9999 顯示為 xxxx->9999
        /// </summary>
        /// <param name="chips"></param>
        public void SetChipsPrize(params int[] chips)
        {
            //逆序轉換
            int[] reverseChips = new int[chips.Length];
            // Reversal: {a, b, c} is shown as c, b, a, so the last entry lands in the first text.
            // Texts past the array length are emptied, and numbers are written without grouping or
            // padding.
            for (int i = 0; i < reverseChips.Length; i++)
            {
                reverseChips[reverseChips.Length - 1 - i] = chips[i];
            }

            SetChipsShow(reverseChips, mChipsCountTexts, false);
        }

        /// <summary>
        /// 設置jappy賠率
        /// </summary>
        /// <param name="jappyValue">賠率(若數量為-1,則顯示1，其他為 1*(各項玩家下注數額))</param>
        /// <param name="jappyType"></param>
        /// <param name="isTween"></param>
        /// <param name="chipValue"></param>
        public void SetJappyValue(int jappyValue, enJoppyType jappyType, bool isTween, int chipValue)
        {
            // WinGet sets the output length; SetJappyText reads entries 1 to 10, so WinGet needs
            // eleven entries, and entry 0 is never shown.
            int[] tempArray = new int[UIGame6Root.GetInstance().WinGet.Length];
            // -1 keeps the base payouts; otherwise the multiplier is chipValue times jappyValue,
            // e.g. jappyValue 2 and chipValue 5 multiply every entry by 10.
            int count = jappyValue == -1 ? 1 : chipValue * jappyValue;
            for (int i = 0; i < tempArray.Length; i++)
            {
                tempArray[i] = UIGame6Root.GetInstance().WinGet[i] * count;
            }

            // The animated path counts each row from the number it shows; a row holding no number
            // keeps its text.
            if (isTween)
            {
                SetJappyTextWithAni(tempArray);
            }
            else
            {
                SetJappyText(tempArray);
            }
        }

        /// <summary>
        /// Writes raw values without animation; the array needs index 10, which is shown on row 0.
        /// </summary>
        public void SetJappyValue(params int[] jappyValue)
        {
            SetJappyText(jappyValue);
        }

        /// <summary>
        /// Index 10 is folded onto row 9 (AcePair) so it does not run past the ten texts; the JP
        /// label also starts flashing.
        /// </summary>
        public void SetJappyValue(int index)
        {
            OnlyJPTextFlash();
            index = index == 10 ? 9 : index;
            mJappyValueTexts[index].color = Color.red;
        }

        /// <summary>
        /// Same folding of 10 onto 9; the value is written grouped and turned red with no
        /// animation.
        /// </summary>
        public void SetValueRed(int index, long value)
        {
            index = index == 10 ? 9 : index;
            mJappyValueTexts[index].color = Color.red;
            SetTextFormat(value, mJappyValueTexts[index], true, false, null);
        }

        /// <summary>
        /// 設置chip獎勵數
        /// </summary>
        /// <param name="jappyValue">獎勵(若數量為0,則沒賠率，隱藏左右箭頭)</param>
        /// <param name="isTween"></param>
        /// <param name="delayTime"></param>
        public void SetBonus(int jappyValue, bool isTween, float delayTime)
        {
            SetBonusText(jappyValue, isTween, delayTime);
        }

        /// <summary>
        /// 設置Jappy文字上方的Chips賠率即可
        /// </summary>
        /// <param name="jappyValue"></param>
        private void SetJappyText(int[] jappyValue)
        {
            // Row r shows input entry 10 - r: entry 10 goes to RoyalFlush on row 0, entry 1 to
            // AcePair on row 9.
            mJappyValueTexts[0].text = NumberFormat.GroupThousands(jappyValue[10]);             // RoyalFlush
            mJappyValueTexts[1].text = NumberFormat.GroupThousands(jappyValue[9]);                // FiveOfKind
            mJappyValueTexts[2].text = NumberFormat.GroupThousands(jappyValue[8]);            // StraightFlush
            mJappyValueTexts[3].text = NumberFormat.GroupThousands(jappyValue[7]);           // FourOfKind
            mJappyValueTexts[4].text = NumberFormat.GroupThousands(jappyValue[6]);              // FullHouse
            mJappyValueTexts[5].text = NumberFormat.GroupThousands(jappyValue[5]);                      // Flush
            mJappyValueTexts[6].text = NumberFormat.GroupThousands(jappyValue[4]);                  // Straight
            mJappyValueTexts[7].text = NumberFormat.GroupThousands(jappyValue[3]);            // ThreeOfKind
            mJappyValueTexts[8].text = NumberFormat.GroupThousands(jappyValue[2]);                  // TwoPair
            mJappyValueTexts[9].text = NumberFormat.GroupThousands(jappyValue[1]);                  // AcePair
            
            // Rows alternate colours, yellow on even rows and white on odd ones, for both the
            // label under mJackPotRoot and its value; mJackPotRoot needs at least as many children
            // as mJappyValueTexts has entries.
            for (int i = 0; i < mJappyValueTexts.Length; i++)
            {
                if (i % 2 == 0)
                {
                    mJackPotRoot.transform.GetChild(i).GetComponent<Text>().color = TextColor_Yellow;
                    mJappyValueTexts[i].color = TextColor_Yellow;
                }
                else
                {
                    mJappyValueTexts[i].color = Color.white;
                    mJackPotRoot.transform.GetChild(i).GetComponent<Text>().color = Color.white;
                }
            }
        }

        /// <summary>
        /// Yellow for even jackpot rows: full red, with green and blue given as fractions of 255
        /// (204 and 51).
        /// </summary>
        private Color TextColor_Yellow = new Color(1, 204.0f / 255.0f, 51.0f / 255.0f);
        /// <summary>
        /// 設置Jappy文字上方的Chips帶飄動的跳動動畫
        /// </summary>
        /// <param name="jappyValue"></param>
        private void SetJappyTextWithAni(int[] jappyValue)
        {
            // Only the value texts are recoloured here, not the row labels, and each count starts
            // from whatever its value text shows.
            for (int i = 0; i < mJappyValueTexts.Length; i++)
            {
                if (i % 2 == 0)
                {
                    mJappyValueTexts[i].color = TextColor_Yellow;
                }
                else
                {
                    mJappyValueTexts[i].color = Color.white;
                }
            }
            LetNumberJump(jappyValue[10], mJappyValueTexts[0], true, false, null, 0f);             // RoyalFlush
            LetNumberJump(jappyValue[9], mJappyValueTexts[1], true, false, null, 0f);                // FiveOfKind
            LetNumberJump(jappyValue[8], mJappyValueTexts[2], true, false, null, 0f);            // StraightFlush
            LetNumberJump(jappyValue[7], mJappyValueTexts[3], true, false, null, 0f);           // FourOfKind
            LetNumberJump(jappyValue[6], mJappyValueTexts[4], true, false, null, 0f);              // FullHouse
            LetNumberJump(jappyValue[5], mJappyValueTexts[5], true, false, null, 0f);                      // Flush
            LetNumberJump(jappyValue[4], mJappyValueTexts[6], true, false, null, 0f);                  // Straight
            LetNumberJump(jappyValue[3], mJappyValueTexts[7], true, false, null, 0f);            // ThreeOfKind
            LetNumberJump(jappyValue[2], mJappyValueTexts[8], true, false, null, 0f);                  // TwoPair
            LetNumberJump(jappyValue[1], mJappyValueTexts[9], true, false, null, 0f);                  // AcePair
        }

        /// <summary>
        /// 設置Bonus的Chips數量
        /// </summary>
        /// <param name="bonusValue">獎勵數量(-1或0則清空)</param>
        /// <param name="isTween"></param>
        /// <param name="delayTime"></param>
        private void SetBonusText(int bonusValue, bool isTween, float delayTime)
        {
            if (bonusValue == -1 || bonusValue == 0)
            {
                mBonusCountText.text = string.Empty;
                return;
            }

            if (isTween)
            {
                // An empty text would fail LetNumberJump's parse and no count would start, so it
                // is seeded with 0 and the count runs up from there.
                if (mBonusCountText.text.CompareTo(string.Empty) == 0)
                {
                    mBonusCountText.text = "0";
                }

                LetNumberJump(bonusValue, mBonusCountText, false, false, null, delayTime);
            }
            else
            {
                SetTextFormat(bonusValue, mBonusCountText, false, false, null);
            }
        }

        /// <summary>
        /// Maps the value to a card face by its remainder mod 13: 1 to A, 11 to J, 12 to Q, 0 to K,
        /// and other remainders as digits. Examples: 14 gives A, 26 gives K, 10 gives 10.
        /// </summary>
        public void SetFulShow(int value)
        {
            string tempText = (value % 13).ToString();
            switch (tempText)
            {
                case "1":
                    tempText = "A";
                    break;
                case "11":
                    tempText = "J";
                    break;
                case "12":
                    tempText = "Q";
                    break;
                case "0":
                    tempText = "K";
                    break;
                default:
                    break;
            }
            SetTFFulValue(tempText);
        }

        /// <summary>
        /// Writes the amount grouped and starts endless flashes on the FUL label and the bonus;
        /// those tweens are held only in mTextFlashingTweenLst, so they run until StopTweens.
        /// </summary>
        public void SetFullWin(long value)
        {
            SetTextFormat(value, mBonusCountText, true, false, null);
            ControlTextFlashing(mTFFULText, true, -1f);
            ControlTextFlashing(mBonusCountText, true, -1f);
        }
        #endregion

        /// <summary>
        /// Counts the chip text down by value, stopping at 0, and returns the count's length in
        /// seconds. Example: the text shows 1500 and value is 500; the difference 500 gives one
        /// step of 5, so the count takes 5 seconds.
        /// </summary>
        public float SetChipsPrizeWin(long value, int index)
        {
            long currentValue = long.Parse((mChipsCountTexts[index].text).Replace(",", string.Empty)) - value < 0 ? 0 : long.Parse((mChipsCountTexts[index].text).Replace(",", string.Empty)) - value;
            mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(StringKeyDefines.KEY_GAME6_TEXT_CRDIT);
            return OnlyWinTextJump(currentValue, mChipsCountTexts[index], true, false, null, 0f, -1f);
        }

        /// <summary>
        /// Index 0 is treated as 1, then 10 - index picks both the chip text and the jackpot row,
        /// so index 1 maps to row 9 and 10 to row 0. The chip count starts, the credit counts up by
        /// value, and the returned time is the chip count's.
        /// </summary>
        public float EndMurinWin(long value, int index, long fulWin)
        {
            float delayTime = 0;
            print("murni win" + value);
            index = index == 0 ? 1 : index;
            delayTime = SetChipsPrizeWin(value, 10 - index);
            SetTFCrditValue(value, true, true, true, 0f, delayTime, true);

            // GetComponentsInParent lists the value text itself first, so [0] is the row value and
            // [1] the nearest Text above it, the row label. The value must hold a number, since
            // long.Parse throws otherwise. The label turns red only when the value equals fulWin /
            // 2 with integer halving, so fulWin 2001 compares against 1000.
            long tempValue = long.Parse(mJappyValueTexts[10 - index].GetComponentsInParent<Text>()[0].text.Replace(",", string.Empty));
            if (tempValue == fulWin / 2)
            {
                mJappyValueTexts[10 - index].GetComponentsInParent<Text>()[1].color = Color.red;
            }

            // Endless flash on the chip text, held only in the shared list until StopTweens or
            // Init.
            ControlTextFlashing(mChipsCountTexts[10 - index]);
            return delayTime;
        }

        /// <summary>
        /// Same row choice and red-label check as EndMurinWin, without counting chips or credit.
        /// </summary>
        public void SetMurinWin(long value, int index, long fulWin)
        {
            print("murni win" + value);
            index = index == 0 ? 1 : index;
            long tempValue = long.Parse(mJappyValueTexts[10 - index].GetComponentsInParent<Text>()[0].text.Replace(",", string.Empty));
            if (tempValue == fulWin / 2)
            {
                mJappyValueTexts[10 - index].GetComponentsInParent<Text>()[1].color = Color.red;
            }

            ControlTextFlashing(mChipsCountTexts[10 - index]);
        }

        /// <summary>
        /// Shows the shadow bonus, which restarts its flash, then counts it from value down to 0
        /// without grouping while the credit rises by value. Example: 250 gives one step of 2.5, so
        /// the count takes 2.5 seconds.
        /// </summary>
        public float EndShadowWin(long value)
        {
            float delayTime = 0;
            SetShadowBonusValue(value);
            delayTime = OnlyWinTextJump(0, mBonusShadowText, false, false, null, 0f);
            SetTFCrditValue(value, true, true, true, 0f, delayTime, true);
            return delayTime;
        }

        /// <summary>
        /// 顯示影子bonus
        /// </summary>
        /// <param name="value"></param>
        public void SetShadowWin(long value)
        {
            print("shadow bonus win");
            SetShadowBonusValue(value);
        }

        private IEnumerator ENShadowWin(long value)
        {
            SetShadowBonusValue(value);
            yield return new WaitForSeconds(1.5f);
        }

        /// <summary>
        /// The bonus text is set to value first, so the parse below reads value back and the clamp
        /// gives 0: the bonus counts from value to 0 while the credit counts up by value. Example:
        /// 1200 takes 3 seconds, in steps of 2 and 1.
        /// </summary>
        public float EndFullWIn(long value)
        {
            SetTextFormat(value, mBonusCountText, true, false, null);
            float delayTime = 0f;
            ControlTextFlashing(mBonusCountText, true, -1f);
            long remainCount = long.Parse(mBonusCountText.text.Replace(",", string.Empty));
            remainCount = ((remainCount - value < 0L) ? 0L : (remainCount - value));
            delayTime = OnlyWinTextJump(remainCount, mBonusCountText, true, false, null, 0f, -1f);
            SetTFCrditValue(value, true, true, true, 0f, delayTime, true);
            return delayTime;
        }

        /// <summary>
        /// Counts the bonus down by value after one second, stopping at 0; the bonus text must hold
        /// a number or long.Parse throws. The count length is not returned.
        /// </summary>
        public void SetFulWinAni(long value)
        {
            long currentValue = long.Parse(mBonusCountText.text.Replace(",", string.Empty)) - value < 0 ? 0 : long.Parse(mBonusCountText.text.Replace(",", string.Empty)) - value;
            OnlyWinTextJump(currentValue, mBonusCountText, true, false, null, 1f);
        }

        /// <summary>
        /// Copies the winning row's value onto the start row, marks the winning row with a
        /// half-visible mask and an endless label flash, then writes jappyCount into the start row
        /// value. If the start row's first child holds a number, the start value counts toward that
        /// number minus jappyCount (not below 0) and the credit rises by jappyCount. Otherwise
        /// nothing counts and 0 is returned.
        /// </summary>
        public float EndJappyWin(UIGame6Chips.enJoppyType startType, UIGame6Chips.enJoppyType jappyType, long jappyCount)
        {
            float delayTime = 0f;
            Text startRowText = mJackPotRoot.transform.GetChild((int)startType).GetComponent<Text>();
            Text jappyRowText = mJackPotRoot.transform.GetChild((int)jappyType).GetComponent<Text>();
            mJappyValueTexts[(int)startType].text = mJappyValueTexts[(int)jappyType].text;
            mJappyValueTexts[(int)startType].color = Color.red;
            mJackPotRoot.transform.GetChild((int)jappyType).transform.Find("Mask").GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            ControlTextFlashing(jappyRowText, true, -1f);
            SetTextFormat(jappyCount, mJappyValueTexts[(int)startType], true, false, null);
            long startValue = jappyCount;
            // TryParse overwrites startValue either way, setting 0 when the text is not a number;
            // then the branch is skipped.
            if (long.TryParse(mJackPotRoot.transform.GetChild((int)startType).GetChild(0).GetComponent<Text>().text.Replace(",", string.Empty), out startValue))
            {
                Text startValueText = startRowText.transform.GetChild(0).GetComponent<Text>();
                Color color = startValueText.color;
                startValueText.color = Color.red;
                delayTime = OnlyWinTextJump((startValue > jappyCount) ? (startValue - jappyCount) : 0L, mJappyValueTexts[(int)startType], true, false, null, 0f, -1f);
                SetTFCrditValue(jappyCount, true, true, true, 0f, delayTime, true);
                startValueText.color = color;
            }
            return delayTime;
        }

        /// <summary>
        /// For index 1 to 10 the row 10 - index gets the value and a flash. Index 0 gives 10, skips
        /// that mark, and SetJappyWin folds it onto row 9. When the row was marked, SetJappyWin
        /// reads back value and counts it to 0. Example: index 3 and value 1200 write 1,200 on
        /// ThreeOfKind (row 7) and count it down in 3 seconds while the credit rises by 1200.
        /// </summary>
        public float EndOnlyWin(long value, int index)
        {
            int typeIndex = 10 - index;
            if (typeIndex >= 0 && typeIndex <= 9)
                SetCardType((UIGame6Chips.enJoppyType)typeIndex, value);

            float delayTime = SetJappyWin(value, 10 - index);
            SetTFCrditValue(value, true, true, true, 0f, delayTime, true);
            return delayTime;
        }

        /// <summary>
        /// Same row marking as EndOnlyWin, with no count and no credit change.
        /// </summary>
        public void SetOnlyWin(long value, int index)
        {
            int typeIndex = 10 - index;
            if (typeIndex >= 0 && typeIndex <= 9)
                SetCardType((UIGame6Chips.enJoppyType)typeIndex, value);
        }

        /// <summary>
        /// Subtracts value from the row's shown number, clamps at 0, turns the row red and counts
        /// to the result, returning the seconds it takes; index 10 is folded onto 9.
        /// </summary>
        public float SetJappyWin(long value, int index)
        {
            index = index == 10 ? 9 : index;
            long currentValue = long.Parse(mJappyValueTexts[index].text.Replace(",", string.Empty)) - value < 0 ? 0 : long.Parse(mJappyValueTexts[index].text.Replace(",", string.Empty)) - value;
            mTFCrditText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(StringKeyDefines.KEY_GAME6_TEXT_CRDIT);
            mJappyValueTexts[index].color = Color.red;
            return OnlyWinTextJump(currentValue, mJappyValueTexts[index], true, false, null, 0f, -1f);
        }

        /// <summary>
        /// 設置牌型
        /// </summary>
        /// <param name="jappyType"></param>
        /// <param name="jappyCount"></param>
        public void SetCardType(UIGame6Chips.enJoppyType jappyType, long jappyCount)
        {
            // Writes the amount grouped into the row value, turns it red and starts an endless
            // flash on the row label, which lasts until StopTweens.
            Text rowText = mJackPotRoot.transform.GetChild((int)jappyType).GetComponent<Text>();
            SetTextFormat(jappyCount, mJappyValueTexts[(int)jappyType], true, false, null);
            mJappyValueTexts[(int)jappyType].color = Color.red;
            ControlTextFlashing(rowText, true, -1);
        }

        #region Jappy bonus動畫
        public void PlayJappyBonus(enJoppyType startType, enJoppyType jappyType, long jappyCount, System.Action soundAction)
        {
            PlayJappyBonusAnimation(startType, jappyType, jappyCount, soundAction);
        }

        /// <summary>
        /// StopJappyTween runs first: it stops an earlier chase, completes its five tweens, clears
        /// all masks and hides the JP text. OnlyJPTextFlash comes after it, because if it ran first
        /// its new tween in slot 0 would be killed at once.
        /// </summary>
        public void PlayJappyBonusAnimation(enJoppyType startType, enJoppyType jappyType, long jappyCount, System.Action soundAction)
        {
            StopJappyTween();
            mJappyAniCor = StartCoroutine(JappyBonusAnimation(startType, jappyType, jappyCount, soundAction));
            OnlyJPTextFlash();
        }

        /// <summary>
        /// JP文字閃亮
        /// </summary>
        private void OnlyJPTextFlash()
        {
            // Creates the five-slot array on first use; the chase coroutine does the same, so
            // either may run first.
            mJappyTween = mJappyTween ?? new Tween[5];
            mJappyTween[0] = ControlTextFlashing(mJappyPointText, true, UIGame6Config.TWEEN_JPTEXT_TIME);
        }

        /// <summary>
        /// Jappy bonus動畫
        /// </summary>
        /// <returns></returns>
        private IEnumerator JappyBonusAnimation(enJoppyType startType, enJoppyType jappyType, long jappyCount, System.Action soundAction)
        {
            //換算每次搜尋階的時間
            float tempTime = UIGame6Config.TWEEN_JAPPY_TIME_ALL / (10f * UIGame6Config.TWEEN_JAPPY_COUNT + (10 - (int)startType) + (int)jappyType);

            //初始化Jappy計時器
            mJappyTween = mJappyTween ?? new Tween[5];

            // curText and targetText are the label Texts of the start and winning rows; each row's
            // first child Text is its value.
            Text curText = mJackPotRoot.transform.GetChild((int)startType).GetComponent<Text>();
            Text targetText = mJackPotRoot.transform.GetChild((int)jappyType).GetComponent<Text>();
            // The start row's label and value flash for the whole chase and are removed once it
            // settles, unless it is the winning row.
            mJappyTween[1] = ControlTextFlashing(curText, true);
            mJappyTween[2] = ControlTextFlashing(curText.transform.GetChild(0).GetComponent<Text>(), true);
            mJappyTween[3] = null;
            mJappyTween[4] = null;
            // The loop sound starts here; the win sound at the end plays only when the winning
            // row's value parses.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_JIPPY_LOOP));
            bool isEnd = false;
            enJoppyType curJappyType;

            // Each pass with i below TWEEN_JAPPY_COUNT lights all ten rows once, moving toward
            // RoyalFlush and wrapping from RoyalFlush to AcePair; the last pass stops on
            // jappyType. Example: startType FourOfKind (3) and jappyType Flush (5) light 3, 2, 1,
            // 0, 9, 8, 7, 6, 5, 4 on each full pass and 3 down to 0, then 9 down to 5 on the last,
            // leaving Flush lit.
            for (int i = 0; i <= UIGame6Config.TWEEN_JAPPY_COUNT; i++)
            {
                isEnd = i == UIGame6Config.TWEEN_JAPPY_COUNT;
                curJappyType = startType;
                while (true)
                {
                    // One step of the running light: the row's Mask is half visible for tempTime
                    // seconds, then cleared.
                    mJackPotRoot.transform.GetChild((int)curJappyType).transform.Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                    yield return new WaitForSeconds(tempTime);
                    mJackPotRoot.transform.GetChild((int)curJappyType).transform.Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0);

                    if (isEnd)
                    {
                        if (curJappyType == jappyType)
                        {
                            //固定閃亮
                            mJackPotRoot.transform.GetChild((int)curJappyType).transform.Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
                            // When the winning row is the starting row, its text is already
                            // flashing through tweens 1 and 2, so no second pair is started: the
                            // pair moves to slots 3 and 4 and is not removed when the chase settles.
                            if (curText != targetText)
                            {
                                mJappyTween[3] = ControlTextFlashing(targetText, true);
                                mJappyTween[4] = ControlTextFlashing(targetText.transform.GetChild(0).GetComponent<Text>(), true);
                            }
                            else
                            {
                                mJappyTween[3] = mJappyTween[1];
                                mJappyTween[4] = mJappyTween[2];
                                mJappyTween[1] = null;
                                mJappyTween[2] = null;
                            }
                            break;
                        }
                    }
                    else
                    {
                        // The row after startType in enum order is the last one of a full lap; for
                        // AcePair that row is RoyalFlush.
                        if (curJappyType == (startType == enJoppyType.AcePair ? 0 : startType + 1))
                        {
                            break;
                        }
                    }
                    // Decrementing the enum walks toward RoyalFlush, and RoyalFlush (0) wraps to
                    // AcePair.
                    curJappyType = curJappyType == 0 ? enJoppyType.AcePair : curJappyType - 1;
                }
                if (isEnd)
                    break;
            }

            //關閉無謂的tweem
            if (mJappyTween[1] != null)
            {
                // The flash is completed and killed, dropped from the shared list by hand, and the
                // label alpha forced back to 1, since an endless flash can stop at any alpha.
                mJappyTween[1].Kill(true);
                mTextFlashingTweenLst.Remove(mJappyTween[1]);
                curText.color = new Color(curText.color.r,curText.color.g, curText.color.b, 1);
            }
            if (mJappyTween[2] != null)
            {
                mJappyTween[2].Kill(true);
                mTextFlashingTweenLst.Remove(mJappyTween[2]);
                curText.transform.GetChild(0).GetComponent<Text>().color = new Color(curText.transform.GetChild(0).GetComponent<Text>().color.r, curText.transform.GetChild(0).GetComponent<Text>().color.g, curText.transform.GetChild(0).GetComponent<Text>().color.b, 1);
            }
            mJappyTween[1] = null;
            mJappyTween[2] = null;

            long tempValue = 0;
            // The winning row value is only checked for a number. The count itself runs on the
            // start row's value text, which turns red and counts from its current number to
            // jappyCount.
            if (long.TryParse(mJackPotRoot.transform.GetChild((int)jappyType).GetChild(0).GetComponent<Text>().text.Replace(",", string.Empty), out tempValue))
            {
                Text winText = curText.transform.GetChild(0).GetComponent<Text>();
                Color curTextColor = winText.color;
                winText.color = Color.red;
                LetNumberJump(jappyCount, winText, true, false, null, 0f);
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_JIPPY_WIN));
                if (soundAction != null)
                {
                    soundAction();
                }
            }
            // WinAll on the root runs whether or not the count started.
            UIGame6Root.GetInstance().WinAll();
        }
        #endregion

        /// <summary>
        /// 重置Jappy背景
        /// </summary>
        private void HideAllChipsMask()
        {
            // Clears every row's Mask alpha, removing both the running light and the fixed winner
            // highlight.
            for (int i = 0; i < mJackPotRoot.transform.childCount; i++)
            {
                mJackPotRoot.transform.GetChild(i).transform.Find("Mask").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
        }

        #region 輔助

        /// <summary>
        /// Resets this view: counters, coroutines and all tweens first, then the masks and the JP
        /// text (alpha 0). By default the chip rows also reset through the default branch of
        /// SetChipsCount, which shows the base payouts. ResetColor runs last to restore the chip,
        /// FUL and bonus colours.
        /// </summary>
        public void Init(bool isResetChips = true)
        {
            mCurBonusCount = 0;
            mDefaultBlind = 0;
            StopCor();
            StopTweens();
            HideAllChipsMask();
            mJappyPointText.color = new Color(mJappyPointText.color.r, mJappyPointText.color.g, mJappyPointText.color.b, 0);
            if (isResetChips)
            {
                SetChipsCount(Poker7GameState.enGameState_noStart, false, null);
            }
            ResetColor();
        }

        /// <summary>
        /// 重置chips與full文字顏色
        /// </summary>
        private void ResetColor()
        {
            // Indexes mChipsValueTexts with the same i, so it needs as many entries as
            // mChipsCountTexts; alpha 1 here also restores texts whose flashes StopTweens killed
            // part-way.
            for (int i = 0; i < mChipsCountTexts.Length; i++)
            {
                mChipsCountTexts[i].color = new Color(0f, 0.93333334f, 0f, 1f);
                mChipsValueTexts[i].color = new Color(0.9137255f, 0.7019608f, 0.019607844f, 1f);
            }
            mTFFULText.color = Color.white;
            mBonusCountText.color = Color.red;
        }

        /// <summary>
        /// Stops the chase coroutine, completes and clears all five jackpot tweens, then removes
        /// every mask highlight and hides the JP text; the coroutine fields keep their handles
        /// until StopCor clears them.
        /// </summary>
        private void StopJappyTween()
        {
            if (mJappyAniCor != null)
            {
                StopCoroutine(mJappyAniCor);
            }
            if (mJpTextAniCor != null)
            {
                StopCoroutine(mJpTextAniCor);
            }
            if (mJappyTween != null)
            {
                for (int i = 0; i < mJappyTween.Length; i++)
                {
                    if (mJappyTween[i] != null)
                    {
                        mJappyTween[i].Kill(true);
                        mJappyTween[i] = null;
                    }
                }
            }
            HideAllChipsMask();
            mJappyPointText.color = new Color(mJappyPointText.color.r, mJappyPointText.color.g, mJappyPointText.color.b, 0);
        }

        private void StopTweens()
        {
            //清空tween事件
            if (mCountJumpTweenLst != null)
            {
                for (int i = 0; i < mCountJumpTweenLst.Count; i++)
                {
                    // Killing with completion runs OnComplete, so each text gets its final number
                    // and OnlyWinTextJump's handler stops the loop sound.
                    mCountJumpTweenLst[i].Kill(true);
                }
                mCountJumpTweenLst.Clear();
                mCountJumpTweenLst = null;
            }
            if (mTextFlashingTweenLst != null)
            {
                for (int i = 0; i < mTextFlashingTweenLst.Count; i++)
                {
                    // Killing without completion skips OnComplete, which would remove the tween
                    // from mTextFlashingTweenLst while this loop walks it.
                    mTextFlashingTweenLst[i].Kill(false);
                }
                mTextFlashingTweenLst.Clear();
                mTextFlashingTweenLst = null;
            }
            StopJappyTween();
        }

        /// <summary>
        /// Stops and forgets all three coroutine handles, so a later stop does not reuse an old
        /// handle.
        /// </summary>
        private void StopCor()
        {
            if (mJappyAniCor != null)
            {
                StopCoroutine(mJappyAniCor);
                mJappyAniCor = null;
            }
            if (mJpTextAniCor != null)
            {
                StopCoroutine(mJpTextAniCor);
                mJpTextAniCor = null;
            }
            if (FullAniCor != null)
            {
                StopCoroutine(FullAniCor);
                FullAniCor = null;
            }

        }

        private void DestroyGameObject()
        {
            mJackPotRoot = null;
        }

        private void DestroyText()
        {
            mBonusShadowText = null;
            mCashText = null;
            mBonusCountText = null;
        }

        /// <summary>
        /// 設置文字背景亮起效果
        /// </summary>
        /// <param name="targetObj">含Mask背景的物件</param>
        private void ControlImageFlashing(GameObject targetObj, bool isHide = false)
        {
            // Fades the Mask image from 0 to 1 and back in Yoyo loops: 2 loops end faded out, 3
            // end faded in. OnKill, which DOTween also runs when a finished tween is auto-killed,
            // pins the alpha to the matching end value.
            if (mImgFlashingTweenLst == null)
            {
                mImgFlashingTweenLst = new List<Tween>();
            }

            Image targetImg = targetObj.transform.Find("Mask").GetComponent<Image>();
            targetImg.enabled = true;
            Color tempColor = targetImg.color;
            targetImg.color = new Color(tempColor.r, tempColor.g, tempColor.b, 0);

            Tween tempTween = null;
            tempTween = targetImg.DOFade(1, UIGame6Config.TWEEN_FLASHING_TIME_IMG).SetLoops(isHide ? 2 : 3, LoopType.Yoyo).OnKill(() =>
            {
                {
                    targetImg.color = new Color(targetImg.color.r, targetImg.color.g, targetImg.color.b, isHide ? 0 : 1);
                    mImgFlashingTweenLst.Remove(tempTween);
                    tempTween = null;
                }
            });
        }

        /// <summary>
        /// 文字閃亮tween(透明度往返)
        /// </summary>
        /// <param name="targetText"></param>
        /// <param name="isInfinity">是否持續閃亮</param>
        /// <param name="duTime"></param>
        /// <returns></returns>
        private Tween ControlTextFlashing(Text targetText, bool isInfinity = true, float duTime = -1)
        {
            // Sets the text alpha to 0 and fades it to 1 over duTime, where -1 means the config
            // default. Endless mode loops Yoyo forever. Otherwise one fade-in runs, and OnComplete
            // restores alpha 1 and drops the tween from the list. Every tween is added to
            // mTextFlashingTweenLst and returned so callers can kill it.
            if (mTextFlashingTweenLst == null)
            {
                mTextFlashingTweenLst = new List<Tween>();
            }

            duTime = duTime == -1 ? UIGame6Config.TWEEN_FLASHING_TIME_TEXT : duTime;

            // The colour is captured before the alpha change, so OnComplete restores the original
            // RGB at full alpha.
            Color tempColor = targetText.GetComponent<Text>().color;

            targetText.GetComponent<Text>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0);//0

            Tween tempTween = null;

            tempTween = targetText.GetComponent<Text>().DOFade(1, duTime).SetLoops(isInfinity ? -1 : 1, LoopType.Yoyo).OnComplete(() =>
            {
                targetText.GetComponent<Text>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 1);
                if (mTextFlashingTweenLst != null && mTextFlashingTweenLst.Contains(tempTween) == true)
                {
                    mTextFlashingTweenLst.Remove(tempTween);
                    tempTween = null;
                }
            });
            mTextFlashingTweenLst.Add(tempTween);
            return tempTween;
        }

        /// <summary>
        /// 設置展示方式(1.能補零 2.加逗號 3.直接輸出)，可設置在字串前拼接字串
        /// </summary>
        /// <param name="inpValue"></param>
        /// <param name="targetText"></param>
        /// <param name="isAddComma"></param>
        /// <param name="isAddLeftZero"></param>
        /// <param name="texts"></param>
        private void SetTextFormat(long inpValue, Text targetText, bool isAddComma, bool isAddLeftZero, string[] texts)
        {
            // isAddLeftZero wins over isAddComma: 12 with padding becomes 000000012, and with
            // neither flag it is plain digits. texts are the parts of the old text split at ':';
            // when given, the prefix is kept, see SetTargetTextLetfValue.
            string str = string.Empty;

            if (isAddLeftZero)
            {
                str = inpValue.ToString().PadLeft(9, '0');
            }
            else if (isAddComma)
            {
                str = NumberFormat.GroupThousands(inpValue);
            }
            else
            {
                str = inpValue.ToString();
            }

            if (texts != null && texts.Length > 0)
            {
                SetTargetTextLetfValue(texts, targetText, str);
            }
            else
            {
                targetText.text = str;
            }
        }
        
        /// <summary>
        /// 設置chips上方+下方數值
        /// </summary>
        /// <param name="chipArray"></param>
        /// <param name="valueArray"></param>
        /// <param name="isAddDot"></param>
        private void SetChipsShow(int[] chipArray, Text[] valueArray, bool isAddDot)
        {
            // A null array clears every text; otherwise texts beyond the array length are emptied
            // and extra array entries are ignored.
            if (chipArray == null)
            {
                for (int i = 0; i < valueArray.Length; i++)
                {
                    valueArray[i].text = string.Empty;
                }

                return;
            }

            for (int i = 0; i < valueArray.Length; i++)
            {
                if (i < chipArray.Length)
                {
                    SetTextFormat(chipArray[i], valueArray[i], isAddDot, false, null);
                }
                else
                {
                    valueArray[i].text = string.Empty;
                }
            }
        }
        #endregion
        /// <summary>
        /// 設置Chips數量展示Text的左文字
        /// </summary>
        /// <param name="strs"></param>
        /// <param name="targetText"></param>
        /// <param name="str"></param>
        private void SetTargetTextLetfValue(string[] strs, Text targetText, string str)
        {
            // strs is the old text split at ':' with the old number last. All parts but the last
            // are joined, and the new number follows ': '. Example: CASH: 1,000 splits into CASH
            // and  1,000, so str is shown as CASH: str. A prefix with its own colon loses it:
            // A:B:5 becomes AB: and the number. A single part means no prefix, so only the number
            // is written.
            if (strs.Length != 1)
            {
                targetText.text = string.Empty;
                //拼接字串
                for (int i = 0; i < strs.Length - 1; i++)
                {
                    targetText.text += strs[i];
                }

                targetText.text += ": " + str;
            }
            else
            {
                targetText.text = str;
            }
        }     

        #region 數字跳動
        /// <summary>
        /// 數字跳動tween(固定時間)
        /// </summary>
        private void LetNumberJump(long targetCount, Text targetText, bool isAddComma, bool isAddLeftZero, UIGame6Config.CountJumpDelegate onCountJumpEvent, float delayTime, float duTime = -1)
        {
            // Counts from the number now shown to targetCount over duTime seconds (-1 means
            // TWEEN_PLAY_TIME) after delayTime. The start is read from the part after the last
            // colon with commas removed; long.TryParse accepts the leading space. If that part is
            // not a number, no tween is made and the text is left alone.
            if (duTime == -1)
            {
                duTime = UIGame6Config.TWEEN_PLAY_TIME;
            }

            long curCount = -1;

            string[] strs = targetText.text.Split(':');

            if (long.TryParse((strs[strs.Length - 1]).Replace(",", string.Empty), out curCount))
            {
                if (mCountJumpTweenLst == null)
                {
                    mCountJumpTweenLst = new List<Tween>();
                }

                // The tween runs on float and each step is floored; OnComplete writes targetCount
                // exactly, so the last frame is not short by a rounding step. Adding the tween to
                // the list lets StopTweens complete it.
                Tween tempTween = DOTween.To((setter) =>
                {
                    long roundSetter = (long)Mathf.Floor(setter);
                    SetTextFormat(roundSetter, targetText, isAddComma, isAddLeftZero, strs);
                    if (onCountJumpEvent != null)
                    {
                        onCountJumpEvent();
                    }
                }, (float)curCount, (float)targetCount, duTime).SetDelay(delayTime).OnComplete(() => { SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs); });
                mCountJumpTweenLst.Add(tempTween);
            }
        }

        /// <summary>
        /// 數字跳動tween
        /// </summary>
        /// <returns>跳動總時間</returns>
        private float OnlyWinTextJump(long targetCount, Text targetText, bool isAddComma, bool isAddLeftZero, UIGame6Config.CountJumpDelegate onCountJumpEvent, float delayTime, float duTime = -1)
        {
            // The chip sound starts here even when the count ends up not running; the OnComplete
            // handler calls StopLoopSound when the count finishes.
            LMMonoSingleton<SoundManager>.GetInstance().PlayLoopSound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_CHIPS_MOVETO_TABLE));
            // Counts from the shown number to targetCount, with a length set by the size of the
            // change rather than a fixed time. Returns that length in seconds, or 0 when nothing
            // is counted.
            float totalTime = 0;
            long curCount = -1;

            string[] strs = targetText.text.Split(':');
            if (long.TryParse((strs[strs.Length - 1]).Replace(",", string.Empty), out curCount))
            {
                List<float> tempList = new List<float>();
                // diff is the absolute difference; the tween below moves toward targetCount from
                // either side.
                long diff = (curCount - targetCount > 0) ? curCount - targetCount : targetCount - curCount;
                //將計數換算成時間
                while (diff > 0)
                {
                    // Each pass takes the lowest three digits at the current decimal weight and
                    // turns them into seconds at 100 units per second. A part below 100 is merged
                    // with the next thousand when one remains and dropped when none does.
                    // Examples: 1200 gives steps 2 then 1 (3 s); 2050 gives 10.5 then 1 (11.5 s);
                    // 50 gives only zero steps, so the tween has no length and OnComplete writes
                    // the target after any delay.
                    long last3C = diff % 1000;
                    if (last3C < 100)
                    {
                        last3C = diff >= 1000 ? 1000 + last3C : 0;
                    }
                    totalTime += last3C / 100f;
                    tempList.Add(last3C / 100f);
                    diff -= last3C;
                    // After subtracting last3C, diff is a multiple of ten, so this division is
                    // exact and shifts to the next digit weight.
                    diff = diff / 10;
                }
                // Empty only when diff is 0: the target is written directly and 0 returned.
                if (tempList.Count <= 0)
                {
                    SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs);
                    return 0;
                }

                print("all time is " + totalTime);
                if (mCountJumpTweenLst == null)
                {
                    mCountJumpTweenLst = new List<Tween>();
                }

                long nowCurCount = 0;
                // The setter runs linearly from 0 to totalTime in totalTime seconds and is mapped
                // back to units, step i counting 100 times 10^i per second. In the 1200 example
                // the first 2 seconds show 0 to 200 and the last second 200 to 1200.
                Tween tempTween = DOTween.To((setter) =>
                {
                    //將bonus跳動數字轉換為原數值
                    float tempSetter = setter;
                    if (tempSetter <= tempList[0])
                    {
                        nowCurCount = (long)(tempSetter * 100);
                    }
                    else
                    {
                        tempSetter -= tempList[0];
                        nowCurCount = (long)(tempList[0] * 100);
                        // Later steps fill in order: each adds its share up to its full amount,
                        // and any remaining time moves on to the next.
                        for (int i = 1; tempSetter > 0; i++)
                        {
                            //剩餘
                            float remind = tempList[i] - tempSetter;
                            if (remind > 0)
                            {
                                nowCurCount += (long)(tempSetter * Mathf.Pow(10, i) * 100);
                            }
                            else
                            {
                                nowCurCount += (long)(tempList[i] * Mathf.Pow(10, i) * 100);
                            }
                            tempSetter -= tempList[i];
                        }
                    }

                    // The amount is applied from curCount toward targetCount and clamped there, so
                    // float mapping cannot overshoot.
                    if (curCount > targetCount)
                    {
                        nowCurCount = curCount - nowCurCount;
                        if (nowCurCount < targetCount) { nowCurCount = targetCount; }
                    }
                    else if (curCount < targetCount)
                    {
                        nowCurCount = curCount + nowCurCount;
                        if (nowCurCount > targetCount) { nowCurCount = targetCount; }
                    }

                    SetTextFormat(nowCurCount, targetText, isAddComma, isAddLeftZero, strs);
                    if (onCountJumpEvent != null)
                    {
                        onCountJumpEvent();
                    }
                }, 0f, totalTime, totalTime).SetDelay(delayTime).SetEase(Ease.Linear).OnComplete(() =>
                {
                    // Writes the exact target, since the float mapping may stop short of it.
                    SetTextFormat(targetCount, targetText, isAddComma, isAddLeftZero, strs);
                    LMMonoSingleton<SoundManager>.GetInstance().StopLoopSound();
                });
                mCountJumpTweenLst.Add(tempTween);
            }

            // The returned time does not include delayTime.
            return totalTime;
        }
        #endregion

        #endregion

        #region unity方法
        // Use this for initialization
        private void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// StopTweens runs before DestroyGameObject because it ends in StopJappyTween, which walks
        /// mJackPotRoot's children to clear masks; with the root already null that walk would
        /// throw.
        /// </summary>
        private void OnDestroy()
        {
            StopTweens();
            DestroyText();
            DestroyGameObject();
            StopCor();
        }
        #endregion
    }
}
