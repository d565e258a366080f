/*
 * Room messages: entering a room, the room's data, and the game-message envelope. A game's own
 * payloads travel as JSON strings inside these: fixRoomPrivate for room state, and privatedata for
 * each sub-command, which Game21Message decodes with JsonUtility according to subcmd.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_ROOM_ENTER
	{
		public int cmd;

		public CS_CMD_ROOM_ENTER_body body;
	}

	[Serializable]
	public class CS_CMD_ROOM_ENTER_body
	{
		public string gameid;

		public string roomid;

		public long coin;

		public int chair;
	}

	[Serializable]
	public class SC_CMD_ROOM_ENTER
	{
		public int cmd;

		public SC_CMD_ROOM_ENTER_body body;
	}

	[Serializable]
	public class SC_CMD_ROOM_ENTER_body
	{
		public string gameid;

		public string roomid;

		public bool isReconnect;

		/// <summary>
		/// For game 21, roomInfo.fixRoomPrivate is the JSON of a BirdsPartyProto.TableInfo.
		/// </summary>
		public FixRoomInfo roomInfo;

		public RoomMember[] memberlist;
	}

	[Serializable]
	public class FixRoomInfo
	{
		/// <summary>
		/// The game's own room data, as JSON.
		/// </summary>
		public string fixRoomPrivate;

		public string roomId;
	}

	[Serializable]
	public class SC_CMD_ROOM_DATA
	{
		public int cmd;

		public FixRoomInfo body;
	}

	[Serializable]
	public class CS_CMD_GAME_MESSAGE
	{
		public int cmd;

		public string gameid;

		public int subcmd;

		public CS_CMD_GAME_MESSAGE_body body;
	}

	[Serializable]
	public class CS_CMD_GAME_MESSAGE_body
	{
		public string privatedata;
	}

	[Serializable]
	public class SC_CMD_GAME_MESSAGE
	{
		public int cmd;

		public string gameid;

		/// <summary>
		/// Game21Message switches on this value; a value it has no case for, such as
		/// SUBS_IS_ONLINE, leaves every reply field null.
		/// </summary>
		public int subcmd;

		public SC_CMD_GAME_MESSAGE_body body;
	}

	[Serializable]
	public class SC_CMD_GAME_MESSAGE_body
	{
		public string privatedata;
	}
}
