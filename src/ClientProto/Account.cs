using System;

namespace ClientProto
{
	/// <summary>
	/// The player's account, as the login reply gives it.
	/// </summary>
	[Serializable]
	public class AccountBaseInfo
	{
		public string id;

		public long coin;
	}

	/// <summary>
	/// A player at a table.
	/// </summary>
	[Serializable]
	public class RoomMember
	{
		public string id;

		public string name;

		public string icon;

		public long jetton;

		public int chair;

		public bool bReady;
	}

	[Serializable]
	public class CS_CMD_ROOM_BACKLOBBY
	{
		public int cmd;
	}
}
