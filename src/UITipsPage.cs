using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short tip that closes itself.
/// </summary>
public class UITipsPage : MonoBehaviour
{
	[SerializeField]
	private Text mTipsText;

	/// <summary>
	/// Shows the tip for the given seconds.
	/// </summary>
	public void ShowTips(string tips, float time)
	{
		this.mTipsText.text = tips;
		base.CancelInvoke("Close");
		base.Invoke("Close", time);
	}

	private void Close()
	{
		UIManager.Close(UIManager.GetTipsPanelName());
	}
}
