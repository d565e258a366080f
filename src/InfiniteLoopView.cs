using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
/// <summary>
///Encapsules the scroll in logic 
/// </summary>
///
class InfiniteLoopView : MonoBehaviour
{
    #region stuff needed to scroll
    #region GET
    [SerializeField]
    private AnimationCurve m_PositionCurve = new AnimationCurve(new Keyframe(0, -0.5f), new Keyframe(1, 0.5f));
    [SerializeField]
    protected AnimationCurve m_ScaleCurve = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(0.5f, 1));
    [SerializeField]
    private AnimationCurve m_DepthCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
    #endregion

    [SerializeField]
    protected float m_fXIntervalWidth = 200;
    [SerializeField]
    protected float m_fYIntervalWidth = 250;

    [SerializeField]
    protected Button m_LeftButton;
    [SerializeField]
    protected Button m_RightButton;
    [SerializeField]
    protected int m_iStartIndex;
    [SerializeField]
    protected float m_fYFixedValue;
    [SerializeField]
    protected float m_fXFixedValue;
    /// <summary>
    /// the horizontal width size of the rect transform width
    /// </summary>
    protected float _fTotalHorizontalWIdth = 600;
    /// <summary>
    /// the lerp move duration,it is seconds
    /// </summary>
    [SerializeField]
    private float m_fLerpTime = 0.2f;
    /// <summary>
    /// the tween is playing now 
    /// </summary>
    [SerializeField]
    protected bool m_bIsTweenNow = true;
    /// <summary>
    /// whether the button left and button right's state is allowd to change
    /// </summary>
    protected bool _bCanChangeItemStatus = true;
    /// <summary>
    /// the factor between totalwidth and count
    /// </summary>
    protected float _fFactor = 0.2f;
    /// <summary>
    /// the current horizontal value
    /// </summary>
    [SerializeField]
    protected float m_fCurHorizontalValue = 0.5f;
    /// <summary>
    /// the horizontal value before the scroller change
    /// </summary>
    [SerializeField]
    private float m_fOriginHorizontalValue = 0.1f;
    /// <summary>
    /// the drag move factor 
    /// </summary>
    [SerializeField]
    private float m_fMoveFactor = 0.005f;
    /// <summary>
    /// the item list
    /// </summary>
    protected List<InfiniteLoopViewItem> m_ItemLst = new List<InfiniteLoopViewItem>();
    /// <summary>
    /// the item list sorted by position
    /// </summary>
    protected List<InfiniteLoopViewItem> m_ItemSortedLst = new List<InfiniteLoopViewItem>();
    /// <summary>
    /// the after duration lerp time
    /// </summary>
    private float _fCurDuringTime = 0;
