using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One game icon of the InfiniteLoopView carousel, named after its game id. The view places it
/// from its position value; its button and its drags are handed to the view.
/// </summary>
internal class InfiniteLoopViewItem : MonoBehaviour, IDragHandler, IEndDragHandler, IEventSystemHandler
{
	/// <summary>
	/// The icon's button.
	/// </summary>
	[SerializeField]
	private Button m_Btn;

	/// <summary>
	/// The mark shown on a favourite game's icon.
	/// </summary>
	[SerializeField]
	private GameObject m_PriorityMark;

	private InfiniteLoopView _view;

	/// <summary>
	/// the index in the view's item list
	/// </summary>
	private int _iIndex;

	/// <summary>
	/// the index in the list sorted by position
	/// </summary>
	private int _iOriginIndex;

	/// <summary>
	/// the item's offset from the view's horizontal value
	/// </summary>
	private float _fPosX;

	/// <summary>
	/// the item is the current one: a click on it is a click on its game
	/// </summary>
	private bool _bBtnLock;

	internal int GetIndex()
	{
		return this._iIndex;
	}

	internal void SetIndex(int index)
	{
		this._iIndex = index;
	}

	internal int GetOriginIndex()
	{
		return this._iOriginIndex;
	}

	internal void SetOriginIndex(int index)
	{
		this._iOriginIndex = index;
	}

	internal float GetPosX()
	{
		return this._fPosX;
	}

	internal void SetOriginPos(float posX)
	{
		this._fPosX = posX;
	}

	internal void SetBtnLock(bool isLock)
	{
		this._bBtnLock = isLock;
	}

	/// <summary>
	/// Shows or hides the favourite mark.
	/// </summary>
	internal void SetGameIconPriority(bool isPriority)
	{
		this.m_PriorityMark.SetActive(isPriority);
	}

	/// <summary>
	/// Places, scales and orders the item: the higher its depth, the later among its siblings, so
	/// that the centre item is drawn over the others.
	/// </summary>
	internal void Set(float x, float y, float scale, float depth, int count)
	{
		base.transform.localPosition = new Vector3(x, y, 0f);
		base.transform.localScale = new Vector3(scale, scale, 1f);
		base.transform.SetSiblingIndex(Mathf.RoundToInt(depth * count));
	}

	/// <summary>
	/// Hands the button's clicks to the view.
	/// </summary>
	internal void InitBtnCallback(InfiniteLoopView view)
	{
		this._view = view;
		this.m_Btn.onClick.AddListener(this.OnBtnClick);
	}

	/// <summary>
	/// A click on the current item opens its game; on another item it turns the view to it.
	/// </summary>
	private void OnBtnClick()
	{
		if (this._bBtnLock)
		{
			this._view.OnItemListBtnClick(base.gameObject.name);
		}
		else
		{
			this._view.PerformCurItemChanged(this);
		}
	}

	/// <summary>
	/// A drag moves the view at once.
	/// </summary>
	public void OnDrag(PointerEventData eventData)
	{
		this._view.OnItemListDrag(eventData.delta);
	}

	/// <summary>
	/// The release snaps the view to the nearest item.
	/// </summary>
	public void OnEndDrag(PointerEventData eventData)
	{
		this._view.TriggerOneItem();
	}
}
