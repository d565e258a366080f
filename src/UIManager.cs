using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows and closes the pages by id. A page is made the first time it is shown, from the prefab
/// that Resources gives for its id, and is kept, hidden, when it is closed.
/// </summary>
public static class UIManager
{
	public const string UI_LOGIN_BTN = "UILoginBtn";

	public const string UI_PAGE = "UIPage";

	public const string UI_ANNOUNCEMENT = "UIAnnouncementPage";

	public const string UI_WAIT_MASK = "UIWaitMask";

	/// <summary>
	/// The lobby page, shown in the home state.
	/// </summary>
	public const string UI_LOBBY = "UILobby";

	/// <summary>
	/// The lock page shown while a request waits for its reply.
	/// </summary>
	public const string UI_LOCK_PAGE = "UILockPage";

	/// <summary>
	/// The register page.
	/// </summary>
	public const string UI_REGISTER_PAGE = "UIRegisterPage";

	/// <summary>
	/// The URL ad page.
	/// </summary>
	public const string UI_URL_ADS = "UIUrlAds";

	/// <summary>
	/// The message box page.
	/// </summary>
	public static string GetMessageBoxPanelName()
	{
		return "UIMessageBoxPage";
	}

	/// <summary>
	/// The tips page.
	/// </summary>
	public static string GetTipsPanelName()
	{
		return "UITipsPage";
	}

	/// <summary>
	/// The cashier page of the live app.
	/// </summary>
	public static string GetBankGartaroPanelName()
	{
		return "UIBankGartaroPage";
	}

	/// <summary>
	/// The cashier page.
	/// </summary>
	public static string GetBankPanelName()
	{
		return "UIBankPage";
	}

	/// <summary>
	/// The page that takes coins to a table seat.
	/// </summary>
	public static string GetTakeCoinPanelName()
	{
		return "UITakeCoinPage";
	}

	private static readonly Dictionary<string, GameObject> mPages = new Dictionary<string, GameObject>();

	/// <summary>
	/// Shows the page and returns its object, or null when there is no such page. The second
	/// argument is false at every call and changes nothing here.
	/// </summary>
	public static GameObject Show(string id, bool flag)
	{
		GameObject page;
		if (!mPages.TryGetValue(id, out page) || page == null)
		{
			GameObject prefab = Resources.Load<GameObject>(id);
			if (prefab == null)
			{
				Debug.LogError("no page " + id);
				return null;
			}
			page = Object.Instantiate(prefab);
			page.name = id;
			mPages[id] = page;
		}
		page.SetActive(true);
		return page;
	}

	public static void Close(string id)
	{
		GameObject page;
		if (mPages.TryGetValue(id, out page) && page != null)
		{
			page.SetActive(false);
		}
	}

	/// <summary>
	/// Sends a game's message: the game, its sub-command and the JSON of its private data.
	/// </summary>
	public static void SendGameMessage(MsgDef cmd, string gameId, int subCmd, string json)
	{
		ClientProto.CS_CMD_GAME_MESSAGE message = new ClientProto.CS_CMD_GAME_MESSAGE();
		message.cmd = (int)cmd;
		message.gameid = gameId;
		message.subcmd = subCmd;
		message.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();
		message.body.privatedata = json;
		NetworkManager.Send(JsonUtility.ToJson(message), false);
	}
}
