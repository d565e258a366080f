using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message box: a title, a text, OK and, for an OK/cancel box, cancel. Either button closes
/// the box and tells the callback which one was pressed.
/// </summary>
public class UIMessageBoxPage : MonoBehaviour
{
	[SerializeField]
	private Text mTitleText;

	[SerializeField]
	private Text mContentText;

	[SerializeField]
	private Button mOkButton;

	[SerializeField]
	private Button mCancelButton;

	private MessageBoxCallback mCallback;

	private void Awake()
	{
		this.mOkButton.onClick.AddListener(() => this.OnButtonClick(UIEventType.enUIEventType_OK));
		this.mCancelButton.onClick.AddListener(() => this.OnButtonClick(UIEventType.enUIEventType_CANCEL));
	}

	public void InitMessageBox(MessageBoxType type, string title, string text, MessageBoxCallback callback)
	{
		this.mTitleText.text = title;
		// The phrases mark their line breaks with <br>, as the labels read them.
		this.mContentText.text = text == null ? string.Empty : text.Replace("<br>", "\n");
		this.mCancelButton.gameObject.SetActive(type == MessageBoxType.enMessageBoxType_OK_CACNEL);
		this.mCallback = callback;
	}

	private void OnButtonClick(UIEventType eventType)
	{
		UIManager.Close(UIManager.GetMessageBoxPanelName());
		MessageBoxCallback callback = this.mCallback;
		this.mCallback = null;
		if (callback != null)
		{
			callback(eventType);
		}
	}
}
