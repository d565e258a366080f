/*
 * Fills the Text component on the same object with a localized lobby string from the LocManager
 * singleton. It refreshes on enable, on start, in its refresh and relocalize handlers, and
 * whenever a key is set. Null or empty strings clear the text, and literal <br> tags become
 * newlines.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUILocText : MonoBehaviour
{
	/// <summary>
	/// Positive values take precedence; zero or below falls back to locType.
	/// </summary>
	public int locID;

	public LobbyTextKey locType;
	private void OnEnable()
	{
		this.UpdateText();
	}

	public void ApplyText()
	{
		string text = "";
		if (this.locID > 0)
		{
			// The raw id is cast straight to the enum.
			text = LMMonoSingleton<LocManager>.GetInstance().GetString((LobbyTextKey)this.locID);
		}
		else
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetString(this.locType);
		}
		if (text != null && text.Length > 0)
		{
			base.GetComponent<Text>().text = text.Replace("<br>", "\n");
		}
		else
		{
			base.GetComponent<Text>().text = "";
		}
	}

	public void UpdateText()
	{
		string text = "";
		if (this.locID > 0)
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetString((LobbyTextKey)this.locID);
		}
		else
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetString(this.locType);
		}
		if (text != null && text.Length > 0)
		{
			base.GetComponent<Text>().text = text.Replace("<br>", "\n");
		}
		else
		{
			base.GetComponent<Text>().text = "";
		}
	}

	public void SetLocType(LobbyTextKey type)
	{
		// Storing the enum's integer means a positive value here overrides locType on later
		// refreshes; locType takes the key too, for the zero value.
		this.locType = type;
		this.locID = (int)type;
		this.UpdateText();
	}

	public void SetLocId(int id)
	{
		this.locID = id;
		this.UpdateText();
	}

	private void OnRefresh()
	{
		this.UpdateText();
	}

	private void OnRelocalize()
	{
		this.UpdateText();
	}

	public void AssignLocId(int id)
	{
		this.locID = id;
		this.UpdateText();
	}

	private void Start()
	{
		this.UpdateText();
	}

	public void AssignLocType(LobbyTextKey type)
	{
		// Unlike SetLocType, locType is not updated, so assigning the zero key leaves the previous
		// locType displayed.
		this.locID = (int)type;
		this.UpdateText();
	}
}
