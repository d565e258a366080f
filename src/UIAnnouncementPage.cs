/*
 * Shows a rules announcement fetched from the server and lets the player continue from it.
 * GetLuaMsg registers OnCallBackNewMsg for the rules-news command, hides both buttons, starts a
 * five-second timer and calls Request, which shows the wait mask and sends the query. The reply
 * closes the wait mask, then either fills the text and shows the Yes button or shows the Close
 * button. Update shows the Close button once the timer passes while Yes is still hidden. Yes
 * closes the page and enters the selected game or the home screen, while Close only closes the
 * page.
 */
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class UIAnnouncementPage : MonoBehaviour
{
    #region Public & Private Fields
    [SerializeField]
    private Button mCloseButton;

    [SerializeField]
    private Button mYesButton;

    [SerializeField]
    private Text mContentText;
    /// <summary>
    /// Deadline in Time.time seconds for revealing the Close button; any value not above zero means
    /// no timer is pending.
    /// </summary>
    private float showCloseButtonTime = -1.0f;
    #endregion

    #region Unity Event Functions
    // Use this for initialization

    void OnEnable()
    {
        // Listeners are added on every enable and removed in OnDisable, so toggling the page does
        // not stack duplicate click handlers.
        mYesButton.onClick.AddListener(OnCallBackYesButton);
        mCloseButton.onClick.AddListener(OnCallBackCloseButton);
    }

    private void InitPage()
    {
    }

    #endregion
    #region Private & Protected Methods
    void OnCallBackCloseButton()
    {
        Debug.Log("关闭公告");
        SoundManager.GetInstance().PlaySound(EAudioType.kOK);
        UIManager.Close(UIManager.UI_ANNOUNCEMENT);
    }

    void OnDestroy()
    {
        // Unregisters the reply handler that GetLuaMsg registered, so a late rules-news reply no
        // longer runs against this destroyed page.
        NetworkManager.RemoveEvent(MsgDef.CMD_QUERY_RULES_NEWS, new NetworkManager.NotifyAction(OnCallBackNewMsg));
        mYesButton = null;
        mCloseButton = null;
        mContentText = null;
    }

    /// <summary>
    /// Same close-and-continue sequence as OnCallBackYesButton.
    /// </summary>
    private void OnCallBackYesButton1()
    {
        Debug.Log("关闭公告");
        SoundManager.GetInstance().PlaySound(EAudioType.kOK);
        UIManager.Close(UIManager.UI_ANNOUNCEMENT);
        UIManager.Show(UIManager.UI_WAIT_MASK, false);
        if (LobbyManager.GetInstance().GetSelectGame() != null)
        {
            GameStateManager.ChangeState("CStateGame", false);
        }
        else
        {
            LoginManager.GetInstance().EnterHome();
        }
    }

    public void GetLuaMsg(string content)
    {
        // The handler is registered before Request sends the query, so the reply always has a
        // listener.
        NetworkManager.AddEvent(MsgDef.CMD_QUERY_RULES_NEWS, new NetworkManager.NotifyAction(OnCallBackNewMsg));
        mCloseButton.gameObject.SetActive(false);
        mYesButton.gameObject.SetActive(false);
        // For example, if Time.time is 12.3 the deadline becomes 17.3, and Update may reveal Close
        // from that point on.
        showCloseButtonTime = Time.time + 5.0f;
        Request();
    }

    public void Request()
    {
        UIManager.Show(UIManager.UI_WAIT_MASK, false);
        ClientProto.CS_CMD_RULES_NEWS request = new ClientProto.CS_CMD_RULES_NEWS();
        request.cmd = (int)MsgDef.CMD_QUERY_RULES_NEWS;
        request.body = new ClientProto.CS_CMD_RULES_NEWS_body();
        // The reply handler shows content only when the reply also carries isRules.
        request.body.isRules = true;
        string message = JsonUtility.ToJson(request);
        NetworkManager.Send(message, false);
    }

    void CleanLnReferenceAndEvent()
    {
        NetworkManager.RemoveEvent(MsgDef.CMD_QUERY_RULES_NEWS, new NetworkManager.NotifyAction(OnCallBackNewMsg));
        mYesButton = null;
        mCloseButton = null;
        mContentText = null;
    }

    void OnCallBackYesButton()
    {
        Debug.Log("关闭公告");
        SoundManager.GetInstance().PlaySound(EAudioType.kOK);
        UIManager.Close(UIManager.UI_ANNOUNCEMENT);
        // Shows the wait mask again while the app moves on to the selected game or the home screen,
        // whose room query reply closes it.
        UIManager.Show(UIManager.UI_WAIT_MASK, false);
        // With a selected game the player goes straight into the game state; otherwise the player
        // enters the home screen.
        if (LobbyManager.GetInstance().GetSelectGame() != null)
        {
            GameStateManager.ChangeState("CStateGame", false);
        }
        else
        {
            LoginManager.GetInstance().EnterHome();
        }
    }


    void Update()
    {
        // All three checks are needed: a pending timer, no visible Yes button, and the deadline
        // passed. After a successful reply Yes is active, so Close stays hidden.
        if (this.showCloseButtonTime > 0.0f && !mYesButton.gameObject.activeSelf && Time.time > this.showCloseButtonTime)
        {
            mCloseButton.gameObject.SetActive(true);
            // Resetting to -1 makes the reveal happen once per GetLuaMsg call.
            this.showCloseButtonTime = -1.0f;
        }
    }
    #endregion

    /// <summary>
    /// Same reply handling as OnCallBackNewMsg.
    /// </summary>
    public void OnCallBackNewMsg1(NetMsg msg)
    {
        UIManager.Close(UIManager.UI_WAIT_MASK);
        if (msg != null)
        {
            ClientProto.SC_CMD_RULES_NEWS response = msg.Parse<ClientProto.SC_CMD_RULES_NEWS>();
            if (response.body.result)
            {
                if (response.body.isRules)
                {
                    mContentText.text = response.body.content;
                    mYesButton.gameObject.SetActive(true);
                }
            }
            else
            {
                mCloseButton.gameObject.SetActive(true);
            }
        }
    }

    void OnDisable()
    {
        // Mirrors OnEnable, removing exactly the two listeners it added.
        mYesButton.onClick.RemoveListener(OnCallBackYesButton);
        mCloseButton.onClick.RemoveListener(OnCallBackCloseButton);
    }

    private void OnCallBackCloseButton1()
    {
        Debug.Log("关闭公告");
        SoundManager.GetInstance().PlaySound(EAudioType.kOK);
        UIManager.Close(UIManager.UI_ANNOUNCEMENT);
    }

    private void removeAllLnListener()
    {
        mYesButton.onClick.RemoveListener(OnCallBackYesButton);
        mCloseButton.onClick.RemoveListener(OnCallBackCloseButton);
    }

    /// <summary>
    /// Runs for each rules-news reply. A null message only closes the wait mask. A successful reply
    /// without isRules shows neither button, so Close then appears only through the Update timer.
    /// </summary>
    public void OnCallBackNewMsg(NetMsg msg)
    {
        UIManager.Close(UIManager.UI_WAIT_MASK);
        if (msg != null)
        {
            ClientProto.SC_CMD_RULES_NEWS response = msg.Parse<ClientProto.SC_CMD_RULES_NEWS>();
            if (response.body.result)
            {
                if (response.body.isRules)
                {
                    mContentText.text = response.body.content;
                    mYesButton.gameObject.SetActive(true);
                }
            }
            else
            {
                // A failed result gives the player a way out at once, without waiting for the
                // timer.
                mCloseButton.gameObject.SetActive(true);
            }
        }
    }

    public void Request1()
    {
        UIManager.Show(UIManager.UI_WAIT_MASK, false);
        ClientProto.CS_CMD_RULES_NEWS request = new ClientProto.CS_CMD_RULES_NEWS();
        request.cmd = (int)MsgDef.CMD_QUERY_RULES_NEWS;
        request.body = new ClientProto.CS_CMD_RULES_NEWS_body();
        request.body.isRules = true;
        string message = JsonUtility.ToJson(request);
        NetworkManager.Send(message, false);
    }

    /// <summary>
    /// Same setup as GetLuaMsg: registers the reply handler, hides both buttons, sets the
    /// five-second timer and sends the query.
    /// </summary>
    public void GetLuaMsg1(string content)
    {
        NetworkManager.AddEvent(MsgDef.CMD_QUERY_RULES_NEWS, new NetworkManager.NotifyAction(OnCallBackNewMsg));
        mCloseButton.gameObject.SetActive(false);
        mYesButton.gameObject.SetActive(false);
        showCloseButtonTime = Time.time + 5.0f;
        Request();
    }

    void Update1()
    {
        if (this.showCloseButtonTime > 0.0f && !mYesButton.gameObject.activeSelf && Time.time > this.showCloseButtonTime)
        {
            mCloseButton.gameObject.SetActive(true);
            this.showCloseButtonTime = -1.0f;
        }
    }

    /// <summary>
    /// Adds the same two click listeners that OnEnable adds.
    /// </summary>
    void addAddLisener()
    {
        mYesButton.onClick.AddListener(OnCallBackYesButton);
        mCloseButton.onClick.AddListener(OnCallBackCloseButton);
    }

    // Use this for initialization
    void Start()
    {
    }
}
