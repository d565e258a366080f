/*
 * Switches the game screen between a horizontal and a vertical layout by moving its UI elements
 * onto matching target transforms kept under two layout roots. A button click or a call to
 * UIPositionChange completes any running tweens, records the new type, moves the top, middle and
 * bottom groups in turn, then notifies onWhirlEvent. Each move animates position and rotation with
 * DOTween while size and scale snap at once. Every tween is stored in tweenerLst so a later change
 * or a re-enable can finish it. The jackpot text column is rearranged separately, in local space,
 * from a fixed anchor and the size of one text box.
 */
using System.Collections.Generic;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game6
{
    public class UIGame6PositionChange : LMMonoSingleton<UIGame6PositionChange>
    {
        //jackpot文字框默认的坐标     
        private const int FIRST_JACKPOT_TEXT_POSITION_X = -156;//竖屏x位置
        private const int FIRST_JACKPOT_TEXT_POSITION_Y = 95;//横屏y位置

        /// <summary>
        /// Duration of every move and rotate tween; DotweenTime exposes it so listeners can time
        /// their own work against the layout change.
        /// </summary>
        private const float TIME_DOTWEEN = 0.5f;//补间动画时间
        /// <summary>
        /// Fired by UIPositionChange right after the new tweens are started, not when they finish.
        /// </summary>
        public delegate void HandleUIWhirlDelegate();//UI窗口大小变化事件委托

        /// <summary>
        /// curPositionType starts at HorizontalScreen (0), so a first request for HorizontalScreen
        /// returns early without moving anything.
        /// </summary>
        public enum enPositionType
        {
            HorizontalScreen = 0, //横屏
            VerticalScreen = 1, //竖屏
        }

        [SerializeField]
        private Button mChangeButton; //竖屏按钮
        /// <summary>
        /// Both layout roots are read by child index: child 0 holds the top targets, 1 the mid
        /// targets and 2 the bottom targets, and each group lists its targets in a fixed order.
        /// </summary>
        [SerializeField]
        private Transform mHorizontalTf;//横屏父节点
        [SerializeField]
        private Transform mVerticalTf;//竖屏父节点
        /// <summary>
        /// UI窗口大小变化处理事件
        /// </summary>
        public HandleUIWhirlDelegate onWhirlEvent;
        //动画列表
        private List<Tweener> tweenerLst = new List<Tweener>();
        //当前位置类型
        enPositionType curPositionType;

        /// <summary>
        /// 当前位置类型
        /// </summary>
        public enPositionType CurPositionType
        {
            get
            {
                return curPositionType;
            }
        }

        void OnEnable()
        {
            mChangeButton.onClick.AddListener(HandleChangeButtonClick);
            // Completing leftover tweens on enable makes elements land on the last requested
            // layout instead of staying mid-move.
            StopTween();
        }

        void OnDisable()
        {
            mChangeButton.onClick.RemoveListener(HandleChangeButtonClick);
        }

        void HandleChangeButtonClick()
        {
            if (curPositionType == enPositionType.VerticalScreen)
            {
                UIPositionChange(enPositionType.HorizontalScreen);
            }
            else
            {
                UIPositionChange(enPositionType.VerticalScreen);
            }
        }
      

        /// <summary>
        /// ui位移方法
        /// </summary>
        /// <param name="path">需要移动ui路径</param>
        /// <param name="targetTf">目标坐标</param>
        void DoPositionChange(string path, Transform targetTf)
        {
            // The path is relative to this object, and an element missing from the hierarchy is
            // skipped without any error.
            Transform curTf = transform.Find(path);
            // When the element is found, position and rotation animate over TIME_DOTWEEN and each
            // OnComplete writes the exact target value, while size and scale snap at once.
            if (curTf == null)
            {
                return;
            }
            //巡航移动
            tweenerLst.Add(curTf.DOMove(targetTf.position, TIME_DOTWEEN)
                                     .OnComplete(() => curTf.position = targetTf.position));
            //角度旋转
            tweenerLst.Add(curTf.DORotate(targetTf.rotation.eulerAngles, TIME_DOTWEEN)
                                    .OnComplete(() => curTf.rotation = targetTf.rotation));
            //更改宽高
            curTf.GetComponent<RectTransform>().sizeDelta = targetTf.GetComponent<RectTransform>().sizeDelta;

            //UI组件缩放到目标比例
            curTf.localScale = targetTf.localScale;
        }       

        /// <summary>
        /// ui本地位移方法
        /// </summary>
        /// <param name="curTf">需要移动的ui</param>
        /// <param name="targetPosition">目标本地坐标</param>
        void DoLocalPositionChange(Transform curTf, Vector3 targetPosition)
        {            
            //巡航移动
            tweenerLst.Add(curTf.DOLocalMove(targetPosition, TIME_DOTWEEN)
                                     .OnComplete(() => curTf.localPosition = targetPosition));            
        }

		/// <summary>
		/// 下排ui位置变化
		/// </summary>
		void UIDownPositionChange(Transform targetTf)
		{			
			// Bottom targets are matched to the hierarchy by index 0 to 7 in the order below, so
			// reordering children under the layout root changes which element goes where.
			Transform downTf = targetTf.GetChild(2);
			//下排右侧按钮栏目-降级按钮
			DoPositionChange("Down/DoubleButton", downTf.GetChild(0));
			//下排右侧按钮栏目-兑换按钮
			DoPositionChange("Down/CoinButton", downTf.GetChild(1));
			//下排中部栏目-底背景
			DoPositionChange("Down/DownBar/DownBg", downTf.GetChild(2));
			//下排中部栏目-房间ID显示
			DoPositionChange("Down/DownBar/RoomIdText", downTf.GetChild(3));
			//下排中部栏目-姓名显示
			DoPositionChange("Down/DownBar/PlayerNameText", downTf.GetChild(4));
			//下排中部栏目-金额显示
			DoPositionChange("Down/DownBar/CashText", downTf.GetChild(5));
			//下排中部栏目-房间唯一编号显示
			DoPositionChange("Down/DownBar/RoomUniqueIdText", downTf.GetChild(6));
			//下排左侧按钮栏目-游戏规则
			DoPositionChange("Down/GameButton", downTf.GetChild(7));
		}

	
		/// <summary>
		/// 中排ui位置变化
		/// </summary>
		void UIMidPositionChange(Transform targetTf)
		{
			// The jackpot column is rearranged between the JackpotText box move and the card area
			// move; it reads curPositionType, which UIPositionChange has already switched to the
			// new layout.
			Transform midTf = targetTf.GetChild(1);
			//中排-下注数
			DoPositionChange("Mid/BetAndJackpotText/BetText", midTf.GetChild(0));            
			//中排-JP库
            DoPositionChange("Mid/BetAndJackpotText/JackpotText", midTf.GetChild(1));
            //重置jackpot文字框列
			ResetJackpotTextColumn();
			//中排-牌显示区域
			DoPositionChange("Mid/Center", midTf.GetChild(2));
		}

		/// <summary>
		/// 重置jackpot列
		/// </summary>
		void ResetJackpotTextColumn()
		{
			// Expects JackpotText to have at least ten children; the size of child 0 serves as the
			// cell size for the whole column.
			Transform jackpotTf = transform.Find("Mid/BetAndJackpotText/JackpotText");
			Vector2 textSize = jackpotTf.GetChild(0).GetComponent<RectTransform>().sizeDelta;
			Vector3 targetPosition;
			//方框高比宽大
			if (curPositionType == enPositionType.VerticalScreen)
			{
				// Vertical: child 5 sits five cell heights below the anchor. With a 120×30 cell it
				// goes to (-156, -55), and children 6 to 9 follow at y -85, -115, -145 and -175.
				targetPosition = new Vector3(FIRST_JACKPOT_TEXT_POSITION_X, FIRST_JACKPOT_TEXT_POSITION_Y - textSize.y * 5);

			}
			else//方框宽比高大
			{
				// Horizontal: child 5 sits one cell width right of the anchor, e.g. (-36, 95) for
				// a 120-wide cell, and children 6 to 9 stack below it in steps of one cell height.
				targetPosition = new Vector3(FIRST_JACKPOT_TEXT_POSITION_X + textSize.x, FIRST_JACKPOT_TEXT_POSITION_Y);
			}
            //文字依次做动画
            DoLocalPositionChange(jackpotTf.GetChild(5), targetPosition);
            // Only children 5 to 9 are moved here; children 0 to 4 keep their local positions.
            for (int i = 6; i < 10; i++)
			{ 
                int t = i;
                DoLocalPositionChange(jackpotTf.GetChild(t), targetPosition - new Vector3(0, textSize.y * (t - 5)));
			}
        }

        /// <summary>
        /// UI位置变化
        /// </summary>
        /// <param name="positionType">位置类型</param>
        public void UIPositionChange(enPositionType positionType)
        {
            //状态不变直接返回
            if (positionType == curPositionType)
            {
                return;
            }
            // Running tweens are completed before the state changes, so a quick second click
            // starts from the previous target rather than from an in-between pose.
            StopTween();
            Transform targetTf = null;
            curPositionType = positionType;            
            switch (positionType)
            {
                case enPositionType.HorizontalScreen:                    
                    targetTf = mHorizontalTf;                    
                   break;
                case enPositionType.VerticalScreen:                    
                    targetTf = mVerticalTf;
                    break;
                default:
                    targetTf = mHorizontalTf;
                    // An unknown value falls back to the horizontal layout and logs an error, but
                    // curPositionType keeps the unknown value.
                    Debug.LogError("positon change error! cur position tye is " + positionType);
                    break;
            }
            // Among the groups, only the mid group depends on running after curPositionType is
            // updated, because of its jackpot column.
            UITopPositionChange(targetTf);
            UIMidPositionChange(targetTf);
            UIDownPositionChange(targetTf);
           
            // Listeners run in the same frame the tweens start; they can use DotweenTime to wait
            // for the move to finish.
            if (onWhirlEvent != null)
            {
                onWhirlEvent();
            }
        }

		//顶部ui位置变化
		void UITopPositionChange(Transform targetTf)
		{			
			Transform topTf = targetTf.GetChild(0);
			//上栏-游戏logo
			DoPositionChange("Top", topTf.GetChild(0));
			//上栏靠左icon
			DoPositionChange("Top/Broadcast/Icon", topTf.GetChild(1));
		}

        /// <summary>
        /// 停掉所有动画
        /// </summary>
        void StopTween()
        {
            // Kill(true) completes each tween first, which also runs its OnComplete and snaps the
            // element to its target before the list is emptied.
            if (tweenerLst.Count > 0)
            {
                for (int i = 0; i < tweenerLst.Count; i++)
                {
                    tweenerLst[i].Kill(true);
                }
                tweenerLst.Clear();
            }
        }


        /// <summary>
        /// dotween移动时间
        /// </summary>
        public float DotweenTime { get { return TIME_DOTWEEN; } }

        void Start()
        {
        }      

        private void OnDestroy()
        {
            // Drops the serialized references and the listeners held by the singleton; the button
            // listener was already removed in OnDisable.
            mChangeButton = null;
            mHorizontalTf = null;
            mVerticalTf = null;
            onWhirlEvent = null;
        }
    }
}
