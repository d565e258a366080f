/*
 * Shows a localized string in the Text component on the same object, fetched from the LocManager
 * singleton. Refresh and ApplyText pick the key the same way: a positive locID wins, otherwise
 * locType is used. The string is fetched again on enable, on an OnLocalize message and whenever a
 * setter changes locID. Before assignment, "<br>" becomes a newline and "{CM}" becomes a comma,
 * and a null or empty result blanks the Text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game19 {
public class UGUIGame19LocText : MonoBehaviour {
	public void ApplyText() {
		string text = string.Empty;
		// For example, locID 5 is looked up as key 5, while locID 0 falls back to locType.
		if (this.locID > 0) {
			text = LMMonoSingleton<LocManager>.GetInstance().GetString((Game19TextKey) this.locID);
		} else {
			text = LMMonoSingleton<LocManager>.GetInstance().GetString(this.locType);
		}
		if (text != null && text.Length > 0) {
			text = text.Replace("<br>", "\n");
			text = text.Replace("{CM}", ",");
			if (base.GetComponent<Text>() != null) {
				base.GetComponent<Text>().text = text;
				return;
			}
			// When a string was found but there is no Text component, only the object name is
			// logged.
			UnityEngine.Debug.Log("-------------loc error---------" + base.gameObject.name);
			return;
		} else if (base.GetComponent<Text>() != null) {
			base.GetComponent<Text>().text = string.Empty;
		}
	}

	private void Start() {
	}

	private void OnEnable() {
		this.Refresh();
	}

	private void OnLocalize() {
		this.Refresh();
	}

	public void SetLocId(Game19TextKey new_id) {
		this.locID = ( int ) new_id;
		this.Refresh();
	}

	private void Noop() {
	}

	public void Refresh() {

		string text = string.Empty;
		if (this.locID > 0) {
			text = LMMonoSingleton<LocManager>.GetInstance().GetString((Game19TextKey) this.locID);
		} else {
			text = LMMonoSingleton<LocManager>.GetInstance().GetString(this.locType);
		}
		if (text != null && text.Length > 0) {
			text = text.Replace("<br>", "\n");
			text = text.Replace("{CM}", ",");
            if (base.GetComponent<Text>() != null) {
                base.GetComponent<Text>().text = text;
            } else {
                UnityEngine.Debug.Log("-------------loc error---------" + base.gameObject.name);
            }

        } else if (base.GetComponent<Text>() != null) {
            base.GetComponent<Text>().text = string.Empty;
		}
	}

	public void SetLocId(int iTxtLoc) {
		this.locID = iTxtLoc;
		this.Refresh();
	}

	public void SetTextLocId(int iTxtLoc) {
		this.locID = iTxtLoc;
		this.Refresh();
	}

	public void SetTextLocId(Game19TextKey new_id) {
		this.locID = ( int ) new_id;
		this.Refresh();
	}

	/// <summary>
	/// Zero or below selects locType.
	/// </summary>
	public int locID;

	public Game19TextKey locType;
}
}
