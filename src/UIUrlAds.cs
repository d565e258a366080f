using UnityEngine;

/// <summary>
/// The page of an ad from the server.
/// </summary>
public class UIUrlAds : MonoBehaviour
{
	public string mUrl;

	/// <summary>
	/// Shows the ad at the address.
	/// </summary>
	public void ShowAd(string url)
	{
		this.mUrl = url;
	}
}
