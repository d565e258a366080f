/*
 * Message shapes for registering, logging in, the game and server lists, asking which fixed room
 * the player is in, choosing a language, the URL ad and the rules or news text. Most pair a cmd
 * number with a separate body class. The language request, the URL-ad request and the URL-ad reply
 * carry their fields beside cmd instead. All are [Serializable] with public fields, the form
 * Unity's JsonUtility reads and writes, with the field names as JSON keys.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_REGISTER
	{
		public int cmd;

		public CS_CMD_REGISTER_body body;
	}

	[Serializable]
	public class CS_CMD_REGISTER_body
	{
		public string account;

		public string password;

		public string email;

		public string phone;

		public bool website;

		public string appid;

		public int version;

		public string media;

		public string language;
	}

	[Serializable]
	public class SC_CMD_REGISTER
	{
		public int cmd;

		public SC_CMD_REGISTER_body body;
	}

	[Serializable]
	public class SC_CMD_REGISTER_body
	{
		public bool result;

		public string errmsg;
	}

	[Serializable]
	public class CS_CMD_LOGIN
	{
		public int cmd;

		public CS_CMD_LOGIN_body body;
	}

	[Serializable]
	public class CS_CMD_LOGIN_body
	{
		public string account;

		public string password;

		public int version;

		public bool isLoginTwice;

		/// <summary>
		/// Boot.GetDeviceToken makes such a token on its first call as a 32-digit hex GUID and
		/// keeps it in PlayerPrefs, so it stays the same across runs.
		/// </summary>
		public string deviceToken;

		public string appId;

		public bool website;

		public string media;

		public string language;
	}

	[Serializable]
	public class SC_CMD_LOGIN
	{
		public int cmd;

		public SC_CMD_LOGIN_body body;
	}

	[Serializable]
	public class SC_CMD_LOGIN_body
	{
		public bool result;

		public string errmsg;

		public string gameDownloadUrlBase;

		/// <summary>
		/// This is the same AccountBaseInfo type that LoginManager.GetAccountBaseInfo returns; the
		/// host prints its id and coin.
		/// </summary>
		public AccountBaseInfo data;

		public bool isShowCashier;

		public bool isShowChat;

		public bool isShowChat_game5;

		/// <summary>
		/// Game ids come as ints here, but as strings in GameDefineInfo, in the room messages and
		/// in the lobby icons' names, so matching them needs a conversion.
		/// </summary>
		public int[] gameId;

		public bool isChips;

		public int[] newIconGameId;

		public int centerGameId;

		public string logoUrl;

		public string updateUrl;
	}

	[Serializable]
	public class SC_CMD_GAMELIST
	{
		public int cmd;

		public SC_CMD_GAMELIST_body body;
	}

	[Serializable]
	public class SC_CMD_GAMELIST_body
	{
		public GameDefineInfo[] gamelist;
	}

	[Serializable]
	public class GameDefineInfo
	{
		public string gameid;

		public string name;
	}

	[Serializable]
	public class SC_CMD_SERVERLIST
	{
		public int cmd;

		public SC_CMD_SERVERLIST_body body;
	}

	[Serializable]
	public class SC_CMD_SERVERLIST_body
	{
	}

	[Serializable]
	public class CS_CMD_QUERY_CURRENTFIXROOM
	{
		public int cmd;

		public CS_CMD_QUERY_CURRENTFIXROOM_body body;
	}

	[Serializable]
	public class CS_CMD_QUERY_CURRENTFIXROOM_body
	{
		public string gameid;
	}

	[Serializable]
	public class SC_CMD_QUERY_CURRENTFIXROOM
	{
		public int cmd;

		public SC_CMD_QUERY_CURRENTFIXROOM_body body;
	}

	[Serializable]
	public class SC_CMD_QUERY_CURRENTFIXROOM_body
	{
		public bool isInRoom;

		public string gameid;

		public string roomid;
	}

	[Serializable]
	public class CS_LANGUAGE_CHOOSE
	{
		public int cmd;

		public string language;
	}

	[Serializable]
	public class CS_GET_URL_AD
	{
		public int cmd;

		public string appId;
	}

	[Serializable]
	public class SC_GET_URL_AD
	{
		public int cmd;

		public bool isShow;

		public string url;
	}

	[Serializable]
	public class CS_CMD_RULES_NEWS
	{
		public int cmd;

		public CS_CMD_RULES_NEWS_body body;
	}

	[Serializable]
	public class CS_CMD_RULES_NEWS_body
	{
		/// <summary>
		/// Chooses which of the two texts is asked for; the reply carries the flag again beside its
		/// content.
		/// </summary>
		public bool isRules;
	}

	[Serializable]
	public class SC_CMD_RULES_NEWS
	{
		public int cmd;

		public SC_CMD_RULES_NEWS_body body;
	}

	[Serializable]
	public class SC_CMD_RULES_NEWS_body
	{
		public bool result;

		public bool isRules;

		public string content;
	}
}
