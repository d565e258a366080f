using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The login page: the account and password to log in with.
/// </summary>
public class UILoginPage : MonoBehaviour
{
	private static UILoginPage mInstance;

	[SerializeField]
	private Text mAccountText;

	[SerializeField]
	private Text mPasswordText;

	private void Awake()
	{
		mInstance = this;
	}

	/// <summary>
	/// The login page.
	/// </summary>
	public static UILoginPage GetInstance()
	{
		return mInstance;
	}

	/// <summary>
	/// Shows the account and password to log in with.
	/// </summary>
	public void SetAccount(string account, string password)
	{
		this.mAccountText.text = account;
		this.mPasswordText.text = password;
	}

	/// <summary>
	/// Logs in with the account shown, which enters the lobby.
	/// </summary>
	public void Login()
	{
		LMMonoSingleton<LoginManager>.GetInstance().LoginAccount(this.mAccountText.text, this.mPasswordText.text, false);
	}
}
