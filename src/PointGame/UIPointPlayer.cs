/*
 * Drives one seat on the point-game table. It positions the seat for a 5- or 7-seat room, switches
 * the seat between an occupied view, an invite prompt and a sit-down prompt, and forwards game
 * events such as bets, folds, card reveals, result marks and coin refreshes to one of two
 * UIPointPlayerPoker views. The serialized mode picks which view receives most forwarded calls:
 * Game mode uses the game view and Watch mode the watch view. Both references may point to the
 * same object, so several methods compare them by reference. SetMember or SetRoomMember fills the
 * seat's identity, resets both views through ResetPlayer and chooses the visible roots, while
 * ClearSeat or ResetSeat returns it to empty. The per-turn bet total and bet state are kept here,
 * but displayed coins live in the poker views, and button listeners are attached in OnEnable and
 * removed in OnDisable.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    public class UIPointPlayer : MonoBehaviour
    {
        /// <summary>
        /// Poker view that receives forwarded calls in Game mode. It may be the same object as
        /// mUIGame4PlayerPokerWatch; ClearSeat, ResetPlayer, HasWatchPoker and ShowTip test this
        /// with reference equality.
        /// </summary>
        [SerializeField] private UIPointPlayerPoker mUIGame4PlayerPokerGame;

        /// <summary>
        /// Poker view that receives forwarded calls in Watch mode. When it is the same object as
        /// the game view, ClearSeat and ResetPlayer skip the second Init so the shared view is
        /// initialised only once.
        /// </summary>
        [SerializeField] private UIPointPlayerPoker mUIGame4PlayerPokerWatch;
        /// <summary>
        /// Root of the occupied-seat display. SetMember and ShowHistoryInfo turn it on for a
        /// present member; ClearSeat and the empty-member path turn it off.
        /// </summary>
        [SerializeField] private GameObject mPokerRootObj;
        /// <summary>
        /// Invite prompt. It is shown on an empty seat in Game mode and hidden whenever a member
        /// sits or the seat is in Watch mode.
        /// </summary>
        [SerializeField] private GameObject mInviteRootObj;
        /// <summary>
        /// Sit-down prompt. It is shown on an empty seat in Watch mode, always through ShowSitdown
        /// so that the sit-down button is enabled at the same time.
        /// </summary>
        [SerializeField] private GameObject mSitdownRootObj;

        [SerializeField] private Button mInviteButton;
        [SerializeField] private Button mSitdownButton;

        /// <summary>
        /// Chat bubble driven by ShowTalk and Talk. Both call it without a null check, so it must
        /// be assigned in the scene.
        /// </summary>
        [SerializeField] private UIPointTalk mTalk;

        [SerializeField] private UIPointPlayerChip mPlayerStartUpChip;

        /// <summary>
        /// Selects the poker view that most forwarding methods use. A value other than Game or
        /// Watch makes those methods do nothing, and the getters then return null or 0. SetMode and
        /// ChangeMode change it at runtime.
        /// </summary>
        [SerializeField] private EnPlayerMode mMode;
        /// <summary>
        /// Server chair index of the occupant, or -1 when none is assigned. SetMember stores it,
        /// ClearChairID and ResetChairID restore -1, and the sit-down handlers pass it to the
        /// take-coin page.
        /// </summary>
        private int mChairID = -1;
        private string mID = string.Empty;
        private string mName = string.Empty;

        /// <summary>
        /// Room id stored by SetMember and passed to the take-coin page when the player sits down.
        /// </summary>
        private string mRoomID;

        /// <summary>
        /// Running bet total for the current turn. Bet and PlaceBet add to it, SetTurnChip
        /// overwrites it, and ClearData, ClearTurnChip and ResetTurnChip zero it. CollectChip only
        /// acts while it is nonzero.
        /// </summary>
        private long mTurnAllChip;

        /// <summary>
        /// Last bet action as an int. It comes from the cast of the bet type in Bet or PlaceBet, or
        /// is written directly by SetBetState, and it is 0 after ClearBetState or ResetBetState.
        /// </summary>
        private int mBetState;
        /// <summary>
        /// Whether this seat takes part in the current hand. It is passed to SetTableLayout and
        /// ShowCoin so the views can lay out differently, and ClearSeat and ClearData set it back
        /// to false.
        /// </summary>
        [SerializeField] private bool mIsPlaying = false;

        /// <summary>
        /// Room size last used for placement; -1 until SetPosition or UpdatePosition runs.
        /// </summary>
        private int mCurRoomCount = -1;
        /// <summary>
        /// Seat index last used for placement; -1 means the seat's own default anchor was used.
        /// </summary>
        private int mCurPosition = -1;


        // 玩家盖牌弃牌
        [SerializeField] private bool isPlayerFold = false;

        /// <summary>
        /// Default anchor for a 5-seat room. If it is unassigned when the room has 5 seats,
        /// SetPosition hides the whole seat.
        /// </summary>
        [SerializeField] private Transform playerFivePosition;
        /// <summary>
        /// Default anchor for a 7-seat room. If it is unassigned when the room has 7 seats,
        /// SetPosition hides the whole seat.
        /// </summary>
        [SerializeField] private Transform playerSevenPosition;
        /// <summary>
        /// Handle of a seat-move coroutine. ResetPlayer and ResetPlayerView stop it when it is
        /// non-null.
        /// </summary>
        private Coroutine mPlayerMoveCor;
        private float PLAYER_MOVE_TIME = 0.5f;

        /// <summary>
        /// Read and write access to the fold flag. PlayerFold is a second name for the same field.
        /// </summary>
        public bool IsPlayerFold
        {
            get { return isPlayerFold; }
            set { isPlayerFold = value; }
        }

        public bool PlayerFold
        {
            get { return isPlayerFold; }
            set { isPlayerFold = value; }
        }

        /// <summary>
        /// True only in Game mode and only when the GameObject is named exactly "PlayerInfo_0 (0)".
        /// Renaming that scene object stops self detection, which ShowSelfCards, RevealSelfCards
        /// and ShowCardType depend on.
        /// </summary>
        public bool IsSelf
        {
            get { return mMode == EnPlayerMode.enPlayerMode_Game && name == "PlayerInfo_0 (0)"; }
        }

        /// <summary>
        /// Same test as IsSelf: Game mode plus the exact object name.
        /// </summary>
        public bool IsLocalPlayer
        {
            get { return mMode == EnPlayerMode.enPlayerMode_Game && name == "PlayerInfo_0 (0)"; }
        }

        /// <summary>
        /// Chair index of the occupant, or -1 for none. SeatID returns the same field.
        /// </summary>
        public int ChairID
        {
            get { return mChairID; }
        }

        public int SeatID
        {
            get { return mChairID; }
        }

        private void Start()
        {
        }

        /// <summary>
        /// Moves the seat to its place for the current room size and records the size and index.
        /// For example, SetPosition(2, 5) moves the transform to the seat object returned by
        /// GetFiveSeat(2). SetPosition() with no arguments asks RootForPointGame for the room size
        /// and uses this seat's own 5- or 7-seat anchor, then refreshes the table layout of both
        /// poker views.
        /// </summary>
        public void SetPosition(int position = -1, int roomCount = -1)
        {
            // -1 means "ask the root for the room size", so callers can omit it.
            mCurRoomCount = roomCount == -1 ? RootForPointGame.GetInstance().GetRoomCount() : roomCount;
            mCurPosition = position;
            // Only room sizes 5 and 7 have anchors. Any other size is logged and leaves the
            // transform where it was.
            switch (mCurRoomCount)
            {
                case 5:
                    if (playerFivePosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        // position -1 selects this seat's built-in anchor; any other value indexes
                        // the root's five-seat table.
                        transform.position = position == -1 ? playerFivePosition.position : RootForPointGame.GetInstance().GetFiveSeat(position).transform.position;
                    }

                    break;
                case 7:
                    if (playerSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        // Same choice for a 7-seat room, using GetSevenSeat.
                        transform.position = position == -1 ? playerSevenPosition.position : RootForPointGame.GetInstance().GetSevenSeat(position).transform.position;
                    }

                    break;
                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }
            // The views' layout is refreshed only when the default anchor was used. An explicit
            // position moves the seat but leaves the card layout as it was.
            if (position == -1)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetTableLayout(mCurRoomCount, mIsPlaying);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetTableLayout(mCurRoomCount, mIsPlaying);
                }
            }
        }

        /// <summary>
        /// Does the same work as SetPosition: records the room size and index, moves the transform
        /// and, for position -1, refreshes the layout of both views.
        /// </summary>
        public void UpdatePosition(int position = -1, int roomCount = -1)
        {
            mCurRoomCount = roomCount == -1 ? RootForPointGame.GetInstance().GetRoomCount() : roomCount;
            mCurPosition = position;

            switch (mCurRoomCount)
            {
                case 5:
                    if (playerFivePosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = position == -1 ? playerFivePosition.position : RootForPointGame.GetInstance().GetFiveSeat(position).transform.position;
                    }

                    break;
                case 7:
                    if (playerSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = position == -1 ? playerSevenPosition.position : RootForPointGame.GetInstance().GetSevenSeat(position).transform.position;
                    }

                    break;
                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }

            if (position == -1)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetTableLayout(mCurRoomCount, mIsPlaying);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetTableLayout(mCurRoomCount, mIsPlaying);
                }
            }
        }

        /// <summary>
        /// Empty body; calling it changes nothing.
        /// </summary>
        public void RefreshPositions()
        {
        }

        public void RefreshSeatPositions()
        {
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool IsReady()
        {
            return false;
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool IsPending()
        {
            return false;
        }

        /// <summary>
        /// Sets only the fold flag, with no change on screen. The flag changes only when the poker
        /// view for the current mode exists, and it is left untouched in any other mode.
        /// </summary>
        public void MarkFold()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    IsPlayerFold = true;
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    IsPlayerFold = true;
                }
            }
        }

        /// <summary>
        /// Same as MarkFold: flag only, guarded by the current mode's view.
        /// </summary>
        public void SetFolded()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    IsPlayerFold = true;
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    IsPlayerFold = true;
                }
            }
        }

        /// <summary>
        /// Shows the fold marker on the current mode's poker view and sets the fold flag. Both
        /// steps happen only when that view exists. SetMember clears the flag again.
        /// </summary>
        public void Fold()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowFold(true);
                    IsPlayerFold = true;
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowFold(true);
                    IsPlayerFold = true;
                }
            }
        }

        /// <summary>
        /// Same as Fold: shows the fold marker and sets the flag.
        /// </summary>
        public void FoldCards()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowFold(true);
                    IsPlayerFold = true;
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowFold(true);
                    IsPlayerFold = true;
                }
            }
        }

        /// <summary>
        /// Returns the seat to its empty state. In order, it hides the occupied root, shows the
        /// prompt for the mode (invite for Game, sit-down for Watch), resets view effects, wipes
        /// identity and turn data, re-initialises the views and finally hides the watch view.
        /// turnChip is only logged.
        /// </summary>
        public void ClearSeat(long turnChip)
        {
            mIsPlaying = false;
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }

            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    // ShowSitdown activates the prompt and also enables the sit-down button.
                    ShowSitdown();
                }
            }

            // Effects are reset before ClearData and the Init calls, so each view goes through
            // ResetView and then Init.
            HideEffects();

            ClearData();

            Debug.LogError("iTurnJetton:" + turnChip);

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.Init();
            }

            // When both references name one view it was already initialised just above, so it is
            // skipped here.
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.Init();
            }

            // The watch view is hidden even in Watch mode. SetMember turns it back on when a
            // member arrives.
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Does the same as ClearSeat: clears data, shows the empty-seat prompt for the mode,
        /// re-initialises the views and hides the watch view. turnChip is only logged.
        /// </summary>
        public void ResetSeat(long turnChip)
        {
            mIsPlaying = false;
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }

            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    ShowSitdown();
                }
            }

            HideEffects();

            ClearData();

            Debug.LogError("iTurnJetton:" + turnChip);

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.Init();
            }

            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.Init();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Activates the sit-down prompt and sets its button enabled. It compares the account's
        /// coin with twice the room's minimum coin, and both branches assign enabled = true.
        /// </summary>
        public void ShowSitdown()
        {
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);
                if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < RootForPointGame.GetInstance().GetMinCoin() * 2)
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        /// <summary>
        /// Same as ShowSitdown: shows the prompt and enables the button.
        /// </summary>
        public void OpenSitdown()
        {
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);
                if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < RootForPointGame.GetInstance().GetMinCoin() * 2)
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        /// <summary>
        /// Turns the turn highlight of the current mode's poker view on or off. In any other mode,
        /// or when that view is missing, it does nothing.
        /// </summary>
        public void ChangeTurnState(bool state)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowLight(state);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowLight(state);
                }
            }
        }

        private void Prepare() {}

        /// <summary>
        /// Returns the chip anchor of the current mode's poker view. It returns null when that view
        /// is missing or the mode is neither Game nor Watch, so callers that animate chips toward
        /// it must handle null.
        /// </summary>
        public Transform GetAnchorTransform()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetChipTransform();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetChipTransform();
                }
            }

            return null;
        }

        /// <summary>
        /// True when the seat has two distinct poker views, false when both references name the
        /// same object (including both null).
        /// </summary>
        public bool HasWatchPoker()
        {
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Registers the same click handlers that OnEnable registers. RemoveButtonListeners removes
        /// them again.
        /// </summary>
        private void AddButtonListeners()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.AddListener(OnInviteClick);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.AddListener(OnSitdownClick);
            }
        }

        /// <summary>
        /// Removes the handlers added by AddButtonListeners or OnEnable.
        /// </summary>
        private void RemoveButtonListeners()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.RemoveListener(OnInviteClick);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.RemoveListener(OnSitdownClick);
            }
        }

        /// <summary>
        /// Shows a replay record for this seat. It ignores mMode: the watch view is hidden and the
        /// game view shown. When info.bIsSet is true the seat shows as occupied and the record is
        /// drawn; when it is false the seat shows the invite prompt and the game view only
        /// refreshes its hand cards.
        /// </summary>
        public void ShowHistoryInfo(DominoProto.hisMemberInfo info, bool flag, bool show = true)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }

            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }

            // bIsSet decides between the occupied layout and the empty-with-invite layout.
            if (info.bIsSet)
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                mUIGame4PlayerPokerGame.ShowHistoryInfo(info, flag, show);
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                // Empty record: the hand cards are refreshed instead of drawing a record.
                mUIGame4PlayerPokerGame.RefreshHandCards();
            }
        }

        /// <summary>
        /// Asks the current mode's poker view to show its result mark. Nothing happens when that
        /// view is missing.
        /// </summary>
        public void ShowResult()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowResultMark();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowResultMark();
                }
            }
        }

        /// <summary>
        /// Same as ShowResult.
        /// </summary>
        public void ShowSettlement()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowResultMark();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowResultMark();
                }
            }
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        public void ClearResult() {}

        /// <summary>
        /// Empty body.
        /// </summary>
        public void ClearSettlement() {}

        /// <summary>
        /// Same as ChangeTurnState: sets the turn highlight on the current mode's view.
        /// </summary>
        public void SetTurnState(bool state)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowLight(state);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowLight(state);
                }
            }
        }

        /// <summary>
        /// Passes a pot comparison result to the current mode's view so it can show the compared
        /// cards.
        /// </summary>
        public void ShowPotResult(DominoProto.PotCmpRes result)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowCompareCards(result);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowCompareCards(result);
                }
            }
        }

        /// <summary>
        /// Same as ShowPotResult.
        /// </summary>
        public void ShowPotCompare(DominoProto.PotCmpRes result)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowCompareCards(result);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowCompareCards(result);
                }
            }
        }

        /// <summary>
        /// Hides the result text on the current mode's view.
        /// </summary>
        public void HidePotResult()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.HideResultText();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.HideResultText();
                }
            }
        }

        /// <summary>
        /// Same as HidePotResult.
        /// </summary>
        public void HidePotCompare()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.HideResultText();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.HideResultText();
                }
            }
        }

        /// <summary>
        /// Shows one player's compared cards on the current mode's view. The card array is passed
        /// through unchanged.
        /// </summary>
        public void ShowCompare(DominoProto.CmpPlayer player, int[] cards)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowCompareCards(player, cards);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowCompareCards(player, cards);
                }
            }
        }

        /// <summary>
        /// Same as ShowCompare.
        /// </summary>
        public void ShowPlayerCompare(DominoProto.CmpPlayer player, int[] cards)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowCompareCards(player, cards);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowCompareCards(player, cards);
                }
            }
        }

        /// <summary>
        /// Adds the invite and sit-down click handlers each time the seat becomes active. OnDisable
        /// removes them, so they are registered once per enabled period.
        /// </summary>
        private void OnEnable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.AddListener(OnInviteClick);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.AddListener(OnSitdownClick);
            }
        }

        /// <summary>
        /// Plays the click sound and logs the invite request; same body as OnInviteClick.
        /// </summary>
        private void OnInviteButtonClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(SoundDefine.DOMINO_CLICK));
            Debug.Log("邀请好友");
        }

        /// <summary>
        /// Same flow as OnSitdownClick: checks the coin against the room minimum, opens the
        /// take-coin page and records the seat number parsed from the object name.
        /// </summary>
        private void OnSitdownButtonClick()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body coinRoomEnter = LMMonoSingleton<LobbyManager>.GetInstance().GetSelectGame();
            ClientProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(coinRoomEnter.roomInfo.fixRoomPrivate);
            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < fixRoomTexasInfo.minGold)
            {
                RootForPointGame.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(Language.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }

            Debug.Log("坐下:" + mChairID);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(SoundDefine.DOMINO_CLICK));
            long coin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
            GameObject takeCoinObj = UIManager.Show(UIManager.GetTakeCoinPanelName(), false);
            if (takeCoinObj != null)
            {
                UITakeCoinPage takeCoinPage = takeCoinObj.GetComponent<UITakeCoinPage>();
                if (takeCoinPage != null)
                {
                    takeCoinPage.InitTakeCoinInfo(coin, fixRoomTexasInfo.minGold, fixRoomTexasInfo.maxGold, coinRoomEnter.gameid, mRoomID, 1, mChairID, true, 0L);
                }
            }

            // Seat number parsed from the object name; see OnSitdownClick for the name format.
            if (int.TryParse(gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty), out RootForPointGame.GetInstance().mCurSitNum))
            {
                print("cur Click is " + RootForPointGame.GetInstance().mCurSitNum);
            }
        }

        /// <summary>
        /// Overwrites the turn total, whereas Bet adds to it. The value is also logged.
        /// </summary>
        public void SetTurnChip(long chip)
        {
            Debug.LogError("SetTurnChip：" + chip);
            mTurnAllChip = chip;
        }

        /// <summary>
        /// Same as SetTurnChip: overwrites the turn total.
        /// </summary>
        public void UpdateTurnChip(long chip)
        {
            Debug.LogError("SetTurnChip：" + chip);
            mTurnAllChip = chip;
        }

        /// <summary>
        /// Returns the turn total that Bet, PlaceBet and SetTurnChip maintain.
        /// </summary>
        public long GetTurnChip()
        {
            return mTurnAllChip;
        }

        public long GetTurnAllChip()
        {
            return mTurnAllChip;
        }

        /// <summary>
        /// Zeroes the turn total without touching the displayed chips.
        /// </summary>
        public void ClearTurnChip()
        {
            mTurnAllChip = 0L;
        }

        public void ResetTurnChip()
        {
            mTurnAllChip = 0L;
        }

        /// <summary>
        /// Forwards a coin value and the playing flag to the current mode's view. The view decides
        /// the display, and flag is passed through.
        /// </summary>
        public void ShowCoin(long coin, bool flag = false)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowCoin(coin, mIsPlaying, flag);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowCoin(coin, mIsPlaying, flag);
                }
            }
        }

        /// <summary>
        /// Same as ShowCoin.
        /// </summary>
        public void RefreshChip(long coin, bool flag = false)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowCoin(coin, mIsPlaying, flag);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowCoin(coin, mIsPlaying, flag);
                }
            }
        }

        /// <summary>
        /// Calls FlyChip only when this seat bet something this turn. A zero total skips it.
        /// </summary>
        public void CollectChip(UIPointPlayerChip.ChipState chip)
        {
            if (mTurnAllChip != 0)
            {
                FlyChip(chip, true);
            }
        }

        /// <summary>
        /// Same as CollectChip.
        /// </summary>
        public void GatherChip(UIPointPlayerChip.ChipState chip)
        {
            if (mTurnAllChip != 0)
            {
                FlyChip(chip, true);
            }
        }

        /// <summary>
        /// Empty body, so CollectChip and GatherChip change nothing on screen.
        /// </summary>
        public void FlyChip(UIPointPlayerChip.ChipState chip, bool flag = false) {}

        /// <summary>
        /// Empty body.
        /// </summary>
        public void MoveChip(UIPointPlayerChip.ChipState chip, bool flag = false) {}

        /// <summary>
        /// Kills DOTween tweens whose ids are the strings "Move0" to "Move6". DOTween.Kill with an
        /// id acts on every tween carrying that id, not only tweens started by this seat.
        /// </summary>
        public void KillMoveTweens()
        {
            DG.Tweening.DOTween.Kill("Move1");
            DG.Tweening.DOTween.Kill("Move2");
            DG.Tweening.DOTween.Kill("Move3");
            DG.Tweening.DOTween.Kill("Move4");
            DG.Tweening.DOTween.Kill("Move5");
            DG.Tweening.DOTween.Kill("Move6");
            DG.Tweening.DOTween.Kill("Move0");
        }

        /// <summary>
        /// Same as KillMoveTweens: kills all tweens with ids "Move0" to "Move6".
        /// </summary>
        public void StopMoveTweens()
        {
            DG.Tweening.DOTween.Kill("Move1");
            DG.Tweening.DOTween.Kill("Move2");
            DG.Tweening.DOTween.Kill("Move3");
            DG.Tweening.DOTween.Kill("Move4");
            DG.Tweening.DOTween.Kill("Move5");
            DG.Tweening.DOTween.Kill("Move6");
            DG.Tweening.DOTween.Kill("Move0");
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        public void ClearRound()
        {
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        public void EndRound()
        {
        }

        /// <summary>
        /// Prepares the seat for a new occupant or hand. It initialises the game view, initialises
        /// the watch view only when it is a separate object, stops the move coroutine if one is
        /// stored, and then resets the views' effects. SetMember calls it before filling in the new
        /// member.
        /// </summary>
        public void ResetPlayer()
        {
            ClearRound();
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.Init();
            }


            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.Init();
                }
            }

            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }
            HideEffects();
        }

        /// <summary>
        /// Same steps as ResetPlayer.
        /// </summary>
        public void ResetPlayerView()
        {
            ClearRound();
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.Init();
            }

            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.Init();
                }
            }

            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }
            HideEffects();
        }

        /// <summary>
        /// Sends a new coin value to the current mode's view, always passing true as the second
        /// argument.
        /// </summary>
        public void UpdateCoin(long coin)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdateCoin(coin, true);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdateCoin(coin, true);
                }
            }
        }

        /// <summary>
        /// Same as UpdateCoin.
        /// </summary>
        public void RefreshCoin(long coin)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UpdateCoin(coin, true);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UpdateCoin(coin, true);
                }
            }
        }

        /// <summary>
        /// Waits one second and ends.
        /// </summary>
        private IEnumerator DelayCoroutine()
        {
            yield return new WaitForSeconds(1);
        }

        /// <summary>
        /// Waits one second and ends.
        /// </summary>
        private IEnumerator WaitCoroutine()
        {
            yield return new WaitForSeconds(1);
        }

        /// <summary>
        /// Drops the references to scene objects and the coroutine handle when the seat is
        /// destroyed.
        /// </summary>
        private void OnDestroy()
        {
            mUIGame4PlayerPokerGame = null;
            mUIGame4PlayerPokerWatch = null;
            mPokerRootObj = null;
            mInviteRootObj = null;
            mSitdownRootObj = null;
            mInviteButton = null;
            mSitdownButton = null;
            mPlayerMoveCor = null;
        }

        /// <summary>
        /// Sets the chair back to -1, meaning no occupant.
        /// </summary>
        private void ClearChairID()
        {
            mChairID = -1;
        }

        /// <summary>
        /// Same as ShowHistoryInfo: it always uses the game view, and bIsSet picks the occupied
        /// layout or the empty-with-invite layout.
        /// </summary>
        public void ShowHistoryMember(DominoProto.hisMemberInfo info, bool flag, bool show = true)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }

            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }

            if (info.bIsSet)
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                mUIGame4PlayerPokerGame.ShowHistoryInfo(info, flag, show);
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }


                mUIGame4PlayerPokerGame.RefreshHandCards();
            }
        }

        /// <summary>
        /// Removes the click handlers added in OnEnable so that re-enabling does not stack them.
        /// </summary>
        private void OnDisable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.RemoveListener(OnInviteClick);
            }

            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.RemoveListener(OnSitdownClick);
            }
        }

        /// <summary>
        /// Plays the click sound and logs the invite request.
        /// </summary>
        private void OnInviteClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(SoundDefine.DOMINO_CLICK));
            Debug.Log("邀请好友");
        }

        /// <summary>
        /// Handles a sit-down click. It reads the selected game from LobbyManager and parses its
        /// fixRoomPrivate JSON to get minGold and maxGold. If the account's coin is below minGold,
        /// it shows a tip and stops. Otherwise it opens the take-coin page with the coin, the
        /// range, the game id, the room id and the chair. It then parses the seat number from the
        /// object name.
        /// </summary>
        private void OnSitdownClick()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body coinRoomEnter = LMMonoSingleton<LobbyManager>.GetInstance().GetSelectGame();
            ClientProto.FixRoomTexasInfo fixRoomTexasInfo = JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(coinRoomEnter.roomInfo.fixRoomPrivate);
            // A coin exactly equal to minGold passes this check; only a smaller amount is
            // rejected.
            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < fixRoomTexasInfo.minGold)
            {
                RootForPointGame.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(Language.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }

            Debug.Log("坐下:" + mChairID);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(SoundDefine.DOMINO_CLICK));
            long coin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
            // The take-coin page is filled only if the panel and its UITakeCoinPage component are
            // both found; otherwise that step is skipped without error.
            GameObject takeCoinObj = UIManager.Show(UIManager.GetTakeCoinPanelName(), false);
            if (takeCoinObj != null)
            {
                UITakeCoinPage takeCoinPage = takeCoinObj.GetComponent<UITakeCoinPage>();
                if (takeCoinPage != null)
                {
                    takeCoinPage.InitTakeCoinInfo(coin, fixRoomTexasInfo.minGold, fixRoomTexasInfo.maxGold, coinRoomEnter.gameid, mRoomID, 1, mChairID, true, 0L);
                }
            }

            // For a name like "PlayerInfo_3 (3)", Split(' ')[1] gives "(3)" and removing the
            // parentheses leaves 3, which is written to the root's mCurSitNum. A name without a
            // space makes index [1] throw. Because the out target is the field itself, a failed
            // parse writes 0 to it.
            if (int.TryParse(gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty), out RootForPointGame.GetInstance().mCurSitNum))
            {
                print("cur Click is " + RootForPointGame.GetInstance().mCurSitNum);
            }
        }

        /// <summary>
        /// Wipes the occupant's id and name, the turn total and the playing flag. Chair id, room
        /// id, bet state and fold flag are kept.
        /// </summary>
        private void ClearData()
        {
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0;
            mIsPlaying = false;
        }

        /// <summary>
        /// Same fields as ClearData.
        /// </summary>
        private void ResetData()
        {
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0;
            mIsPlaying = false;
        }

        /// <summary>
        /// Occupant id; empty after ClearData.
        /// </summary>
        public string GetID()
        {
            return mID;
        }

        /// <summary>
        /// Same as GetID.
        /// </summary>
        public string GetPlayerID()
        {
            return mID;
        }

        /// <summary>
        /// Occupant name; empty after ClearData.
        /// </summary>
        public string GetName()
        {
            return mName;
        }

        /// <summary>
        /// Same as GetName.
        /// </summary>
        public string GetPlayerName()
        {
            return mName;
        }

        /// <summary>
        /// True when the seat's own GameObject is active and the seat is in the hand. It uses
        /// activeSelf, so an inactive parent does not make this false.
        /// </summary>
        public bool IsActivePlaying()
        {
            bool res = false;
            if (this.gameObject.activeSelf && mIsPlaying)
            {
                res = true;
            }

            return res;
        }

        /// <summary>
        /// Same test as IsActivePlaying.
        /// </summary>
        public bool IsActiveAndPlaying()
        {
            bool res = false;
            if (this.gameObject.activeSelf && mIsPlaying)
            {
                res = true;
            }

            return res;
        }

        /// <summary>
        /// Same test as HasWatchPoker: true when the two view references differ.
        /// </summary>
        public bool HasSeparateWatchPoker()
        {
            bool res = false;
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                res = true;
            }

            return res;
        }

        /// <summary>
        /// Turns the cards face up only for the local player's seat, and only while the game view
        /// is active.
        /// </summary>
        public void ShowSelfCards()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                if (mUIGame4PlayerPokerGame.gameObject.activeSelf == true)
                {
                    if (IsSelf == true)
                    {
                        mUIGame4PlayerPokerGame.TurnCardsUp();
                    }
                }
            }
        }

        /// <summary>
        /// Same as ShowSelfCards.
        /// </summary>
        public void RevealSelfCards()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                if (mUIGame4PlayerPokerGame.gameObject.activeSelf == true)
                {
                    if (IsSelf == true)
                    {
                        mUIGame4PlayerPokerGame.TurnCardsUp();
                    }
                }
            }
        }

        /// <summary>
        /// Adds chip to the turn total, records the bet type, and has the current mode's view show
        /// the total, not the increment. For example, with a total of 100, Bet(type, 50) stores 150
        /// and displays 150. The total and bet state change even when no view exists.
        /// </summary>
        public void Bet(ja betType, long chip, bool flag = false)
        {
            mTurnAllChip += chip;
            mBetState = (int)betType;
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowTurnBet(betType, mTurnAllChip, flag);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowTurnBet(betType, mTurnAllChip, flag);
                }
            }
        }

        /// <summary>
        /// Same as Bet: adds to the turn total and shows the new total on the current mode's view.
        /// </summary>
        public void PlaceBet(ja betType, long chip, bool flag = false)
        {
            mTurnAllChip += chip;
            mBetState = (int)betType;
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowTurnBet(betType, mTurnAllChip, flag);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowTurnBet(betType, mTurnAllChip, flag);
                }
            }
        }

        /// <summary>
        /// Chooses the view by which one is active rather than by mMode. The game view is preferred
        /// and receives IsSelf; the watch view is used only if the game view is missing or
        /// inactive, and it always receives false.
        /// </summary>
        internal void ShowCardType(int type)
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf == true)
            {
                mUIGame4PlayerPokerGame.ShowCardType(IsSelf, type);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf == true)
            {
                mUIGame4PlayerPokerWatch.ShowCardType(false, type);
            }
        }

        /// <summary>
        /// Same as ShowCardType.
        /// </summary>
        internal void ShowPokerType(int type)
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf == true)
            {
                mUIGame4PlayerPokerGame.ShowCardType(IsSelf, type);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf == true)
            {
                mUIGame4PlayerPokerWatch.ShowCardType(false, type);
            }
        }

        /// <summary>
        /// With show set to true, it returns the card-reveal tween from the current mode's view
        /// toward target, or null when that view is missing. With show set to false, it resets the
        /// reveal on both views and returns null, so callers must handle null in both cases.
        /// </summary>
        public DG.Tweening.Tween MoveCards(bool show, Transform target, bool flag = false)
        {
            if (show)
            {
                if (mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.ShowShowAllCardStart(true, target, flag);
                    }
                }
                else if (mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.ShowShowAllCardStart(true, target, flag);
                    }
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowShowAllCardStart(false, null);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowShowAllCardStart(false, null);
                }
            }

            return null;
        }

        /// <summary>
        /// Same as MoveCards.
        /// </summary>
        public DG.Tweening.Tween MoveCardsTween(bool show, Transform target, bool flag = false)
        {
            if (show)
            {
                if (mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.ShowShowAllCardStart(true, target, flag);
                    }
                }
                else if (mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.ShowShowAllCardStart(true, target, flag);
                    }
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowShowAllCardStart(false, null);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowShowAllCardStart(false, null);
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the deal animation of the current mode's view, or null when that view is missing
        /// or the mode is neither Game nor Watch.
        /// </summary>
        public UIPointSendCardAnimation GetSendCardAnimation()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetSendCardAnimation();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
                }
            }

            return null;
        }

        /// <summary>
        /// Same as GetSendCardAnimation.
        /// </summary>
        public UIPointSendCardAnimation GetCardAnimation()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetSendCardAnimation();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
                }
            }

            return null;
        }

        /// <summary>
        /// Shows the deal animation if the current mode's view has one.
        /// </summary>
        public void StartSendCard()
        {
            UIPointSendCardAnimation animation = GetSendCardAnimation();
            if (animation != null)
            {
                animation.Show();
            }
        }

        /// <summary>
        /// Same as StartSendCard.
        /// </summary>
        public void BeginCardAnimation()
        {
            UIPointSendCardAnimation animation = GetSendCardAnimation();
            if (animation != null)
            {
                animation.Show();
            }
        }

        /// <summary>
        /// Hides the deal animation if one is found.
        /// </summary>
        public void FinishSendCard()
        {
            UIPointSendCardAnimation animation = GetSendCardAnimation();
            if (animation != null)
            {
                animation.Hide();
            }
        }

        /// <summary>
        /// Same as FinishSendCard.
        /// </summary>
        public void EndCardAnimation()
        {
            UIPointSendCardAnimation animation = GetSendCardAnimation();
            if (animation != null)
            {
                animation.Hide();
            }
        }

        /// <summary>
        /// Clears the same references that OnDestroy clears.
        /// </summary>
        private void ReleaseReferences()
        {
            mUIGame4PlayerPokerGame = null;
            mUIGame4PlayerPokerWatch = null;
            mPokerRootObj = null;
            mInviteRootObj = null;
            mSitdownRootObj = null;
            mInviteButton = null;
            mSitdownButton = null;
            mPlayerMoveCor = null;
        }

        /// <summary>
        /// Same as ClearChairID.
        /// </summary>
        private void ResetChairID()
        {
            mChairID = -1;
        }

        /// <summary>
        /// Writes the bet state directly, without touching the turn total.
        /// </summary>
        public void SetBetState(int state)
        {
            mBetState = state;
        }

        /// <summary>
        /// Same as SetBetState.
        /// </summary>
        public void UpdateBetState(int state)
        {
            mBetState = state;
        }

        /// <summary>
        /// Returns the last stored bet state.
        /// </summary>
        public int GetBetState()
        {
            return mBetState;
        }

        /// <summary>
        /// Same as GetBetState.
        /// </summary>
        public int CurrentBetState()
        {
            return mBetState;
        }

        /// <summary>
        /// Sets the bet state to 0.
        /// </summary>
        public void ClearBetState()
        {
            mBetState = 0;
        }

        /// <summary>
        /// Same as ClearBetState.
        /// </summary>
        public void ResetBetState()
        {
            mBetState = 0;
        }

        /// <summary>
        /// Sends two card values to the current mode's view to be drawn face down.
        /// </summary>
        public void ShowCards(int first, int second)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowFaceDownCards(first, second);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowFaceDownCards(first, second);
                }
            }
        }

        /// <summary>
        /// Same as ShowCards.
        /// </summary>
        public void ShowPokerCards(int first, int second)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowFaceDownCards(first, second);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowFaceDownCards(first, second);
                }
            }
        }

        /// <summary>
        /// Same as GetAnchorTransform: the chip anchor of the current mode's view, or null.
        /// </summary>
        public Transform GetPokerAnchor()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetChipTransform();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetChipTransform();
                }
            }

            return null;
        }

        /// <summary>
        /// Swaps prompts only when the opposite prompt is currently visible. With sitdown set to
        /// true, a visible invite prompt is replaced by the sit-down prompt; with false, a visible
        /// sit-down prompt is replaced by the invite prompt. An occupied seat, with both prompts
        /// hidden, is left unchanged.
        /// </summary>
        public void SetSitdownMode(bool sitdown)
        {
            if (sitdown)
            {
                if (mInviteRootObj != null)
                {
                    if (mInviteRootObj.gameObject.activeSelf == true)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                        if (mSitdownRootObj != null)
                        {
                            ShowSitdown();
                        }
                    }
                }
            }
            else
            {
                if (mSitdownRootObj != null)
                {
                    if (mSitdownRootObj.gameObject.activeSelf == true)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                        if (mInviteRootObj != null)
                        {
                            mInviteRootObj.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as SetSitdownMode.
        /// </summary>
        public void SwitchSitdown(bool sitdown)
        {
            if (sitdown)
            {
                if (mInviteRootObj != null)
                {
                    if (mInviteRootObj.gameObject.activeSelf == true)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                        if (mSitdownRootObj != null)
                        {
                            ShowSitdown();
                        }
                    }
                }
            }
            else
            {
                if (mSitdownRootObj != null)
                {
                    if (mSitdownRootObj.gameObject.activeSelf == true)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                        if (mInviteRootObj != null)
                        {
                            mInviteRootObj.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Whether the seat is in the current hand.
        /// </summary>
        public bool IsPlaying()
        {
            return mIsPlaying;
        }

        /// <summary>
        /// Same as IsPlaying.
        /// </summary>
        public bool GetIsPlaying()
        {
            return mIsPlaying;
        }

        /// <summary>
        /// Sets the in-hand flag that ShowCoin and the layout calls pass to the views.
        /// </summary>
        public void SetPlaying(bool playing)
        {
            mIsPlaying = playing;
        }

        /// <summary>
        /// Same as SetPlaying.
        /// </summary>
        public void SetIsPlaying(bool playing)
        {
            mIsPlaying = playing;
        }

        /// <summary>
        /// Wipes the seat data, switches the mode and shows or hides the seat. Which view is
        /// visible changes only at the next SetMember, so that call should follow a mode change.
        /// </summary>
        public void SetMode(EnPlayerMode mode, bool active)
        {
            ClearData();
            mMode = mode;
            gameObject.SetActive(active);
        }

        /// <summary>
        /// Same as SetMode.
        /// </summary>
        public void ChangeMode(EnPlayerMode mode, bool active)
        {
            ClearData();
            mMode = mode;
            gameObject.SetActive(active);
        }

        /// <summary>
        /// Fills the seat from a room member. It first stores the chair and room and runs
        /// ResetPlayer. For a non-null member it stores the id and name, shows the occupied root,
        /// turns on only the current mode's view with the member's info and clears the fold flag.
        /// For a null member it hides all views and shows the empty-seat prompt for the mode.
        /// </summary>
        public void SetMember(ClientProto.RoomMember member, int chairID, string roomID)
        {
            mChairID = chairID;
            mRoomID = roomID;
            ResetPlayer();

            if (member != null)
            {
                mID = member.id;
                mName = member.name;

                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                if (mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.ShowPlayerInfo(member);
                        // The fold flag is cleared only when the game view exists.
                        IsPlayerFold = false;
                    }
                }
                else if (mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.ShowPlayerInfo(member);
                        IsPlayerFold = false;
                    }
                }
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }

                // Empty seat: Game mode offers an invite and Watch mode a sit-down.
                if (mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }

                    if (mSitdownRootObj != null)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                    }

                    if (mSitdownRootObj != null)
                    {
                        ShowSitdown();
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as SetMember: resets the seat, then shows the member or the empty-seat prompt
        /// for the mode.
        /// </summary>
        public void SetRoomMember(ClientProto.RoomMember member, int chairID, string roomID)
        {
            mChairID = chairID;
            mRoomID = roomID;
            ResetPlayer();

            if (member != null)
            {
                mID = member.id;
                mName = member.name;

                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }

                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }

                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                if (mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.ShowPlayerInfo(member);
                        IsPlayerFold = false;
                    }
                }
                else if (mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }

                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.ShowPlayerInfo(member);
                        IsPlayerFold = false;
                    }
                }
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }

                if (mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }

                    if (mSitdownRootObj != null)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                    }

                    if (mSitdownRootObj != null)
                    {
                        ShowSitdown();
                    }
                }
            }
        }

        /// <summary>
        /// Chip amount reported by the current mode's view, or 0 when that view is missing or the
        /// mode is neither Game nor Watch.
        /// </summary>
        public long GetCoin()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetDealCarGameChip();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetDealCarGameChip();
                }
            }

            return 0L;
        }

        /// <summary>
        /// Same as GetCoin.
        /// </summary>
        public long GetPokerCoin()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetDealCarGameChip();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetDealCarGameChip();
                }
            }

            return 0L;
        }

        /// <summary>
        /// Resets the card appearance on both views, whatever the mode.
        /// </summary>
        public void RefreshPokers()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetCardLook();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetCardLook();
            }
        }

        /// <summary>
        /// Same as RefreshPokers.
        /// </summary>
        public void RefreshPokerViews()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetCardLook();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetCardLook();
            }
        }

        /// <summary>
        /// Resets the display of both views, whatever the mode. ClearSeat and ResetPlayer call it.
        /// </summary>
        public void HideEffects()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetView();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetView();
            }
        }

        /// <summary>
        /// Same as HideEffects.
        /// </summary>
        public void HidePokerEffects()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetView();
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetView();
            }
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        public void ShowWinChip(long first, long second, long third)
        {
        }

        /// <summary>
        /// Empty body.
        /// </summary>
        public void ShowWinCoin(long first, long second, long third)
        {
        }

        /// <summary>
        /// Shows or hides the chat bubble with the given text and sprites.
        /// </summary>
        public void ShowTalk(bool show, string text, Sprite[] sprites)
        {
            mTalk.SetTalk(show, text, sprites);
        }

        /// <summary>
        /// Same as ShowTalk.
        /// </summary>
        public void Talk(bool show, string text, Sprite[] sprites)
        {
            mTalk.SetTalk(show, text, sprites);
        }

        /// <summary>
        /// Shows a tip on the game view only when the two views are distinct and the seat is in
        /// Game mode. Otherwise the text is dropped. The duration, -1 by default, is passed through
        /// unchanged.
        /// </summary>
        public void ShowTip(string text, float duration = -1f)
        {
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == EnPlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.ShowTip(text, duration);
            }
        }

        /// <summary>
        /// Same as ShowTip.
        /// </summary>
        public void ShowMessage(string text, float duration = -1f)
        {
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == EnPlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.ShowTip(text, duration);
            }
        }
    }
}
