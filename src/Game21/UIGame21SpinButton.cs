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
	public enum ButtonState
	{
		Defalut,
		CanNotClick,
		StopScroll,
		StopSettlement
	}

	/// <summary>
	/// The press status: Default, or LongStatus while auto spinning.
	/// </summary>
	public enum PressStatus
	{
		Default,
		LongStatus
	}

	/// <summary>
	/// The seconds a press is held to become a long press.
	/// </summary>
	private const float LONG_PRESS_TIME = 1f;

	/// <summary>
	/// The button's look for each ButtonState.
	/// </summary>
	[SerializeField]
	private GameObject[] m_StateObjects;

	/// <summary>
	/// Shown while auto spinning.
	/// </summary>
	[SerializeField]
	private GameObject m_AutoMark;

	public event Action onSortClick;

	public event Action<PressStatus> onLongClick;

	private ButtonState mState;

	private PressStatus mPressStatus;

	private bool mIsDown;

	private bool mIsLongPress;

	private float mDownTime;

	public void Init()
	{
		this.mIsDown = false;
		this.SetPressStatus(PressStatus.Default);
		this.SetState(ButtonState.Defalut);
	}

	/// <summary>
	/// Sets the state the button shows.
	/// </summary>
	public void SetState(ButtonState state)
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
	public ButtonState GetState()
	{
		return this.mState;
	}

	/// <summary>
	/// The press status.
	/// </summary>
	public PressStatus GetPressStatus()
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
		if (this.mPressStatus == PressStatus.LongStatus)
		{
			// A press during the auto spin stops it.
			this.SetPressStatus(PressStatus.Default);
			if (this.onLongClick != null)
			{
				this.onLongClick(PressStatus.Default);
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
		if (this.mIsDown && !this.mIsLongPress && this.mPressStatus != PressStatus.LongStatus && this.mState == ButtonState.Defalut && Time.time - this.mDownTime >= LONG_PRESS_TIME)
		{
			this.mIsLongPress = true;
			this.SetPressStatus(PressStatus.LongStatus);
			if (this.onLongClick != null)
			{
				this.onLongClick(PressStatus.LongStatus);
			}
		}
	}

	private void SetPressStatus(PressStatus status)
	{
		this.mPressStatus = status;
		this.m_AutoMark.SetActive(status == PressStatus.LongStatus);
	}
}
