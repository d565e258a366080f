/*
 * Prepares the login screen when it starts. It hands the lobby and game music clips to
 * LoginManager and turns off background music when the saved music setting is 0. It then reads the
 * first IP entry from the JSON config. A non-empty IP marks the screen as test mode and points
 * Boot at that IP and port. A missing or empty IP clears the label and calls
 * NetworkManager.OnCallBackEventClick.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;

public class UILogin : MonoBehaviour
{
    #region Public & Private Fields
    [SerializeField]
    private Text showTestWord;

    [SerializeField]
    private AudioClip mLobbyBGMClip;

    [SerializeField]
    private AudioClip mGameBGMClip;
    #endregion

    #region Unity Event Functions
    // Use this for initialization

    void Start()
    {
        LoginManager.GetInstance().SetAudioClips(mLobbyBGMClip, mGameBGMClip);
        // A missing key also yields 0, so music starts muted until a non-zero setting has been
        // saved.
        int musicSetting = PlayerPrefs.GetInt(KeyWord.CONFIG_MUSIC_KEY, 0);
        if (musicSetting == 0)
        {
            SoundManager.GetInstance().SetAudioCategory(EAudioType.kBGM, false);
        }
        // ConfigIP runs after the audio setup and depends on GameManager already holding the JSON
        // config.
        ConfigIP();
    }
    #endregion

    #region Private & Protected Methods
    private void ConfigIP()
    {
        JsonConfigData jsonData = GameManager.GetInstance().GetJsonData();
        // With no config, or an empty ip_data list, the method does nothing: no label text and no
        // login buttons are shown.
        if (jsonData != null)
        {
            List<IPData> ip_data = jsonData.ip_data;
            if (ip_data != null && ip_data.Count > 0)
            {
                // Only the first entry is consulted; any later entries are ignored.
                IPData ipData = ip_data[0];
                if (ipData.ip != null && ipData.ip != string.Empty)
                {
                    showTestWord.text = "Test Mode";
                }
                else
                {
                    showTestWord.text = string.Empty;
                }
                // The login button UI is shown in both branches, before the connection step runs.
                UIManager.Show(UIManager.UI_LOGIN_BTN, false);
                if (ipData.ip == null || ipData.ip == string.Empty)
                {
                    NetworkManager.OnCallBackEventClick();
                }
                else
                {
                    Boot.GetInstance().SetPlatform(ipData.ip, ipData.port);
                }
            }
        }
    }

    /// <summary>
    /// Same steps as ConfigIP: label text, login button UI, then either the event-click call or
    /// Boot.SetPlatform with the first entry's IP and port.
    /// </summary>
    private void ConfigIP1()
    {
        JsonConfigData jsonData = GameManager.GetInstance().GetJsonData();
        if (jsonData != null)
        {
            List<IPData> ip_data = jsonData.ip_data;
            if (ip_data != null && ip_data.Count > 0)
            {
                IPData ipData = ip_data[0];
                if (ipData.ip != null && ipData.ip != string.Empty)
                {
                    showTestWord.text = "Test Mode";
                }
                else
                {
                    showTestWord.text = string.Empty;
                }
                UIManager.Show(UIManager.UI_LOGIN_BTN, false);
                if (ipData.ip == null || ipData.ip == string.Empty)
                {
                    NetworkManager.OnCallBackEventClick();
                }
                else
                {
                    Boot.GetInstance().SetPlatform(ipData.ip, ipData.port);
                }
            }
        }
    }

    /// <summary>
    /// Same startup sequence as Start.
    /// </summary>
    void Start1()
    {
        LoginManager.GetInstance().SetAudioClips(mLobbyBGMClip, mGameBGMClip);
        int musicSetting = PlayerPrefs.GetInt(KeyWord.CONFIG_MUSIC_KEY, 0);
        if (musicSetting == 0)
        {
            SoundManager.GetInstance().SetAudioCategory(EAudioType.kBGM, false);
        }
        ConfigIP();
    }
    #endregion
}
