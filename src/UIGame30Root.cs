/*
 * Runs the table screen of game "30": it highlights the winning hand, toggles held cards, drives
 * the odds dropdown, plays the jackpot banner, and opens the exit and bank dialogs. Many methods
 * update a portrait object and its landscape twin, whose field names end in S, so both layouts
 * stay in step. The methods share fields rather than passing data: cardWinType and isDeal for the
 * win display, myCard for held slots, myOdds and openOdd for the odds list, localStart and
 * onlineStart for jackpots, mLogicSeq for message ordering. Requests are sent as JSON through
 * UIManager.SendGameMessage with game id "30", and replies update the cached values these methods
 * read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public partial class UIGame30Root : MonoBehaviour
{
    #region mono
    /// <summary>
    /// 赔率刷新动画完成
    /// </summary>
    void ShowWinCardType()
    {
        // A cardWinType of zero means no winning hand, so nothing is changed. The sprite table is
        // indexed by the type itself, while the odds rows use type minus one; for type 3, that is
        // txtType[3] and cardTypeOdds[2].
        if (cardWinType != 0)
        {
            winCardType.transform.Find("WIN").GetComponent<Image>().sprite = txtType[cardWinType];
            // Type 12 hides the frame image and enlarges the WIN child to 805 by 212; every other
            // type keeps the frame and uses the portrait size of 593 by 78.
            if (cardWinType == 12)
            {
                winCardType.GetComponent<Image>().enabled = false;
                winCardType.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(805f, 212f);
            }
            else
            {
                winCardType.GetComponent<Image>().enabled = true;
                winCardType.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta =
                    new Vector2(593f, 78f);
            }
            // The outline and highlight image on the matching odds row show only while isDeal is
            // false, so the row lights up only outside the deal phase.
            cardTypeOdds[cardWinType - 1].transform.Find("name").GetComponent<Outline>().enabled = !isDeal;
            cardTypeOdds[cardWinType - 1].transform.Find("num").GetComponent<Outline>().enabled = !isDeal;
            cardTypeOdds[cardWinType - 1].transform.Find("Image").gameObject.SetActive(!isDeal);
        }
    }

    /// <summary>
    /// Has the event-handler signature, but both arguments are ignored: any room-data event
    /// re-reads the room data and then rebuilds the odds list from it.
    /// </summary>
    private void HandleUpdateRoomDataEvent(int eventId, object data)
    {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        ReadRoomData();
        RefreshOddsList();
    }

    /// <summary>
    /// Landscape counterpart of ShowWinCardType. It writes to winCardTypeS and cardTypeOddsS and
    /// uses 1043 by 133 for types other than 12.
    /// </summary>
    void ShowLandscapeWinCardType()
    {
        if (cardWinType != 0)
        {
            winCardTypeS.transform.Find("WIN").GetComponent<Image>().sprite = txtType[cardWinType];
            if (cardWinType == 12)
            {
                winCardTypeS.GetComponent<Image>().enabled = false;
                winCardTypeS.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(805f, 212f);
            }
            else
            {
                winCardTypeS.GetComponent<Image>().enabled = true;
                winCardTypeS.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta =
                    new Vector2(1043f, 133f);
            }
            cardTypeOddsS[cardWinType - 1].transform.Find("name").GetComponent<Outline>().enabled = !isDeal;
            cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Outline>().enabled = !isDeal;
            cardTypeOddsS[cardWinType - 1].transform.Find("Image").gameObject.SetActive(!isDeal);
        }
    }

    /// <summary>
    /// 横版赢的牌型显示
    /// </summary>
    void ShowWinCardTypeS()
    {
        if (cardWinType != 0)
        {
            winCardTypeS.transform.Find("WIN").GetComponent<Image>().sprite = txtType[cardWinType];
            if (cardWinType == 12)
            {
                winCardTypeS.GetComponent<Image>().enabled = false;
                winCardTypeS.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta = new Vector2(805f, 212f);
            }
            else
            {
                winCardTypeS.GetComponent<Image>().enabled = true;
                winCardTypeS.transform.Find("WIN").GetComponent<RectTransform>().sizeDelta =
                    new Vector2(1043f, 133f);
            }

            cardTypeOddsS[cardWinType - 1].transform.Find("name").GetComponent<Outline>().enabled = !isDeal;
            cardTypeOddsS[cardWinType - 1].transform.Find("num").GetComponent<Outline>().enabled = !isDeal;
            cardTypeOddsS[cardWinType - 1].transform.Find("Image").gameObject.SetActive(!isDeal);
        }
    }

    void HideTestObjAndWinCardType()
    {
        // Hides the test object and the portrait win banner only; the landscape banner
        // winCardTypeS is left as it is.
        testObj.SetActive(false);
        winCardType.SetActive(false);
    }

    /// <summary>
    /// Each lookup is null-checked, so if the tips panel or its UITipsPage component is missing,
    /// the tip is dropped with no error.
    /// </summary>
    public void ShowTip(string content)
    {
        var lvUIRoot = UIManager.Show(UIManager.GetTipsPanelName(), false);
        if (lvUIRoot != null)
        {
            var lvTipsPage = lvUIRoot.GetComponent<UITipsPage>();
            if (lvTipsPage != null)
            {
                lvTipsPage.ShowTips(content, 1f);
            }
        }
    }

    void OnSwitchToLandscape()
    {
        // The jackpots are redrawn from the cached localStart and onlineStart values, because the
        // newly shown layout has not yet displayed them.
        Debug.Log("切换到横版了 当前的本地大奖为: " + localStart + " 在线大奖为：" + onlineStart);
        //触发横竖屏切换时刷新Joker显示 
        ShowJackpots(localStart, onlineStart);
    }

    #endregion

    #region static method
    /// <summary>
    /// Returns the static _instance field as it stands; this method does not create or assign it.
    /// </summary>
    public static UIGame30Root GetInstance()
    {
        return _instance;
    }
    #endregion

    #region 动画状态
    /// <summary>
    /// IsAnimationEnd, SetAnimationEnd and SetAnimaEnd all read or write the same animaEnd flag.
    /// </summary>
    public bool IsAnimationEnd()
    {
        return animaEnd;
    }

    public void SetAnimationEnd(bool isEnd)
    {
        animaEnd = isEnd;
    }

    public void SetAnimaEnd(bool isEnd)
    {
        animaEnd = isEnd;
    }
    #endregion

    #region 网络

    /// <summary>
    /// 游戏开始
    /// </summary>
    private void OnStartClick()
    {
        // The wait mask is shown before sending, so input stays blocked until the reply arrives.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game30SoundKey.FivePoker_CLICK));
        UIManager.Show(UIManager.UI_WAIT_MASK, false);
        //获取赔率
        var req = new JokerPokerProto.CS_SUBS_GAME_START();
        // myWinCoin is cast to int without a check; in an unchecked context, a value above
        // int.MaxValue wraps to a negative bet.
        req.iBet = (int)myWinCoin;
        Debug.Log("发送刷新钱币的消息");
        var reqstr = JsonUtility.ToJson(req);
        // The start request is sent with sub-command 18. OnSaveClick sends the same payload type
        // with sub-command 17.
        UIManager.SendGameMessage(MsgDef.CMD_GAME_MESSAGE, "30", 18, reqstr);
    }

    /// <summary>
    /// 确认需要回滚游戏
    /// </summary>
    /// <returns></returns>
    private bool ProcessNeedRevertGame(int seq)
    {
        UnityEngine.Debug.LogError("ISEQ:" + seq + ":" + mLogicSeq);
        // The incoming seq is accepted when it equals the stored value or is one or two ahead.
        // With mLogicSeq at 5, seq 5, 6 or 7 pass and become the new value, while seq 4 or 8
        // triggers a reconnect.
        if (mLogicSeq != seq && mLogicSeq != (seq - 1) && mLogicSeq != (seq - 2))
        {
            UnityEngine.Debug.LogError("ProcessNeedRevertGame:" + seq + ":" + mLogicSeq);
            /// 逻辑流程错乱，需要断开连接重新登陆校验
            mLogicSeq = -1;
            NetworkManager.SetReconnectTime(Time.realtimeSinceStartup + 2.0f); //两秒后申请后退
            NetworkManager.CloseConnection(); //立即断开网络连接
            // Returning true tells the caller to stop processing this message, because the
            // connection is already being closed.
            return true;
        }
        mLogicSeq = seq;
        /// 逻辑流程正常向上驱动
        return false;
    }

    /// <summary>
    /// 设置大奖图片
    /// </summary>
    private void SetJackpotImage(int rewardType, long rewardCoin, int extraA, int extraB)
    {
        // Only rewardType picks the sprite. Note the inverted mapping: type 1 takes bounsRew[1]
        // and type 2 takes bounsRew[0]. Any other type leaves the sprite unchanged and only logs.
        switch (rewardType)
        {
            case 1:         //大金额大奖
                BigBounsS.transform.Find("Image_Local").GetComponent<Image>().sprite = bounsRew[1];
                break;
            case 2:         //小额大奖
                BigBounsS.transform.Find("Image_Local").GetComponent<Image>().sprite = bounsRew[0];
                break;
            default:
                Debug.Log("当前奖励没有任何触发大奖 奖励类型为 " + rewardType);
                break;
        }
    }

    /// <summary>
    /// 保存钱币
    /// </summary>
    private void OnSaveClick()
    {
        // Unlike OnStartClick, no wait mask is shown before sending, so the UI stays interactive.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game30SoundKey.FivePoker_CLICK));
        //获取赔率
        var req = new JokerPokerProto.CS_SUBS_GAME_START();
        req.iBet = (int)myWinCoin;
        Debug.Log("发送保存钱币的消息:"+myWinCoin);
        var reqstr = JsonUtility.ToJson(req);
        UIManager.SendGameMessage(MsgDef.CMD_GAME_MESSAGE, "30", 17, reqstr);
    }

    /// <summary>
    /// 刷新jokerpot
    /// </summary>
    /// <param name="resp"></param>
    void OnQueryJackpot(JokerPokerProto.SC_SUBS_QUERY_JACKPOT resp)
    {
        Debug.Log("接收到刷新jokerpot的协议");
        // Both scores are cast to int before use. They are displayed first and then cached through
        // StoreJackpots, which keeps the values that a later layout switch redraws.
        ShowJackpots((int)resp.localJackpotScore, (int)resp.onlineJackpotScore);
        StoreJackpots((int)resp.localJackpotScore, (int)resp.onlineJackpotScore);
    }

    /// <summary>
    /// 更新筹码
    /// </summary>
    /// <param name="index"></param>
    private void ChooseOdds(int index)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game30SoundKey.FivePoker_GAME_coinend));
        // index must be a valid position in betArry. The chosen value is written to the portrait
        // and landscape labels so both show the same stake.
        myOdds = betArry[index];
        (changeOdds.transform.parent.Find("TextNum") as RectTransform).GetComponent<Text>().text = myOdds.ToString();
        (changeOddsS.transform.parent.Find("TextNum") as RectTransform).GetComponent<Text>().text = myOdds.ToString();
        // openOdd is set true before calling OnOddsListClick so that call takes its closing branch
        // and folds the list away.
        openOdd = true;
        OnOddsListClick();
    }
    #endregion

    #region 私有方法
    /// <summary>
    /// 设置hold ui是否显示
    /// </summary>
    /// <param name="status"></param>
    private void SetHoldShow(bool status)
    {
        // Each of the five slots has two parts that must stay in step: the ImageC child and the
        // slot's own Image component.
        for (int i = 0; i < 5; i++)
        {
            fiveHold[i].transform.Find("ImageC").gameObject.SetActive(status);
            fiveHold[i].GetComponent<Image>().enabled = status;
        }
    }

    /// <summary>
    /// 设置横版hold ui是否显示
    /// </summary>
    /// <param name="status"></param>
    private void SetHoldShowS(bool status)
    {
        for (int i = 0; i < 5; i++)
        {
            fiveHoldS[i].transform.Find("ImageC").gameObject.SetActive(status);
            fiveHoldS[i].GetComponent<Image>().enabled = status;
        }
    }

    /// <summary>
    /// 设置card按钮
    /// </summary>
    /// <param name="status"></param>
    private void SetCardButtonShowS(bool status)
    {
        for (int i = 0; i < 5; i++)
        {
            // Only the landscape slots' Button children are toggled; the portrait buttons are not
            // touched here.
            fiveHoldS[i].transform.Find("Button").gameObject.SetActive(status);
        }
    }

    /// <summary>
    /// 设置hold ui是否显示
    /// </summary>
    /// <param name="status"></param>
    private void SetHoldVisible(bool status)
    {
        // Same effect on the portrait slots as SetHoldShow: ImageC and the Image component are set
        // together for all five slots.
        for (int i = 0; i < 5; i++)
        {
            fiveHold[i].transform.Find("ImageC").gameObject.SetActive(status);
            fiveHold[i].GetComponent<Image>().enabled = status;
        }
    }

    /// <summary>
    /// 赔率按钮监听
    /// </summary>
    /// <param name="enable"></param>
    private void ListenOddsButtons(bool enable)
    {
        // Listeners are attached only in the normal state; any other call removes them, so a
        // disabled button never fires OnOddsListClick or OnMaxOddsClick.
        if (enable && state == TableState.Normal)
        {
            changeOdds.onClick.AddListener(OnOddsListClick);
            maxOdds.onClick.AddListener(OnMaxOddsClick);
        }
        else
        {
            changeOdds.onClick.RemoveListener(OnOddsListClick);
            maxOdds.onClick.RemoveListener(OnMaxOddsClick);
        }
    }

    /// <summary>
    /// card卡牌选中
    /// </summary>
    /// <param name="index"></param>
    private void ToggleHold(int index)
    {
        // myCard holds the indexes of held slots, and membership decides the direction of the
        // toggle. With index 2 absent, it is added and both views raise card 2 to y -10; a second
        // call removes it and lowers the card to y -26.
        if (myCard.Contains(index))
        {
            myCard.Remove(index);
            fiveHold[index].transform.Find("ImageC").gameObject.SetActive(false);
            fiveHold[index].GetComponent<Image>().enabled = false;
            fiveHold[index].transform.DOLocalMoveY(-26, 0.1f);

            fiveHoldS[index].transform.Find("ImageC").gameObject.SetActive(false);
            fiveHoldS[index].GetComponent<Image>().enabled = false;
            fiveHoldS[index].transform.DOLocalMoveY(-26, 0.1f);
            Debug.Log("隐藏hold 放下卡牌");
            // The per-slot hold button is shown again only when the card is released, and hidden
            // while the card is held.
            fiveHoldBtn[index].gameObject.SetActive(true);
            fiveHoldBtnS[index].gameObject.SetActive(true);
        }
        else
        {
            myCard.Add(index);
            fiveHold[index].transform.Find("ImageC").gameObject.SetActive(true);
            fiveHold[index].GetComponent<Image>().enabled = true;
            fiveHold[index].transform.DOLocalMoveY(-10, 0.1f);

            fiveHoldS[index].transform.Find("ImageC").gameObject.SetActive(true);
            fiveHoldS[index].GetComponent<Image>().enabled = true;
            fiveHoldS[index].transform.DOLocalMoveY(-10, 0.1f);
            Debug.Log("显示hold 抬起卡牌");
            fiveHoldBtn[index].gameObject.SetActive(false);
            fiveHoldBtnS[index].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Kills the given tween; a null argument throws when Kill is called on it.
    /// </summary>
    private static void KillTween(Tween tween)
    {
        tween.Kill();
    }

    /// <summary>
    /// 根据下注类型发送当前下注值
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private long GetBetByRoomType(long value)
    {
        // Integer division, so the remainder is dropped; 1000 with curRoomType 3 gives 333.
        // curRoomType must not be zero, or DivideByZeroException is thrown.
        return value / curRoomType;
    }

    /// <summary>
    /// 设置数字文本
    /// </summary>
    private void SetNumberText(long value, Text label, bool useFormat, bool padZero, string[] prefixParts)
    {
        string text = string.Empty;
        // padZero takes priority over useFormat. 1234 becomes "000001234"; values with more than
        // nine digits are left at full length, not cut.
        if (padZero)
        {
            text = value.ToString().PadLeft(9, '0');
        }
        else if (useFormat)
        {
            text = NumberFormat.GroupThousands(value);
        }
        else
        {
            text = value.ToString();
        }

        // A null or empty prefix array writes the number text alone; otherwise SetPrefixedText
        // builds the label.
        if (prefixParts != null && prefixParts.Length != 0)
        {
            SetPrefixedText(prefixParts, label, text);
        }
        else
        {
            label.text = text;
        }
    }

    private void SetPrefixedText(string[] parts, Text label, string valueText)
    {
        // All parts except the last are joined with no separator, then ": " and the value are
        // added. For {"Bet", "x"} and "500", the label becomes "Bet: 500", because the last part
        // is never used.
        if (parts.Length != 1)
        {
            label.text = string.Empty;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                label.text += parts[i];
            }
            label.text = label.text + ": " + valueText;
        }
        else
        {
            // A single-element array gives just the value, which is the same result as having no
            // prefix.
            label.text = valueText;
        }
    }

    /// <summary>
    /// Coroutine that shows the jackpot banner for about 16 seconds and then marks the animation as
    /// finished through MarkAnimationEnd.
    /// </summary>
    private IEnumerator ShowJackpotBanner(bool isBig, int[] values)
    {
        // The loop sound starts after a short wait of 0.02 seconds, not in the same frame as the
        // caller.
        yield return new WaitForSeconds(0.02f);
        LMMonoSingleton<SoundManager>.GetInstance().PlayLoopSound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game30SoundKey.FivePoker_SlotsHit_LOOP));

        bool isEnd = false;
        
        // When no local jackpot has been received yet, the value is read from a localized string.
        // The regex strips every non-digit character, and the remaining digits are parsed with
        // Convert.ToInt32.
        if (localStart == 0)
        {
            localStart = Convert.ToInt32(Regex.Replace(LMMonoSingleton<LocManager>.GetInstance().GetString(LobbyTextKey.FIVE_JIANGONGSHI), "[^0-9]*", ""));
        }

        SetJackpotBannerAmount(isBig, localStart, onlineStart);
   
        {
            // isBig selects bounsRew[1] and otherwise bounsRew[0], which matches cases 1 and 2 of
            // SetJackpotImage.
            if (isBig)
            {         
                //大金额大奖
                BigBounsS.transform.Find("Image_Local").GetComponent<Image>().sprite = bounsRew[1];
            }
            else
            {
                //小额大奖
                BigBounsS.transform.Find("Image_Local").GetComponent<Image>().sprite = bounsRew[0];
            }
        }
        BigBounsS.SetActive(true);
        // Turning raycastTarget on makes the banner absorb clicks, so the table underneath cannot
        // be used while it is shown.
        BigBounsS.GetComponent<Image>().raycastTarget = true;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game30SoundKey.FivePoker_GAME_coin));
        yield return new WaitForSeconds(16f);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game30SoundKey.FivePoker_GAME_coinend));
        // The sequence takes this transform as its target and has auto-kill turned off, so it is
        // not removed when it completes.
        var sequence = DOTween.Sequence(transform);
        sequence.SetAutoKill(false);

        if (!isEnd)
        {
            sequence.Append(BigBounsS.transform.GetComponent<Image>().DOFade(1, 1f));
            sequence.AppendCallback(() =>
            {
                isEnd = true;
                Debug.Log("回调");
            });
        }
        else
        {
            Debug.Log("动画播放结束");
        }

        // The banner is deactivated right after the sequence is built, without waiting for the
        // sequence to play, and then the shared animation-end state is set.
        BigBounsS.SetActive(false);
        MarkAnimationEnd(this);
    }

    /// <summary>
    /// 游戏中退出
    /// </summary>
    private void OnBackClick()
    {
        // Leaving is blocked only while a hand is in progress at a normal table; in that case a
        // localized tip is shown and nothing else happens.
        if (mGameState == HandState.Gaming && state == TableState.Normal)
        {
            GameObject lvUIRoot = UIManager.Show(UIManager.GetTipsPanelName(), false);
            if (lvUIRoot != null)
            {
                UITipsPage lvTipsPage = lvUIRoot.GetComponent<UITipsPage>();
                if (lvTipsPage != null)
                {
                    // 游戏尚未结束无法退出
                    string lvContent = LMMonoSingleton<LocManager>.GetInstance().GetString(Game30TextKey.KEY_GAME5POKER_BACKTITLE);
                    lvTipsPage.ShowTips(lvContent, 1f);
                }
            }
            return;
        }
        //点击退出的音效
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game30SoundKey.FivePoker_GAME_OUT));
        // The lock page is closed before the confirm box opens, so the box is not shown under it.
        UIManager.Close(UIManager.UI_LOCK_PAGE);
        ShowLeaveBox();
    }

    /// <summary>
    /// 退出提示
    /// </summary>
    private void ShowLeaveBox()
    {
        // The result of UIManager.Show is not null-checked here, unlike in ShowTip.
        var lvUI = UIManager.Show(UIManager.GetMessageBoxPanelName(), false);
        var lvMsgTile = lvUI.GetComponent<UIMessageBoxPage>();
        if (lvMsgTile != null)
        {
            // The box is an OK/cancel prompt, and OnLeaveBoxAnswer receives whichever button the
            // user presses.
            lvMsgTile.InitMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetString(LobbyTextKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetString(LobbyTextKey.KEY_BACKPAGE_BACK_MAKESURE), OnLeaveBoxAnswer);
        }
    }

    /// <summary>
    /// 退出处理
    /// </summary>
    /// <param name="command"></param>
    private void OnLeaveBoxAnswer(UIEventType command)
    {
        // The box is closed for every answer; only OK goes on to leave.
        UIManager.Close(UIManager.GetMessageBoxPanelName());
        if (command == UIEventType.enUIEventType_OK)
        {
            // Function type and game id "30" are recorded before the back-to-lobby command is
            // sent, so they are set when the reply is handled. The wait mask blocks input until
            // then.
            UIManager.Show(UIManager.UI_WAIT_MASK, false);
            LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(FuncType.enFunc_5Joker);
            LMMonoSingleton<GameManager>.GetInstance().SetCurGameId("30");
            NetworkManager.Send(JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY { cmd = (int)MsgDef.CMD_ROOM_BACKLOBBY }), false);
        }
    }

    #endregion

    #region 横屏UI方法
    /// <summary>
    /// 选择赔率点击
    /// </summary>
    private void OnOddsDropdownClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game30SoundKey.FivePoker_CLICK));
        if (!openOdd)
        {
            // The list is activated before it grows, so the size tween is visible.
            oddsScrollS.SetActive(true);
            // Caps the dropdown height at 565; below the cap the height is count times 90, e.g. 5
            // entries give 450 while 7 entries give 565, since 7 times 90 is 630 and over the cap.
            int height = (int)Math.Ceiling(betArry.Count / (float)1) * 90 > 565 ? 565 :
               (int)Math.Ceiling(betArry.Count / (float)1) * 90;
            (oddsScrollS.transform as RectTransform).DOSizeDelta(new Vector2(200, height), 0.2f);
            // openOdd records that the list is open, so the next click, or ChooseOdds, takes the
            // closing branch.
            openOdd = true;
            (changeOddsS).transform.Find("UIarrow").localRotation = Quaternion.Euler(0, 0, 180);
        }
        else
        {
            (oddsScrollS.transform as RectTransform).DOSizeDelta(new Vector2(200, 0), 0.2f).OnComplete(HideOddsDropdown);
            // The list is turned off only once the shrink completes, through HideOddsDropdown.
            openOdd = false;
            (changeOddsS).transform.Find("UIarrow").localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

    private void HideOddsDropdown()
    {
        oddsScrollS.SetActive(false);
    }

    /// <summary>
    /// Same blocking rule and exit flow as OnBackClick, including the call to ShowLeaveBox.
    /// </summary>
    private void OnBackClickS()
    {
        if (mGameState == HandState.Gaming && state == TableState.Normal)
        {
            var lvUIRoot = UIManager.Show(UIManager.GetTipsPanelName(), false);
            if (lvUIRoot != null)
            {
                var lvTipsPage = lvUIRoot.GetComponent<UITipsPage>();
                if (lvTipsPage != null)
                {
                    // 游戏尚未结束无法退出
                    string lvContent = LMMonoSingleton<LocManager>.GetInstance().GetString(Game30TextKey.KEY_GAME5POKER_BACKTITLE);
                    lvTipsPage.ShowTips(lvContent, 1f);
                }
            }
            return;
        }
        //点击退出的音效
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(Game30SoundKey.FivePoker_GAME_OUT));
        UIManager.Close(UIManager.UI_LOCK_PAGE);
        ShowLeaveBox();
    }

    /// <summary>
    /// Builds the same OK/cancel box as ShowLeaveBox, with the same answer handler.
    /// </summary>
    private void ShowLeaveBoxS()
    {
        var lvUI = UIManager.Show(UIManager.GetMessageBoxPanelName(), false);
        var lvMsgTile = lvUI.GetComponent<UIMessageBoxPage>();
        if (lvMsgTile != null)
        {
            lvMsgTile.InitMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetString(LobbyTextKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetString(LobbyTextKey.KEY_BACKPAGE_BACK_MAKESURE), OnLeaveBoxAnswer);
        }
    }

    /// <summary>
    /// 现金兑换
    /// </summary>
    private void OnCashClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(CommonSound.xs);
        Debug.Log("现金兑换");
        // The Gartaro bank page is used only when the app identifier equals NORMAL_APP_LIVE_ID and
        // the app is not running as a Windows player; every other case uses the regular bank
        // panel.
        if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID && Application.platform != RuntimePlatform.WindowsPlayer)
        {
            var bankRoot = UIManager.Show(UIManager.GetBankGartaroPanelName(), false);
            if (bankRoot != null)
            {
                var bankPage = bankRoot.GetComponent<UIBankGartaroPage>();
                if (bankPage != null)
                {
                    bankPage.OpenBankPage(true, false, "30");
                }
            }
        }
        else
        {
            var lvUIRoot = UIManager.Show(UIManager.GetBankPanelName(), false);
            if (lvUIRoot != null)
            {
                // IsBankRequireRule chooses between the vertical bank component and the plain one
                // on the same panel. Each lookup is null-checked, so a missing component opens
                // nothing.
                if (LoginManager.IsBankRequireRule)
                {
                    var lvBank = lvUIRoot.GetComponent<UIBankPageForVertical>();
                    if (lvBank != null)
                    {
                        lvBank.OpenBankPage(true, false, "30", false);
                    }
                }
                else
                {
                    var lvBank = lvUIRoot.GetComponent<UIBankPage>();
                    if (lvBank != null)
                    {
                        lvBank.OpenBankPage(true, false, "30");
                    }
                }

            }
        }
    }

    /// <summary>
    /// 设置卡背显示
    /// </summary>
    /// <param name="status"></param>
    private void SetCardBackShow(bool status)
    {
        // Only the five portrait slots are changed; their Card_back children are shown or hidden
        // together.
        for (int i = 0; i < 5; i++)
        {
            fiveHold[i].transform.Find("Card_back").gameObject.SetActive(status);
        }
    }
    #endregion
}
