using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Game 21's spin button. A short press asks for one spin; a press held for a second turns the
/// long status (auto spin) on, and the next press turns it off. It shows one look per state.
/// </summary>
public class UIGame21SpinButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	/// <summary>
	/// What the button shows: spin, disabled, or stop while the board drops or settles.
	/// </summary>
	public enum a
	{
		Defalut,
		CanNotClick,
		StopScroll,
		StopSettlement
	}

	/// <summary>
	/// The press status: Default, or LongStatus while auto spinning.
	/// </summary>
	public enum b
	{
		Default,
		LongStatus
	}

	/// <summary>
	/// The seconds a press is held to become a long press.
	/// </summary>
	private const float LONG_PRESS_TIME = 1f;

	/// <summary>
	/// The button's look for each state of a.
	/// </summary>
	[SerializeField]
	private GameObject[] m_StateObjects;

	/// <summary>
	/// Shown while auto spinning.
	/// </summary>
	[SerializeField]
	private GameObject m_AutoMark;

	public event Action onSortClick;

	public event Action<b> onLongClick;

	private a mState;

	private b mPressStatus;

	private bool mIsDown;

	private bool mIsLongPress;

	private float mDownTime;

	public void Init()
	{
		this.mIsDown = false;
		this.SetPressStatus(b.Default);
		this.jrf(a.Defalut);
	}

	/// <summary>
	/// Sets the state the button shows.
	/// </summary>
	public void jrf(a state)
	{
		this.mState = state;
		for (int i = 0; i < this.m_StateObjects.Length; i++)
		{
			this.m_StateObjects[i].SetActive(i == (int)state);
		}
	}

	/// <summary>
	/// The state the button shows.
	/// </summary>
	public a jrb()
	{
		return this.mState;
	}

	/// <summary>
	/// The press status.
	/// </summary>
	public b jrc()
	{
		return this.mPressStatus;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		this.mIsDown = true;
		this.mIsLongPress = false;
		this.mDownTime = Time.time;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (!this.mIsDown)
		{
			return;
		}
		this.mIsDown = false;
		if (this.mIsLongPress)
		{
			return;
		}
		if (this.mPressStatus == b.LongStatus)
		{
			// A press during the auto spin stops it.
			this.SetPressStatus(b.Default);
			if (this.onLongClick != null)
			{
				this.onLongClick(b.Default);
			}
		}
		else if (this.onSortClick != null)
		{
			this.onSortClick();
		}
	}

	private void Update()
	{
		// A long press starts only on a button that may spin.
		if (this.mIsDown && !this.mIsLongPress && this.mPressStatus != b.LongStatus && this.mState == a.Defalut && Time.time - this.mDownTime >= LONG_PRESS_TIME)
		{
			this.mIsLongPress = true;
			this.SetPressStatus(b.LongStatus);
			if (this.onLongClick != null)
			{
				this.onLongClick(b.LongStatus);
			}
		}
	}

	private void SetPressStatus(b status)
	{
		this.mPressStatus = status;
		this.m_AutoMark.SetActive(status == b.LongStatus);
	}
}
