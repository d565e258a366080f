/*
 * Runs a tutorial page with a back button and a play button. OnEnable wires both click handlers
 * and OnDisable removes them. Back plays the OK sound and closes the page UI. Play plays the menu
 * sound and opens an external tutorial video in the system browser. OnDestroy clears the
 * serialized references. RequestGameList and GetGamelistData walk the game list cached by
 * LoginManager.
 */
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class UITutorialPage : MonoBehaviour
{
    #region Public & Private Fields

    [SerializeField]
    private Button mBackButton;

    [SerializeField]
    private Button mPlayButton;

    [SerializeField]
    private GameObject mRootObj;

    [SerializeField]
    private GameObject mItemPrefab;
    #endregion

    #region Unity Event Functions

    private void init()
    {
    }

    // Use this for initialization

    void Start()
    {
    }

    void OnDestroy()
    {
        // These are cleared after the listeners were already removed in OnDisable, which Unity
        // runs before OnDestroy.
        mBackButton = null;
        mPlayButton = null;
        mRootObj = null;
        mItemPrefab = null;
    }

    private void removeAllLnListener()
    {
        // Removes the same two listeners that OnEnable adds.
        mBackButton.onClick.RemoveListener(OnCallBackEventBack);
        mPlayButton.onClick.RemoveListener(OnCallBackEventPlayVideo);
    }

    void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnCallBackEventBack);
        mPlayButton.onClick.RemoveListener(OnCallBackEventPlayVideo);
    }


    /// <summary>
    /// Same steps as OnCallBackEventBack: OK sound, then closes the page UI.
    /// </summary>
    private void OnCallBackEventBack1()
    {
        Debug.Log("关闭邮件");
        SoundManager.GetInstance().PlaySound(EAudioType.kOK);
        UIManager.Close(UIManager.UI_PAGE);
    }

    private void addAllLnListener()
    {
        // Adds the same listeners as OnEnable.
        mBackButton.onClick.AddListener(OnCallBackEventBack);
        mPlayButton.onClick.AddListener(OnCallBackEventPlayVideo);
    }

    private void OnCallBackEventBack()
    {
        Debug.Log("关闭邮件");
        SoundManager.GetInstance().PlaySound(EAudioType.kOK);
        UIManager.Close(UIManager.UI_PAGE);
    }

    private void OnCallBackEventPlayVideo2()
    {
        SoundManager.GetInstance().PlaySound(EAudioType.kMenu);
        Debug.Log("打开教程链接");
        // Application.OpenURL hands the link to the platform, so playback happens outside the
        // game.
        Application.OpenURL("https://youtu.be/FEnRBKoZjcc");
    }

    void OnEnable()
    {
        mBackButton.onClick.AddListener(OnCallBackEventBack);
        mPlayButton.onClick.AddListener(OnCallBackEventPlayVideo);
    }

    public void RequestGameList()
    {
        // Returns without action when the cached body or its gamelist is null; otherwise visits
        // each entry and reads its name.
        ClientProto.SC_CMD_GAMELIST_body mGameListData = LoginManager.GetInstance().GetGameListBody();
        if (mGameListData != null && mGameListData.gamelist != null)
        {
            for (int i = 0; i < mGameListData.gamelist.Length; i++)
            {
                ClientProto.GameDefineInfo gameDefineInfo = mGameListData.gamelist[i];
                string text = gameDefineInfo.name;
            }
        }
    }

    #endregion
    #region Private & Protected Methods
    public void GetGamelistData()
    {
        // Same loop as RequestGameList over the body held by LoginManager.
        ClientProto.SC_CMD_GAMELIST_body mGameListData = LoginManager.GetInstance().GetGameListBody();
        if (mGameListData != null && mGameListData.gamelist != null)
        {
            for (int i = 0; i < mGameListData.gamelist.Length; i++)
            {
                ClientProto.GameDefineInfo gameDefineInfo = mGameListData.gamelist[i];
                string text = gameDefineInfo.name;
            }
        }
    }

    private void OnCallBackEventPlayVideo()
    {
        SoundManager.GetInstance().PlaySound(EAudioType.kMenu);
        Debug.Log("打开教程链接");
        // Opens the same tutorial video link as OnCallBackEventPlayVideo2.
        Application.OpenURL("https://youtu.be/FEnRBKoZjcc");
    }
    #endregion
    #region Cleanup
    private void CleanUnityRefer()
    {
        // Clears the same four references as OnDestroy.
        mBackButton = null;
        mPlayButton = null;
        mRootObj = null;
        mItemPrefab = null;
    }
    #endregion
}