#endregion

    /// <summary>
    /// current center index value
    /// </summary>
    protected int _iCurIndex;
    /// <summary>
    /// current item
    /// </summary>
    protected InfiniteLoopViewItem _curItem;
    /// <summary>
    /// previous item
    /// </summary>
    private InfiniteLoopViewItem _preItem;
    /// <summary>
    /// enum the scroll face
    /// </summary>
    internal enum enSliderFace
    {
        Horizontal,
        Vertical,
    }
    /// <summary>
    /// The slider face
    /// </summary>
    [Header("The slider face")]
    [Space(10)]
    [SerializeField]
    protected enSliderFace m_enSliderFace = enSliderFace.Horizontal;
    /// <summary>
    /// the single instance of class
    /// </summary>
    internal static InfiniteLoopView Instance { get; private set; }
    /// <summary>
    /// click on the item at the center
    /// </summary>
    /// <param name="btnItemObjName"></param>
    internal void OnItemListBtnClick(string btnItemObjName)
    {
        if (m_bIsTweenNow)
        {
            return;
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(ObjSoundsListManager.ObjSoundsType.CommonButton);

        // Another game is still locked, so the click stops here after the notice has been shown.
        if (!ProcessOnTouchGameBtn(btnItemObjName))
        {
            return;
        }

        // The horizontal lobby is tried first. The vertical lobby gets the click only when there
        // is no horizontal one.
        if (UILobby.GetInstance() != null)
        {
            UILobby.GetInstance().OnGameiconBtnClick(btnItemObjName);
        }
        else if (UILobbyForVerticalReal.GetInstance() != null)
        {
            UILobbyForVerticalReal.GetInstance().OnBoardItemClick(btnItemObjName);
        }
    }

    /// <summary>
    /// each frame ,update the UI
    /// </summary>
    private void TweenMove()
    {
        // A duration of zero or less would divide by zero below, so the tween is stopped.
        if (m_fLerpTime <= 0)
        {
            Debug.LogError("lerp time must more than 0");
            m_bIsTweenNow = false;
            return;
        }
        _fCurDuringTime += Time.deltaTime;
        // Clamped so that the last frame lands exactly on the target value.
        if (_fCurDuringTime > m_fLerpTime)
        {
            _fCurDuringTime = m_fLerpTime;
        }
        float plusValue = _fCurDuringTime/m_fLerpTime;
        float curValue = Mathf.Lerp(m_fOriginHorizontalValue, m_fCurHorizontalValue, plusValue);
        SetItems(curValue);
        if (_fCurDuringTime >= m_fLerpTime)
        {
            // The buttons and the selection are unlocked only once the tween has fully finished.
            _bCanChangeItemStatus = true;
            m_bIsTweenNow = false;
            SetTriggerState();
        }

    }
    /// <summary>
    /// peform the horizontal index logic changed
    /// </summary>
    /// <param name="targetItem">target holder</param>
    internal virtual void PerformCurItemChanged(InfiniteLoopViewItem targetItem)
    {
        if (!_bCanChangeItemStatus)
        {
            return;
        }
        // Choosing the item already centered counts as a click, but only while no tween is
        // running.
        if (_curItem == targetItem)
        {
            if (!m_bIsTweenNow)
            {
                OnItemListBtnClick(targetItem.gameObject.name);
            }
            return;
        }
        // Blocks further selections until TweenMove finishes and sets the flag back.
        _bCanChangeItemStatus = false;
        _preItem = _curItem;
        _curItem = targetItem;
        // Screen coordinate of the carousel center. The target's side of it decides the scroll
        // direction.
        float center = m_PositionCurve.Evaluate(0.5f) * _fTotalHorizontalWIdth;
        bool right = false;
        if (m_enSliderFace == enSliderFace.Horizontal)
        {
            if (targetItem.transform.localPosition.x > center)
                right = true;
        }
        else
        {
            if (targetItem.transform.localPosition.y > center)
                right = true;
        }
        // Compute re-sorts by current position first, so diff is the number of slots between the
        // two items on screen, not in list order.
        int diff = Compute(_preItem, _curItem);
        float plusValue = 0;
        if (right)
        {
            // Moving toward an item on the right lowers the global value by one factor per slot,
            // and moving left raises it.
            plusValue = -_fFactor * diff;
        }
        else
        {
            plusValue = _fFactor * diff;
        }
        float changedValue = m_fCurHorizontalValue;
        LerpValue(changedValue, m_fCurHorizontalValue + plusValue, true);
    }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// the right button pressed
    /// </summary>
    protected virtual void OnRightBtnPressed()
    {
        if (!_bCanChangeItemStatus)
        {
            return;
        }
        // Wraps past the last item to index 0, so the loop never ends. The left button wraps the
        // same way to the last item.
        int diffIndex = _curItem.GetIndex() + 1;
        if (diffIndex > m_ItemLst.Count - 1)
        {
            diffIndex = 0;
        }
        PerformCurItemChanged(m_ItemLst[diffIndex]);
    }
    /// <summary>
    /// set the tween to false
    /// </summary>
    internal void SetTweenToFalse()
    {
        m_bIsTweenNow = false;
    }
    /// <summary>
    /// outside invoke when destroy the window
    /// </summary>
    void OnDestroy()
    {
        if (m_LeftButton)
        {
            m_LeftButton.onClick.RemoveListener(OnLeftBtnPressed);
        }
        if (m_RightButton)
        {
            m_RightButton.onClick.RemoveListener(OnRightBtnPressed);
        }
        // Clears the static reference so that callers do not reach a destroyed view.
        Instance = null; 
    }

    protected void SetGameIconPriority()
    {
        // Clears every highlight first, so favourites removed since the last call lose their mark.
        m_ItemLst.ForEach(p => p.SetGameIconPriority(false));
        if (LMMonoSingleton<LoginManager>.GetInstance().NewIconGameIds != null)
        {
            for (int i = 0; i < LMMonoSingleton<LoginManager>.GetInstance().NewIconGameIds.Length; i++)
            {
                string gameid = LMMonoSingleton<LoginManager>.GetInstance().NewIconGameIds[i].ToString();
                // Matches by object name, so an icon must be named with its game id to be marked
                // as a favourite.
                InfiniteLoopViewItem gameIconItem = m_ItemLst.Find(p => p.gameObject.name.CompareTo(gameid) == 0);
                if (gameIconItem != null)
                {
                    gameIconItem.SetGameIconPriority(true);
                }
            }
        }

        string newEventGameId = LMMonoSingleton<LoginManager>.GetInstance().CenterGameId.ToString();
        int eventIndex = m_ItemLst.FindIndex(p => p.name.CompareTo(newEventGameId) == 0);
        if (eventIndex >= 0)
        {
            m_iStartIndex = eventIndex;
        }
    }

    protected void LerpValue(float originValue, float targetValue, bool lerpMove = false)
    {
        if (!lerpMove)
        {
            // Without a tween, the sort order and indices are refreshed and the items are placed
            // immediately.
            ReSortItemArr();
            m_fOriginHorizontalValue = targetValue;
            SetItems(targetValue);
            SetTriggerState();
        }
        else
        {
            m_fOriginHorizontalValue = originValue;
            m_fCurHorizontalValue = targetValue;
            _fCurDuringTime = 0;
        }
        // Setting this starts TweenMove from Update when a lerp was requested, and stops it
        // otherwise.
        m_bIsTweenNow = lerpMove;
    }

    /// <summary>
    /// destroy the game icons according to the game id list
    /// </summary>
    private void DestroyForbiddenGameIcon() 
    {
        // A null or empty list returns before any icon is destroyed, so all icons stay.
        if (LMMonoSingleton<LoginManager>.GetInstance().GameIds == null || LMMonoSingleton<LoginManager>.GetInstance().GameIds.Length == 0)
        {
            return;
        }

        InfiniteLoopViewItem[] loopViewItems = GetComponentsInChildren<InfiniteLoopViewItem>();
        if (loopViewItems != null)
        {
            bool keep = false;
            for (int i = 0; i < loopViewItems.Length; ++i)
            {
                // Item "17" stays only if one of ids 17 to 21 is in the game list. Otherwise
                // it is destroyed.
                if (loopViewItems[i].gameObject.name == "17")
                {
                    keep = false;
                    for (int iGameIdIndex = 0; iGameIdIndex < LMMonoSingleton<LoginManager>.GetInstance().GameIds.Length; ++iGameIdIndex)
                    {
                        if (LMMonoSingleton<LoginManager>.GetInstance().GameIds[iGameIdIndex] == 17 
                            || LMMonoSingleton<LoginManager>.GetInstance().GameIds[iGameIdIndex] == 18
                            || LMMonoSingleton<LoginManager>.GetInstance().GameIds[iGameIdIndex] == 19
                            || LMMonoSingleton<LoginManager>.GetInstance().GameIds[iGameIdIndex] == 20
                            || LMMonoSingleton<LoginManager>.GetInstance().GameIds[iGameIdIndex] == 21)
                        {
                            keep = true;
                            break;
                        }
                    }
                }
                else if (loopViewItems[i].gameObject.name != "4"
                    && loopViewItems[i].gameObject.name != "5"
                    && loopViewItems[i].gameObject.name != "6"
                    && loopViewItems[i].gameObject.name != "7"
                    && !loopViewItems[i].gameObject.name.EndsWith("_dontdestroy"))
                {
                    keep = false;
                    for (int iGameIdIndex = 0; iGameIdIndex < LMMonoSingleton<LoginManager>.GetInstance().GameIds.Length; ++iGameIdIndex)
                    {
                        if (LMMonoSingleton<LoginManager>.GetInstance().GameIds[iGameIdIndex].ToString().Equals(loopViewItems[i].gameObject.name))
                        {
                            keep = true;
                            break;
                        }
                    }
                }
                else
                {
                    // Names "4" to "7" and any name ending in "_dontdestroy" always stay, whatever
                    // the game list holds.
                    keep = true;//大厅预置子页签,不销毁
                }

                // An item is destroyed only when its id was not found in the game list (or, for
                // item "17", none of ids 17 to 21 was).
                if (!keep)
                {
                    GameObject.Destroy(loopViewItems[i].gameObject);
                }
            }
        }
    }

    /// <summary>
    /// the horizontal index compare function
    /// </summary>
    private static int ResortSortingFunc(InfiniteLoopViewItem a, InfiniteLoopViewItem b)
    {
        Vector3 aPosition = a.transform.localPosition;
        return aPosition.x.CompareTo(b.transform.localPosition.x);
    }

    /// <summary>
    /// 是否允许点击图标的判断逻辑
    /// </summary>
    /// <param name="btnObjName"></param>
    bool ProcessOnTouchGameBtn(string btnObjName)
    {
        bool isCanBeTouched = true;
        // A click is refused only when a locked game exists and the clicked name is different from
        // it. Clicking the locked game itself goes through.
        if (!string.IsNullOrEmpty(LMMonoSingleton<LobbyManager>.GetInstance().GetLockedGameKind())
            && btnObjName.CompareTo(LMMonoSingleton<LobbyManager>.GetInstance().GetLockedGameKind()) != 0)
        {
            string noticeMsg = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKeys.KEY_STILL_AT_GAME);
            noticeMsg = noticeMsg.Replace("{GAMENAME}", GameNameUtil.GetGameName(LMMonoSingleton<LobbyManager>.GetInstance().GetLockedGameKind()));
            GameManager.ShowMessageTips(noticeMsg, GameManager.MessageType.enType_Box, string.Empty);
            isCanBeTouched = false;
        }
        return isCanBeTouched;
    }

    /// <summary>
    /// the left button pressed
    /// </summary>
    protected virtual void OnLeftBtnPressed()
    {
        if (!_bCanChangeItemStatus)
        {
            return;
        }
        int diffIndex = _curItem.GetIndex() - 1;
        if (diffIndex < 0)
        {
            diffIndex = m_ItemLst.Count - 1;
        }
        PerformCurItemChanged(m_ItemLst[diffIndex]);
    }

    /// <summary>
    /// update the item's position
    /// </summary>
    /// <param name="curValue"></param>
    internal virtual void SetItems(float curValue)
    {   
        for (int i = 0; i < m_ItemLst.Count; i++)
        {
            float posX = GetPosValue(curValue, m_ItemLst[i].GetPosX());
            float scaleValue = GetScaleValue(curValue, m_ItemLst[i].GetPosX());
            float depthValue = GetDepthValue(curValue, m_ItemLst[i].GetPosX());
            if (m_enSliderFace == enSliderFace.Horizontal)
            {
                // The cross axis stays fixed, and the curve-derived value moves the item along the
                // scroll axis.
                m_ItemLst[i].Set(posX, m_fYFixedValue, scaleValue, depthValue, m_ItemLst.Count);
            }
            else
            {
                m_ItemLst[i].Set(m_fXFixedValue, posX, scaleValue, depthValue, m_ItemLst.Count);
            }
        }
    }

    /// <summary>
    /// computer the two holder's index diff,it is absloute value
    /// </summary>
    /// <param name="a">one holder</param>
    /// <param name="b">another holder</param>
    /// <returns></returns>
    protected virtual int Compute(InfiniteLoopViewItem a, InfiniteLoopViewItem b)
    {
        ReSortItemArr();
        // Both indices come from the position-sorted list, so they are 0 or more and the Abs calls
        // on them change nothing.
        int diff = Mathf.Abs(b.GetOriginIndex()) - Mathf.Abs(a.GetOriginIndex());
        return Mathf.Abs(diff);
    }
    /// <summary>
    /// get the scale value by giving global value and position value
    /// </summary>
    /// <param name="curValue">global value</param>
    /// <param name="positionValue">position value</param>
    /// <returns></returns>
    protected float GetScaleValue(float curValue, float positionValue)
    {
        return m_ScaleCurve.Evaluate(curValue + positionValue);
    }

    /// <summary>
    /// the drag ,peform the view move 
    /// </summary>
    /// <param name="vecDelta">vector value</param>
    internal virtual void OnItemListDrag(Vector2 vecDelta)
    {
        float delta = 0;
        if (m_enSliderFace == enSliderFace.Horizontal)
        {
            delta = vecDelta.x;
        }
        else
        {
            delta = vecDelta.y;
        }
        if (Mathf.Abs(delta) > 0)
        {
            // A drag moves by the pixel delta times the per-item factor times the move factor.
            // With 5 items, a 100 px drag moves the value by 100 * 0.2 * 0.005 = 0.1.
            m_fCurHorizontalValue += delta * _fFactor * m_fMoveFactor;
            // Applied at once without a tween. The origin argument is ignored when there is no
            // tween.
            LerpValue(0, m_fCurHorizontalValue); 
        }
    }
    /// <summary>
    /// get the position value by giving global value and position value
    /// </summary>
    /// <param name="curValue">global value</param>
    /// <param name="positionValue">position value</param>
    /// <returns></returns>
    protected float GetPosValue(float curValue, float positionValue)
    {
        return m_PositionCurve.Evaluate(curValue + positionValue) * _fTotalHorizontalWIdth;
    }

    /// <summary>
    /// initialize the scroll ,invoke by gameobject
    /// </summary>
    void Start()
    {
        DestroyForbiddenGameIcon();
        // Deferred so that objects destroyed in DestroyForbiddenGameIcon are gone before the
        // children are gathered.
        Invoke("Init", 0.01f);
    }

    /// <summary>
    /// initialize the scroll ,invoke by gameobject
    /// </summary>
    internal virtual void Init()
    {
        //find all the item for scroll
        m_ItemLst.Clear();
        // Runs after DestroyForbiddenGameIcon's Destroy calls have taken effect, because Init is
        // deferred by Invoke. Otherwise the destroyed icons would still be collected here.
        m_ItemLst.AddRange(GetComponentsInChildren<InfiniteLoopViewItem>());
        if (m_ItemLst.Count > 0)
        {
            // Overwrites m_iStartIndex with the event game's index when there is one; otherwise
            // the inspector's start index stays.
            SetGameIconPriority();
        }
        int count = m_ItemLst.Count;
        if (count <= 0)
        {
            return;
        }
        //compute the factor
        _fFactor = Mathf.RoundToInt( 1 * 1.0f/ count * 10000)  * 0.0001f;
        //initialize the current index
        _iCurIndex = count / 2;
        // With an even count the center goes to the lower of the two middle slots. For 4 items it
        // is slot 1, not slot 2.
        if (count % 2 == 0)
        {
            _iCurIndex = count / 2 - 1;
        }
        //initialize the logic item
        int curIndex = 0;
        // Walks the list backwards, so the last item gets offset +_iCurIndex*_fFactor and the
        // first gets the lowest. With 5 items and _iCurIndex 2, the offsets from the last item
        // down are 0.4, 0.2, 0, -0.2 and -0.4.
        for (int i = count - 1; i >= 0; i--)
        {
            m_ItemLst[i].SetIndex(i);
            m_ItemLst[i].SetOriginPos(_fFactor * (_iCurIndex - curIndex));
            m_ItemLst[i].SetBtnLock(false);
            m_ItemLst[i].InitBtnCallback(this);
            curIndex++;
        }
        // Keeps the start index inside the list whether it was set in the inspector or by the
        // event lookup.
        m_iStartIndex = Mathf.Clamp(m_iStartIndex, 0, m_ItemLst.Count - 1);
        m_ItemSortedLst = new List<InfiniteLoopViewItem>(m_ItemLst.ToArray());
        if (m_enSliderFace == enSliderFace.Horizontal)
            _fTotalHorizontalWIdth = m_fXIntervalWidth * count;
        else
            _fTotalHorizontalWIdth = m_fYIntervalWidth * count;
        //record the new _curItem
        _curItem = m_ItemLst[m_iStartIndex];
        // Chooses the global value that puts the start item at curve input 0.5. That is where the
        // default position curve crosses zero and the scale curve peaks.
        m_fCurHorizontalValue = 0.5f - _curItem.GetPosX();
        LerpValue(0, m_fCurHorizontalValue, false);
        //listen the left and right button
        if (m_LeftButton)
        {
            m_LeftButton.onClick.AddListener(OnLeftBtnPressed);
        }
        if (m_RightButton)
        {
            m_RightButton.onClick.AddListener(OnRightBtnPressed);
        }
    }

    /// <summary>
    /// resort the index when total count is odd or Even
    /// </summary>
    protected virtual void ReSortItemArr()
    {
        if (m_enSliderFace == enSliderFace.Horizontal)
        {
            m_ItemSortedLst.Sort(ResortSortingFunc);
        }
        else
        {
            // The vertical layout sorts by y, matching the axis that SetItems moves items along.
            m_ItemSortedLst.Sort(VResortSortingFunc);
        }
        //update the index
        for (int i = 0; i < m_ItemSortedLst.Count; i++)
        {
            m_ItemSortedLst[i].SetOriginIndex(i);
        }
    }
    /// <summary>
    /// each frame ,update the UI
    /// </summary>
    private void Update()
    {
        if (m_bIsTweenNow)
        {
            TweenMove();
        }
    }

    /// <summary>
    /// set all items is normal button state, the current item is locked
    /// </summary>
    private void SetTriggerState()
    {
        if (m_ItemLst == null)
        {
            return;
        }
        for (int i = 0; i < m_ItemLst.Count; i++)
        {
            m_ItemLst[i].SetBtnLock(false);
        }
        if (_curItem != null)
        {
            _curItem.SetBtnLock(true);
        }
    }

    /// <summary>
    /// the vertical sort function
    /// </summary>
    private static int VResortSortingFunc(InfiniteLoopViewItem a, InfiniteLoopViewItem b)
    {
        Vector3 aPosition = a.transform.localPosition;
        return aPosition.y.CompareTo(b.transform.localPosition.y);
    }
    /// <summary>
    /// trigger Item
    /// </summary>
    internal virtual void TriggerOneItem()
    {
        int index = 0;
        // Fractional part of the global value, keeping its sign. For -1.3 it is -0.3.
        float value = m_fCurHorizontalValue - (int)m_fCurHorizontalValue;
        float minDiff = float.MaxValue;
        // Reference point of 0.5 with the same sign as the global value, so that negative values
        // snap the same way as positive ones.
        float standardValue = 0.5f * (m_fCurHorizontalValue < 0 ? -1 : 1);
        for (int i = 0; i < m_ItemLst.Count; i++)
        {
            // Chooses the item whose center offset best matches the current fraction.
            float diff = Mathf.Abs(Mathf.Abs(value) - Mathf.Abs(standardValue - m_ItemLst[i].GetPosX()));
            if (diff < minDiff)
            {
                index = i;
                minDiff = diff;
            }
        }
        m_fOriginHorizontalValue = m_fCurHorizontalValue;
        // Keeps the whole turns already scrolled and snaps the fraction onto the chosen item.
        float newValue = (int)m_fCurHorizontalValue + (standardValue - m_ItemLst[index].GetPosX());
        _preItem = _curItem;
        _curItem = m_ItemLst[index];
        LerpValue(m_fOriginHorizontalValue, newValue, true);
        // Set after LerpValue, so the buttons stay blocked until the snap tween ends.
        _bCanChangeItemStatus = false;
    }

    /// <summary>
    /// get the depth value by giving global value and position value
    /// </summary>
    /// <param name="curValue">global value</param>
    /// <param name="positionValue">position value</param>
    /// <returns></returns>
    protected float GetDepthValue(float curValue, float positionValue)
    {
        return m_DepthCurve.Evaluate(curValue + positionValue);
    }
}
