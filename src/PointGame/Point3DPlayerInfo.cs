/*
 * Displays one seat at the table from three kinds of data: a live RoomMember, a history record
 * (hisMemberInfo) or a ChairStatus. Each setter first resets the seat to its empty look with
 * SetDefaultState and then fills the head, name, chip and mask views. An empty seat offers Invite
 * in Game mode and Sit down otherwise. The stored member and mode decide what OnInfoClick does:
 * show the player's details, invite, or sit down. The countdown ring is handed off to
 * Point3DPlayerHeadMask.
 */
using ClientProto;
using DominoProto;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    sealed class Point3DPlayerInfo : MonoBehaviour
    {
        [SerializeField]
        Material m_HeadMaterial;
        [SerializeField]
        TextMesh m_NameText;
        [SerializeField]
        TextMesh m_ChipText;
        [SerializeField]
        TextMesh m_ChairText;
        [SerializeField]
        TextMesh m_SpecialForHistoryText;
        [SerializeField]
        GameObject m_SitdownGo;
        [SerializeField]
        GameObject m_InviteGo;
        [SerializeField]
        GameObject m_HeadGo;
        [SerializeField]
        GameObject m_DGo;
        [SerializeField]
        GameObject m_HeadBlackMaskGo;
        [SerializeField]
        GameObject m_ClickInUIRootGo;
        [SerializeField]
        Point3DPlayerHeadMask m_HeadMaskScp;
        [SerializeField]
        UIPointPlayerResult m_SpecialForHisResult;

        /// <summary>
        /// Decides what an empty seat offers: Invite in Game mode, Sit down in the other modes.
        /// </summary>
        EnPlayerMode _playerMode;
        internal void SetPlayerMode(EnPlayerMode mode)
        {
            // Rebuilds the display from the stored member so a mode change shows at once,
            // including for an empty seat.
            _playerMode = mode;
            SetPlayerInfo(_playerInfo);
        }

        ClientProto.RoomMember _playerInfo;
        
        /// <summary>
        /// Stays -1 until Init or a non-null SetPlayerInfo supplies a chair. Sit-down requests pass
        /// this value.
        /// </summary>
        int _chairId = -1;
        /// <summary>
        /// 设置头像遮罩,黑色
        /// </summary>
        /// <param name="isOn"></param>
        internal void SetShowBlackMask(bool isOn)
        {
            if (m_HeadBlackMaskGo != null)
            {
                m_HeadBlackMaskGo.SetActive(isOn);
            }
        }



        internal void SetPlayerInfo(RoomMember info)
        {
            _playerInfo = info;
            // Resetting first hides the head and clears the name and chips left by the previous
            // occupant before the new data is applied.
            SetDefaultState();
            if (info != null)
            {
                _chairId = info.chair;

                if (m_HeadGo != null)
                {
                    m_HeadGo.SetActive(true);
                }

                if (m_HeadMaterial != null)
                {
                    m_HeadMaterial.mainTexture = GetTexture(info.icon);
                }


                if (m_NameText != null)
                {
                    m_NameText.text = info.name;
                }
                UpdateChipText(info.jetton);

                // A seated player who is not ready is shown under the black mask.
                SetShowBlackMask(!info.bReady);
            }
            else
            {
                // A null member marks the seat as empty. The Watch branch and the fallback branch
                // both show Sit down.
                if (_playerMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (m_InviteGo != null)
                    {
                        m_InviteGo.SetActive(true);
                    }
                }
                else if (_playerMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (m_SitdownGo != null)
                    {
                        m_SitdownGo.SetActive(true);
                    }
                }
                else
                {
                    if (m_SitdownGo != null)
                    {
                        m_SitdownGo.SetActive(true);
                    }
                }

                SetShowBlackMask(false);
            }
        }

        internal void ClearPlayerInfo()
        {
            // Clearing the member and re-applying the mode goes through SetPlayerInfo(null), which
            // resets the seat to its empty look.
            _playerInfo = null;
            SetPlayerMode(_playerMode);
        }


        private Texture GetTexture(string iconStr)
        {
            return RootForPointGame.GetInstance().GetTexture(iconStr);
        }
        /// <summary>
        /// 设置历史头像
        /// </summary>
        /// <param name="information"></param>
        internal void SetPlayerHisInfo(hisMemberInfo information)
        {
            // Unlike SetPlayerInfo, this does not change _playerInfo, so clicks still act on the
            // live member.
            SetDefaultState();
            if (m_ChairText != null)
            {
                // Chair ids are zero-based and shown one-based: iChairId 0 is displayed as "1".
                m_ChairText.text = (information.iChairId + 1).ToString();
            }

            // A betState of 1 is shown as folded, with the mask and the "FOLD" label.
            if (information.betState == 1)
            {
                SetShowBlackMask(true);
                if (m_SpecialForHistoryText != null)
                {
                    m_SpecialForHistoryText.text = "FOLD";
                }
            }
            else
            {
                SetShowBlackMask(false);
                if (m_SpecialForHistoryText != null)
                {
                    m_SpecialForHistoryText.text = string.Empty;
                }
            }

            // An unused seat stops here. It shows Invite, keeps the "-" name and chips from
            // SetDefaultState, and keeps the head hidden.
            if (information.bIsSet == false)
            {
                if (m_InviteGo != null)
                {
                    m_InviteGo.SetActive(true);
                }

                return;
            }

            if (m_NameText != null)
            {
                m_NameText.text = information.name;
            }
            if (m_ChipText != null)
            {
                System.Text.StringBuilder _strBuilder = new System.Text.StringBuilder();
                // Shows the win amount. A second line with the localized fee text is added only
                // when the fee is above zero.
                _strBuilder.Append(UtilityMethod.ProcessMoney(information.winJetton));
                if (information.feeJetton > 0)
                {
                    _strBuilder.Append("\n");
                    _strBuilder.Append(LocManager.GetInstance().GetString(Language.KEY_GAME5_FEE).Replace("{MONEY}",UtilityMethod.ProcessMoney(information.feeJetton)));
                }
                m_ChipText.text = _strBuilder.ToString();
            }
            if (m_HeadMaterial != null)
            {
                m_HeadMaterial.mainTexture = GetTexture(information.icon);
            }

            if (m_HeadGo != null)
            {
                m_HeadGo.SetActive(true);
            }

            // The hand type is shown only for winners. HisGameResult clears it.
            if (m_SpecialForHisResult != null && information.winJetton > 0)
            {
                string handtype = Point3DGameManager.GetHandCardType(information.handCards);
                m_SpecialForHisResult.SetCenterText(true, handtype);
            }
        }

        internal Vector3 GetChatPosition()
        {
            // Returns Vector3.zero when m_DGo is not assigned, so callers get the world origin in
            // that case.
            if (m_DGo != null)
            {
                return m_DGo.transform.position;
            }

            return Vector3.zero;
        }

        /// <summary>
        /// Resets the seat to empty for the given chair and stops any countdown. It clears the
        /// stored member but keeps the current mode.
        /// </summary>
        internal void Init(int chairId)
        {
            _chairId = chairId;
            _playerInfo = null;
            SetDefaultState();
            CloseTimer();
            SetShowBlackMask(false);

            if (m_ChairText != null)
            {
                m_ChairText.text = (chairId +1).ToString();
            }
            // Unlike SetPlayerInfo, modes other than Game and Watch show neither Invite nor Sit
            // down here.
            if (_playerMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (m_InviteGo != null)
                {
                    m_InviteGo.SetActive(true);
                }
            }
            else if (_playerMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (m_SitdownGo != null)
                {
                    m_SitdownGo.SetActive(true);
                }
            }
        }

        internal void BeginFillAmountTimer(int startTime, int totalTime)
        {
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.Play(startTime, totalTime);
            }
        }

        internal void CloseTimer()
        {
            if (m_HeadMaskScp != null)
            {
                m_HeadMaskScp.CloseTimer();
            }
        }

        internal void HisGameResult()
        {
            if (m_SpecialForHisResult != null)
            {
                m_SpecialForHisResult.ResetResult();
            }
        }

        internal void UpdateChipText(long money)
        {
            if (m_ChipText != null)
            {
                m_ChipText.text = UtilityMethod.ProcessMoney(money);
            }
        }

        internal void SetChairStatus(ChairStatus chairStatus)
        {
            // A null status leaves the seat as it is.
            if (chairStatus == null)
            {
                return;
            }

            if (m_NameText != null)
            {
                m_NameText.text = chairStatus.bIsSet ? chairStatus.playerNickName : "-";
            }
            if (m_ChipText != null)
            {
                m_ChipText.text = chairStatus.bIsSet ? UtilityMethod.ProcessMoney(chairStatus.totalJetton) : "-";
            }
            // The mask changes only for occupied chairs. An unset chair keeps its previous mask
            // state.
            if (chairStatus.bIsSet)
            {
                SetShowBlackMask(!chairStatus.isPlaying);
            }
        }

        internal void EnableD(bool isOn)
        {
            if (m_DGo != null)
            {
                m_DGo.SetActive(isOn);
            }
        }

        void OnInviteClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(SoundDefine.DOMINO_CLICK));
            Debug.Log("邀请好友");
        }

        void Start()
        {
        }

        void Update()
        {
        }

        internal void Show()
        {
            gameObject.SetActive(true);
            if (m_ClickInUIRootGo != null)
            {
                m_ClickInUIRootGo.SetActive(true);
            }
        }

        internal void Hide()
        {
            gameObject.SetActive(false);
            if (m_ClickInUIRootGo != null)
            {
                m_ClickInUIRootGo.SetActive(false);
            }
        }

        /// <summary>
        /// Hides the Invite, Sit down and head views and sets the name and chips to "-". It does
        /// not touch the chair label, the mask or the timer.
        /// </summary>
        void SetDefaultState()
        {
            if (m_InviteGo != null)
            {
                m_InviteGo.SetActive(false);
            }

            if (m_SitdownGo != null)
            {
                m_SitdownGo.SetActive(false);
            }

            if (m_HeadGo != null)
            {
                m_HeadGo.SetActive(false);
            }

            if (m_NameText != null)
            {
                m_NameText.text = "-";
            }
            if (m_ChipText != null)
            {
                m_ChipText.text = "-";
            }
        }

        /// <summary>
        /// Writes three lines: the current chips, the change prefixed with "+", and the localized
        /// fee text. Unlike the history view, the fee line is always written, even when the fee is
        /// zero.
        /// </summary>
        internal void UpdateChipText(long currentJetton, long chgMoney, long feeJetton)
        {
            if (m_ChipText != null)
            {
                System.Text.StringBuilder _strBuilder = new System.Text.StringBuilder();
                _strBuilder.Append(UtilityMethod.ProcessMoney(currentJetton));
                _strBuilder.Append("\n");
                _strBuilder.Append("+");
                _strBuilder.Append(UtilityMethod.ProcessMoney(chgMoney));
                _strBuilder.Append("\n");
                string str = UtilityMethod.ProcessMoney(feeJetton);
                _strBuilder.Append(LocManager.GetInstance().GetString(Language.KEY_GAME5_FEE).Replace("{MONEY}",str));
                m_ChipText.text = _strBuilder.ToString();
            }
        }


        /// <summary>
        /// With a member stored, it opens or closes the details. On an empty seat, Game mode
        /// invites and every other mode tries to sit down.
        /// </summary>
        public void OnInfoClick()
        {
            if (_playerInfo != null)
            {
                ShowHeadForInfoDetail();
            }
            else
            {
                if (_playerMode == EnPlayerMode.enPlayerMode_Game)
                {
                    OnInviteClick();
                }
                else
                {
                    OnSitDownClick();
                }
            }
        }

        void OnSitDownClick()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body roomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetSelectGame();
            // The room's sit-down limits come from JSON stored in the selected game's room info.
            FixRoomTexasInfo roomInfo = JsonUtility.FromJson<FixRoomTexasInfo>(roomEnterBody.roomInfo.fixRoomPrivate);
            // Stops with a tip if the account's coins are below the room minimum. No sound plays
            // and no panel opens in that case.
            if (LoginManager.GetInstance().GetAccountBaseInfo().coin < roomInfo.minGold)
            {
                RootForPointGame.GetInstance().ShowTips(LocManager.GetInstance().GetString(Language.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            Debug.Log("坐下:" + _chairId);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(SoundDefine.DOMINO_CLICK));

            // All of the account's coins are offered to the take-coin panel, bounded there by the
            // room's min and max gold, along with this seat's _chairId.
            long mCurSetChipMoney = LoginManager.GetInstance().GetAccountBaseInfo().coin;
            var obj = UIManager.Show(UIManager.GetTakeCoinPanelName(), false);
            if (obj != null)
            {
                var _buyPage = obj.GetComponent<UITakeCoinPage>();

                if (_buyPage != null)
                {
                    _buyPage.InitTakeCoinInfo(mCurSetChipMoney, roomInfo.minGold, roomInfo.maxGold, roomEnterBody.gameid, RootForPointGame.GetInstance().GetRoomCfg(), 1, _chairId, true, 0L);
                }
            }
            // The seat number is parsed from the GameObject's name into
            // RootForPointGame.mCurSitNum. If the name is not an integer, TryParse still writes 0
            // to it.
            if (int.TryParse(gameObject.name, out RootForPointGame.GetInstance().mCurSitNum))
            {
                print("cur Click is " + RootForPointGame.GetInstance().mCurSitNum);
            }
        }

        /// <summary>
        /// Works as a toggle. If the info-detail page is the current behind-root UI, it is closed.
        /// Otherwise every InfoDetailForPointGame under that root, inactive ones included, is
        /// filled with this seat's member.
        /// </summary>
        void ShowHeadForInfoDetail()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(SoundDefine.DOMINO_CLICK));
            if (UIPageHelper.GetInfoDetailUIName().Equals(LMMonoSingleton<UGUIHelper>.GetInstance().GetBehindRootForUI().name))
            {
                //获取信息ctrol;
                var curInfoDetail = UIPageHelper.GetInfoDetailUI();

                if (curInfoDetail != null)
                {
                    //获取ctrol;
                    var detailCtrl = curInfoDetail.GetComponent<InfoDetailForPointGame>();

                    //处理关闭;
                    if (detailCtrl != null)
                    {
                        detailCtrl.OnBtnCloseClick();
                    }
                }
            }
            else
            {
                //获取信息ctrol;
                var curInfoDetail = UGUIHelper.GetComponentNoInActive(LMMonoSingleton<UGUIHelper>.GetInstance().GetBehindRootForUI());

                if (curInfoDetail != null)
                {
                    //获取ctrol;
                    var detailCtrls = curInfoDetail.GetComponentsInChildren<InfoDetailForPointGame>();

                    if (detailCtrls != null)
                    {
                        foreach (var infoDetail in detailCtrls)
                        {
                            //处理显示;
                            if (infoDetail != null)
                            {
                                infoDetail.InitByMemberInfo(_playerInfo);
                            }
                        }
                    }
                }
            }
        }
    }
}
