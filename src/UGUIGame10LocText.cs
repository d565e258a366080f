/*
 * Fills the attached Text component with a localized string from LocManager, refreshing on enable,
 * on start, or when a caller sets a new ID or type.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIGame10LocText : MonoBehaviour
{
    public int locID;

    public LocType locType;

    public void UpdateLocText()
    {
        string loc = string.Empty;
        // A positive locID takes precedence; zero or negative falls back to the locType field.
        if (locID > 0)
        {
            loc = LMMonoSingleton<LocManager>.GetInstance().GetString((LocType)locID);
        }
        else
        {
            loc = LMMonoSingleton<LocManager>.GetInstance().GetString(locType);
        }

        // A null or empty lookup clears the text; otherwise each "<br>" becomes a newline.
        if (loc != null && loc.Length > 0)
        {
            GetComponent<Text>().text = loc.Replace("<br>", "\n");
        }
        else
        {
            GetComponent<Text>().text = string.Empty;
        }
    }
    void OnEnable()
    {
        UpdateLocText();
    }
    void Start()
    {
        UpdateLocText();
    }
    public void UpdateLocTextByLocId(int idx)
    {
        locID = idx;
        UpdateLocText();
    }
    public void UpdateLocTextByLocType(LocType type)
    {
        // The type is stored in locID rather than locType, so it only takes effect if its integer
        // value is positive.
        locID = (int)type;
        UpdateLocText();
    }
}
