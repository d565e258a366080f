using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's settings, read from Data/config.json.
/// </summary>
public class GameManager : LMMonoSingleton<GameManager>
{
	public enum MessageType
	{
		enType_Box,
		enType_Tip
	}

	private JsonConfigData mJsonData;

	private FuncType mCurFunc;

	private string mCurGameId;

	private bool mIsInHome;

	/// <summary>
	/// Shows a message: in the message box with an OK button, or as a tip for 2 s.
	/// </summary>
	public static void ShowMessageTips(string message, MessageType type, string title)
	{
		if (type == MessageType.enType_Box)
		{
			GameObject page = UIManager.Show(UIManager.GetMessageBoxPanelName(), false);
			if (page != null)
			{
				page.GetComponent<UIMessageBoxPage>().InitMessageBox(MessageBoxType.enMessageBoxType_OK, title, message, null);
			}
		}
		else
		{
			GameObject page = UIManager.Show(UIManager.GetTipsPanelName(), false);
			if (page != null)
			{
				page.GetComponent<UITipsPage>().ShowTips(message, 2f);
			}
		}
	}

	/// <summary>
	/// The text the lobby shows for the reason the server gave for sending the player back.
	/// </summary>
	public static string GetBackReasonText(string reason)
	{
		return reason;
	}

	/// <summary>
	/// Sets the function page the player is on.
	/// </summary>
	public void SetCurFunc(FuncType func)
	{
		this.mCurFunc = func;
	}

	/// <summary>
	/// Sets the game the player is in.
	/// </summary>
	public void SetCurGameId(string gameId)
	{
		this.mCurGameId = gameId;
	}

	/// <summary>
	/// Sets whether the player is in the lobby.
	/// </summary>
	public void SetIsInHome(bool isInHome)
	{
		this.mIsInHome = isInHome;
	}

	public JsonConfigData GetJsonData()
	{
		if (this.mJsonData == null)
		{
			this.mJsonData = JsonUtility.FromJson<JsonConfigData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "config.json")));
		}
		return this.mJsonData;
	}
}

[Serializable]
public class JsonConfigData
{
	public List<IPData> ip_data;
}

/// <summary>
/// A server's address; an empty ip means the default server.
/// </summary>
[Serializable]
public class IPData
{
	public string ip;

	public int port;
}

/// <summary>
/// The function pages of the program.
/// </summary>
public enum FuncType
{
	enFunc_Default,
	enFunc_SevenPage,
	enFunc_BirdParty,
	enFunc_5Joker
}
