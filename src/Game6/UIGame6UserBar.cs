/*
 * Drives one player's action bar at a card-game table: bet and fold buttons, card-face buttons
 * that act as bet, coin conversion buttons, a full-house button and a cash refresh button. Start
 * binds the fixed listeners once. The bet, fold and card listeners are cleared and rebound on
 * every ShowBetFoldButton call, and the IsShowBet and IsShowFold fields carry the last choice for
 * Update and the fade coroutine. Update polls a real-time stamp set by
 * ShowBetFoldButtonAfterSendCard and reveals bet and fold one second later. Coin buttons slide
 * horizontally with DOTween, with their tweens tracked by object name, and every click handler
 * plays a sound and forwards to the UIGame6Root singleton.
 */
using DG.Tweening;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Game6
{
    public class UIGame6UserBar : MonoBehaviour
    {
        private delegate void OnCompleteDo();

        private event OnCompleteDo onCompletDo;// 單次動畫結束後的回調

        /// <summary>
        /// Card-face buttons mirror the bet button: ChangeCardAsBetBtnClick gives each of them the
        /// handler the bet button currently has, or none.
        /// </summary>
        [SerializeField] private Button[] mCardAsBetButton;
        [SerializeField] private Button mCrditAsCoinButton;// 籌碼換分數按鈕
        [SerializeField] private Button mLogoAsBetButton;// Logo按鈕(Bet)
        [SerializeField] private Button mFullHouseBtn;// 打開全屋按鈕
        [SerializeField] private Button mBetButton;// 押注按鈕 
        [SerializeField] private Button mFoldButton;// 放棄按鈕 
        [SerializeField] private Button mConvertButton;// 兌换按鈕
        [SerializeField] private Button mCoinInButton;// 籌碼換分數按鈕
        [SerializeField] private Button mCoinOutButton;// 分數換籌碼按鈕
        [SerializeField] private Button mCashRefreshButton;// 刷新分數按鈕
        [SerializeField] private Animator mBetAni;
        [SerializeField] private Animator mFoldAni;

        //籌碼按鈕父物件
        [SerializeField] private GameObject mCoinBtnRoot;

        //押住放棄按鈕父
        [SerializeField] private GameObject mBetFoldRoot;

        //全屋按鈕父
        [SerializeField] private GameObject mFullCahRoot;

        //全屋按鈕圖片
        [SerializeField] private Sprite mFULBtnSprite;

        //全屋按鈕圖片
        [SerializeField] private Sprite mGrayBtnSprite;
        [SerializeField] private Text mCashText;

        private Color fulTextColor = new Color(0, 0, 0, 1f);
        /// <summary>
        /// Running slide tweens keyed by GameObject name, created lazily by DoButtonLocalMovexX; an
        /// entry is removed when its tween completes, so a name present here means a slide is still
        /// in flight. Objects sharing a name would share one slot.
        /// </summary>
        private Dictionary<string, Tween> mButtonFlyDic;

        //籌碼動畫偏移總長度
        private int mOffsetCount = 600;

        // 確認是否顯示押住(全壓績效) 
        private bool IsShowBet = true;

        // 確認是否顯示放棄(keep 績效) 
        private bool IsShowFold = true;

        // 押注按鈕顯示等待時間，讓可顯示押注按鈕的logo動畫結束後才顯示
        private float WillShowBetTime = -1;

        private bool IsShowSave;

        /// <summary>
        /// Handle of the fade-and-restore coroutine, kept so a new click or StopAllTween can stop
        /// the previous cycle before it restores the buttons.
        /// </summary>
        private Coroutine ShowBetBtnCor;

        // Use this for initialization
        private void Start()
        {
            // Only the fixed converter, logo and refresh listeners are bound here; bet, fold, card
            // and full-house listeners are bound later by ShowBetFoldButton and ShowFulButton.
            AddButtonListener();
        }

        private void OnDestroy()
        {
            // Listeners are removed before the references are nulled, since RemoveButtonListener
            // dereferences every button.
            RemoveButtonListener();
            DestoryGameObject();
        }

        /// <summary>
        /// 清除按鈕的监听事件
        /// </summary>
        private void RemoveButtonListener()
        {
            mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
            mFullHouseBtn = null;

            mBetButton.onClick.RemoveAllListeners();
            mBetButton = null;

            mFoldButton.onClick.RemoveListener(HandleFlodEvent);
            mFoldButton = null;

            mConvertButton.onClick.RemoveListener(HandleConvertEvent);
            mConvertButton = null;

            mCoinInButton.onClick.RemoveListener(HandleConvertEvent);
            mCoinInButton = null;

            mCrditAsCoinButton.onClick.RemoveAllListeners();
            mCrditAsCoinButton = null;

            mCoinOutButton.onClick.RemoveListener(HandleCoinOutEvent);
            mCoinOutButton = null;

            // Must run before the array is nulled on the next line, because it walks
            // mCardAsBetButton to clear each card's listeners.
            ChangeCardAsBetBtnClick(null);
            mCardAsBetButton = null;

            mLogoAsBetButton = null;

            mCashRefreshButton.onClick.RemoveAllListeners();
            mCashRefreshButton = null;
        }

        /// <summary>
        /// 清除父物件
        /// </summary>
        private void DestoryGameObject()
        {
            mCoinBtnRoot = null;
            mBetFoldRoot = null;
            mFullCahRoot = null;
        }

        /// <summary>
        /// 清除Animator
        /// </summary>
        private void DestoryAnimator()
        {
            mBetAni = null;
            mFoldAni = null;
        }

        private void AddButtonListener()
        {
            mConvertButton.onClick.AddListener(HandleConvertEvent);

            mCoinInButton.onClick.AddListener(HandleConvertEvent);

            mCrditAsCoinButton.onClick.AddListener(HandleConvertEvent);

            mCoinOutButton.onClick.AddListener(HandleCoinOutEvent);

            mLogoAsBetButton.onClick.AddListener(HandleBetEvent);

            // Binds RequestRefreshBalance on the singleton instance that exists at Start; on
            // destroy it is removed with RemoveAllListeners.
            mCashRefreshButton.onClick.AddListener(UIGame6Root.GetInstance().RequestRefreshBalance);
        }

        /// <summary>
        /// A new round starts with its own buttons, so a reappearance still pending from the last
        /// deal is dropped.
        /// </summary>
        public void SetGameStart()
        {
            // -1 is the sentinel Update tests for, so resetting it cancels a reveal scheduled by
            // ShowBetFoldButtonAfterSendCard.
            WillShowBetTime = -1;
        }

        public void HideBetButton()
        {
        }

        /// <summary>
        /// 顯示押注放棄按鈕，可經由參數控制按鈕出現
        /// </summary>
        public void ShowBetFoldButton(bool isFold, bool isShowHideAni, bool isShowBet = true, bool isShowFold = true)
        {
            // All bet, fold and card listeners are cleared first so repeated calls never stack
            // duplicate handlers; the branches below add back only what the flags allow.
            mBetButton.onClick.RemoveAllListeners();
            mFoldButton.onClick.RemoveAllListeners();
            ChangeCardAsBetBtnClick(null);

            // Stored so Update, ShowBFButton and ENAfterClick can redraw later with the same
            // choice.
            IsShowBet = isShowBet;
            IsShowFold = isShowFold;

            float tempOffsetMove = 0;
            tempOffsetMove = isFold ? mOffsetCount : 0;
            Color tempImgColor, tempTextColor;
            // The dimmed state leaves both buttons at half alpha with no listeners, so clicks do
            // nothing until a later call without isFold.
            if (isFold)
            {
                //設定押住跟放棄按鈕文字與顏色
                tempImgColor = mBetButton.GetComponent<Image>().color;
                tempTextColor = mBetButton.GetComponentInChildren<Text>(true).color;
                mBetButton.GetComponent<Image>().color = new Color(tempImgColor.r, tempImgColor.g, tempImgColor.b, 0.5f);
                mBetButton.GetComponentInChildren<Text>(true).color = new Color(tempTextColor.r, tempTextColor.g, tempTextColor.b, 0.5f);

                tempImgColor = mFoldButton.GetComponent<Image>().color;
                tempTextColor = mFoldButton.GetComponentInChildren<Text>(true).color;
                mFoldButton.GetComponent<Image>().color = new Color(tempImgColor.r, tempImgColor.g, tempImgColor.b, 0.5f);
                mFoldButton.GetComponentInChildren<Text>(true).color = new Color(tempTextColor.r, tempTextColor.g, tempTextColor.b, 0.5f);
            }
            else
            {
                // Example: ShowBetFoldButton(false, x, true, false) binds HandleBetEvent to the
                // bet and card buttons and leaves fold without a listener. It draws bet at full
                // alpha and fold at 0.5.
                if (IsShowBet) // 確認是否顯示押住(全壓績效) 
                {
                    mBetButton.onClick.AddListener(HandleBetEvent);
                    ChangeCardAsBetBtnClick(HandleBetEvent);
                }

                if (IsShowFold) // 確認是否顯示放棄(keep 績效) 
                    mFoldButton.onClick.AddListener(HandleFlodEvent);

                //設定押住跟放棄按鈕文字與顏色
                tempImgColor = mBetButton.GetComponent<Image>().color;
                tempTextColor = mBetButton.GetComponentInChildren<Text>(true).color;
                // Only alpha changes; the existing RGB of the image and label is kept, so the tint
                // set in the scene survives.
                mBetButton.GetComponent<Image>().color = new Color(tempImgColor.r, tempImgColor.g, tempImgColor.b, isShowBet ? 1f : 0.5f);
                mBetButton.GetComponentInChildren<Text>(true).color = new Color(tempTextColor.r, tempTextColor.g, tempTextColor.b, isShowBet ? 1f : 0.5f);

                tempImgColor = mFoldButton.GetComponent<Image>().color;
                tempTextColor = mFoldButton.GetComponentInChildren<Text>(true).color;
                mFoldButton.GetComponent<Image>().color = new Color(tempImgColor.r, tempImgColor.g, tempImgColor.b, isShowFold ? 1f : 0.5f);
                mFoldButton.GetComponentInChildren<Text>(true).color = new Color(tempTextColor.r, tempTextColor.g, tempTextColor.b, isShowFold ? 1f : 0.5f);
            }
        }

        /// <summary>
        /// 可控制押放按鈕不出現
        /// </summary>
        public void HideBFButton()
        {
			// With both flags false every listener is cleared and both buttons are drawn at half
			// alpha; they stay visible.
			ShowBetFoldButton(false, false, false, false);
        }

        /// <summary>
        /// 設定押注顯示文字再經由ShowBFBut呼叫
        /// </summary>
        public void ShowBFButton()
        {
            mBetButton.GetComponentInChildren<Text>(true).text = LMMonoSingleton<LocManager>.GetInstance().GetString(StringKeyDefines.KEY_GAME6_BUTTON_BET);
            // Keeps the previous IsShowFold, so a fold button disabled by ShowSaveButton stays
            // disabled here.
            ShowBetFoldButton(false, true, true, IsShowFold);
            // ShowBetFoldButton already bound HandleBetEvent, but this clears and rebinds it,
            // leaving exactly one handler on the bet and card buttons.
            ChangeBetButtonEvent(true);
        }
        /// <summary>
        /// 設定下次操作再顯示押女放棄按鈕
        /// </summary>
        public void ShowBetFoldButtonAfterSendCard()
        {
            IsShowBet = true;
            // Only stamps the time; the reveal itself happens in Update.
            WillShowBetTime = Time.realtimeSinceStartup;
        }

        private void Update()
        {
            // Fires once, on the first frame at least one real second after the stamp. For
            // example, a stamp of 10.0 triggers when realtimeSinceStartup reaches 11.0, regardless
            // of Time.timeScale. If IsShowBet is false, the request stays pending until it turns
            // true or SetGameStart clears it.
            if (WillShowBetTime != -1 && IsShowBet && Time.realtimeSinceStartup >= WillShowBetTime + 1)
            {
                WillShowBetTime = -1;
                // The default flags enable both bet and fold, whatever IsShowFold held before.
                ShowBetFoldButton(false, true);
            }
        }

        /// <summary>
        /// 設定儲存按鈕顯示文字再經由ShowBFBut呼叫
        /// </summary>
        public void ShowSaveButton()
        {
            mBetButton.GetComponentInChildren<Text>(true).text = LMMonoSingleton<LocManager>.GetInstance().GetString(StringKeyDefines.KEY_GAME6_BUTTON_SAVE);
            // Fold is disabled and dimmed while the bet button serves as save.
            ShowBetFoldButton(false, false, true, false);
            // Swaps the handler on the bet and card buttons from HandleBetEvent to
            // HandleSaveEvent; Init later restores the bet label but not the handler.
            ChangeBetButtonEvent(false);
        }
        /// <summary>
        /// 全部UI轉換到儲存監聽
        /// </summary>
        /// <param name="isSaveBtn"></param>
        private void ChangeBetButtonEvent(bool isSaveBtn)
        {
            mBetButton.onClick.RemoveAllListeners();
            // A true argument binds HandleBetEvent and false binds HandleSaveEvent, on both the
            // bet button and every card button.
            if (isSaveBtn)
            {
                mBetButton.onClick.AddListener(HandleBetEvent);
                ChangeCardAsBetBtnClick(HandleBetEvent);
            }
            else
            {
                mBetButton.onClick.AddListener(HandleSaveEvent);
                ChangeCardAsBetBtnClick(HandleSaveEvent);
            }
        }

        /// <summary>
        /// 點擊後暫時淡化押注放棄按鈕，一秒後恢復
        /// </summary>
        private void AfterClick()
        {
            // Stopping the previous cycle keeps two coroutines from racing, where an older one
            // could restore the buttons while a newer dim is meant to last.
            if (ShowBetBtnCor != null)
            {
                StopCoroutine(ShowBetBtnCor);
                ShowBetBtnCor = null;
            }
            ShowBetBtnCor = StartCoroutine(ENAfterClick());
        }

        /// <summary>
        /// 淡化押注放棄按鈕，一秒後恢復
        /// </summary>
        private IEnumerator ENAfterClick()
        {
            // Dims with the stored flags, then restores the same flags after one second of scaled
            // time, since WaitForSeconds follows Time.timeScale.
            ShowBetFoldButton(true, false, IsShowBet, IsShowFold);
            yield return new WaitForSeconds(1f);
            ShowBetFoldButton(false, false, IsShowBet, IsShowFold);
        }

        /// <summary>
        /// 設定牌面按鈕的點擊監聽
        /// </summary>
        private void ChangeCardAsBetBtnClick(UnityAction handle)
        {
            // Listeners are cleared on all cards first; a null handle leaves them with none.
            for (int i = 0; i < mCardAsBetButton.Length; i++)
            {
                mCardAsBetButton[i].onClick.RemoveAllListeners();
            }
            if (handle != null)
            {
                for (int i = 0; i < mCardAsBetButton.Length; i++)
                {
                    mCardAsBetButton[i].onClick.AddListener(handle);
                }
            }
        }

        /// <summary>
        /// 移動按鈕，判断是否要動畫動作，偏移量，動畫時間在config內可調整
        /// </summary>
        /// <param name="targetOffset">偏移量X</param>
        /// <param name="isTweenEffect">開啟動畫效果</param>
        /// <param name="delayInterval">動畫延遲時間</param>
        /// <param name="targetGo">要移動的按鈕</param>
        private void DoButtonLocalMovexX(float targetOffset, bool isTweenEffect, float delayInterval, params GameObject[] targetGo)
        {
            mButtonFlyDic = mButtonFlyDic != null ? mButtonFlyDic : new Dictionary<string, Tween>();
            Tween tempTween = null;
            if (isTweenEffect)
            {
                for (int i = 0; i < targetGo.Length; i++)
                {
                    // Inactive objects are skipped: they neither move nor have an older tween
                    // killed, so they keep their last position until shown and moved again.
                    if (!targetGo[i].activeSelf)
                    {
                        continue;
                    }

                    // Copy of the loop index for the OnComplete closure, so the callback refers to
                    // this object and not to the final value of i.
                    int index = i;
                    if (mButtonFlyDic.ContainsKey(targetGo[i].name))
                    {
                        // Killing without completing leaves the button where it is, so the new
                        // slide starts from that position instead of jumping to the old target.
                        mButtonFlyDic[targetGo[i].name].Kill(false);
                        mButtonFlyDic[targetGo[i].name] = null;
                    }

                    tempTween = targetGo[i].transform.DOLocalMoveX(targetOffset, UIGame6Config.TWEEN_BUTTON_FLY_TIME).SetDelay(delayInterval).OnComplete(() =>
                    {
                        if (mButtonFlyDic.ContainsKey(targetGo[index].name))
                        {
                            mButtonFlyDic.Remove(targetGo[index].name);
                        }

                        tempTween = null;
                        // Snaps to the exact target on completion; the two-argument Vector3 sets z
                        // to 0.
                        targetGo[index].transform.localPosition = new Vector3(targetOffset, targetGo[index].transform.localPosition.y);
                    });

                    // The tween plays six times faster than the configured TWEEN_BUTTON_FLY_TIME,
                    // so its real travel time is one sixth of that value.
                    tempTween.timeScale = 6;

                    if (mButtonFlyDic.ContainsKey(targetGo[i].name))
                    {
                        mButtonFlyDic[targetGo[i].name] = tempTween;
                    }
                    else
                    {
                        mButtonFlyDic.Add(targetGo[index].name, tempTween);
                    }
                }
            }
            else
            {
                for (int i = 0; i < targetGo.Length; i++)
                {
                    // Without the tween effect every listed object, active or not, jumps at once
                    // to the target x.
                    targetGo[i].transform.localPosition = new Vector3(targetOffset, targetGo[i].transform.localPosition.y);
                }
            }
        }

        /// <summary>
        /// 關閉按鈕上所有動畫
        /// </summary>
        private void StopAllTween(bool isComplete = true)
        {
            if (mButtonFlyDic != null && mButtonFlyDic.Count > 0)
            {
                // Values are copied to a list first because Kill(true) completes each tween and
                // fires its OnComplete, which removes the entry from mButtonFlyDic; enumerating
                // the dictionary directly would see it change mid-iteration.
                List<Tween> tempTweens = mButtonFlyDic.Values.ToList();
                for (int i = 0; i < tempTweens.Count; i++)
                {
                    tempTweens[i].Kill(isComplete);
                }

                // Clear also covers entries whose tweens did not reach their OnComplete.
                mButtonFlyDic.Clear();
            }

            if (ShowBetBtnCor != null)
            {
                StopCoroutine(ShowBetBtnCor);
                ShowBetBtnCor = null;
            }
        }

        /// <summary>    
        /// 初始化按鈕  
        /// </summary> 
        public void Init(UIGame6Root.eGameState state, bool isShowCashText = true)
        {
            // Completing the tweens snaps each sliding button to its target before visibility is
            // reset.
            StopAllTween(true);
            // Watchers see none of the action, coin or full-house controls; every other state
            // shows them.
            mBetButton.gameObject.SetActive(state != UIGame6Root.eGameState.Watcher);
            mFoldButton.gameObject.SetActive(state != UIGame6Root.eGameState.Watcher);
            mCoinBtnRoot.SetActive(state != UIGame6Root.eGameState.Watcher);
            mFullCahRoot.SetActive(state != UIGame6Root.eGameState.Watcher);
            // When false, the cash text keeps whatever visibility it had.
            if (isShowCashText)
            {
                mCashText.gameObject.SetActive(state != UIGame6Root.eGameState.Watcher);
            }
            // Restores the bet label in case ShowSaveButton switched it to the save text.
            mBetButton.GetComponentInChildren<Text>(true).text = LMMonoSingleton<LocManager>.GetInstance().GetString(StringKeyDefines.KEY_GAME6_BUTTON_BET);
        }

        /// <summary>
        /// 顯示籌碼按鈕
        /// </summary>
        /// <param name="isTweenEffect">是否需要籌碼按鈕滑動動畫</param>
        /// <param name="isCreditWindowOpen">是否是開啟購買彈窗</param>
        /// <param name="buttonType">開啟哪一個按鈕（1,分數換籌碼，2,籌碼換分數，3,，兌幣換籌碼；0,關閉三個按鈕）</param>
        public void ShowCoinButton(bool isTweenEffect, bool isCreditWindowOpen, int buttonType)
        {
            // Visibility is set before the slides because DoButtonLocalMovexX skips inactive
            // objects when tweening.
            mConvertButton.gameObject.SetActive(buttonType != 0);
            mCoinInButton.gameObject.SetActive(buttonType != 0);
            mCoinOutButton.gameObject.SetActive(buttonType != 0);

            // Targets are x = 0 or x = -mOffsetCount (-600). Type 1 puts the convert button at 0
            // and moves coin-in and coin-out to -600; types 2 and 3 do the reverse.
            if (buttonType == 1)
            {
                DoButtonLocalMovexX(0f, isTweenEffect, 0f, mConvertButton.gameObject);
                DoButtonLocalMovexX(-mOffsetCount, isTweenEffect, 0f, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
            else if (buttonType == 2)
            {
                DoButtonLocalMovexX(-mOffsetCount, isTweenEffect, 0f, mConvertButton.gameObject);
                DoButtonLocalMovexX(0f, isTweenEffect, 0f, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
            else if (buttonType == 3)
            {
                DoButtonLocalMovexX(-mOffsetCount, isTweenEffect, 0f, mConvertButton.gameObject);
                DoButtonLocalMovexX(0f, isTweenEffect, 0f, mCoinInButton.gameObject, mCoinOutButton.gameObject);
                ///兌幣送進去優先不顯示分數轉換籌碼
                mCoinOutButton.gameObject.SetActive(false);
            }
            else
            {
                // Type 0 or any other value places all three at x = 0 with no tween. Only type 0
                // also hides them, so an unlisted value leaves all three visible at the same x.
                DoButtonLocalMovexX(0f, false, 0f, mConvertButton.gameObject, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
        }

        /// <summary>
        /// 可外部呼叫使全壓籌碼按鈕出現
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowFulButton(bool isShow)
        {
            // The sprite shows whether the full-house button is usable. The listener is attached,
            // once, only in the enabled state.
            if (!isShow)
            {
                // Grey sprite and no listener: the button can still be pressed but does nothing.
                mFullHouseBtn.GetComponent<Image>().sprite = mGrayBtnSprite;
                mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
            }
            else
            {
                mFullHouseBtn.GetComponent<Image>().sprite = mFULBtnSprite;
                // Removing first keeps repeated ShowFulButton(true) calls from stacking handlers.
                mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
                mFullHouseBtn.onClick.AddListener(HandleFullHouseOpenEvent);
            }
            // Coin-out visibility follows the same flag, overriding what ShowCoinButton set.
            mCoinOutButton.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// 全壓按鈕監聽
        /// </summary>
        private void HandleFullHouseOpenEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_CLICK));
            UIGame6Root.GetInstance().OpenEditFulPage();
        }

        /// <summary>
        /// 全壓分數買籌碼按鈕監聽
        /// </summary>
        private void HandleCoinOutEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_CLICK));
            UIGame6Root.GetInstance().CallCoin(2);
        }

        /// <summary>
        /// 押住按鈕監聽
        /// </summary>
        private void HandleBetEvent()
        {
            // SendBet reports success as a bool; on failure the no-chips tip is shown and no sound
            // plays.
            if (UIGame6Root.GetInstance().SendBet(5))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_GAME_BET));
            }
            else
            {
                UIGame6Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(StringKeyDefines.KEY_GAME6_INFO_NOCHIPS));
            }
        }

        /// <summary>
        /// 放棄按鈕監聽
        /// </summary>
        private void HandleFlodEvent()
        {
            // Fold goes through SendBetDirect rather than SendBet; a false result shows the same
            // no-chips tip.
            if (UIGame6Root.GetInstance().SendBetDirect(1))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_GAME_FOLD));
            }
            else
            {
                UIGame6Root.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(StringKeyDefines.KEY_GAME6_INFO_NOCHIPS));
            }
        }

        /// <summary>
        /// 分數買籌碼按鈕監聽
        /// </summary>
        private void HandleConvertEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_CHIPS_REDEEM));
            // Shared by the convert, coin-in and credit buttons, which all request CallCoin(1);
            // coin-out requests CallCoin(2).
            UIGame6Root.GetInstance().CallCoin(1);
        }

        /// <summary>
        /// 儲存按鈕監聽
        /// </summary>
        private void HandleSaveEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(LMSoundKeyDefines.SevenPoker_CLICK));
            // Reached only while ShowSaveButton has put the bet and card buttons in save mode.
            UIGame6Root.GetInstance().SendSave();
        }
    }
}
