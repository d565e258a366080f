using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lobby's side of the rooms: asks to enter a room, keeps the snapshot of the room entered,
/// and hands the room and game messages to the table through GlobalEventNotify.
/// </summary>
public class LobbyManager : LMMonoSingleton<LobbyManager>
{
	private ClientProto.SC_CMD_ROOM_ENTER_body mSelectGame;

	private readonly List<ClientProto.SC_CMD_GAME_MESSAGE> mCachedMessages = new List<ClientProto.SC_CMD_GAME_MESSAGE>();

	private string mBackReason = string.Empty;

	private void Awake()
	{
		NetworkManager.AddEvent(MsgDef.CMD_ROOM_ENTER, new NetworkManager.NotifyAction(this.OnRoomEnterAck));
		NetworkManager.AddEvent(MsgDef.CMD_ROOM_DATA, new NetworkManager.NotifyAction(this.OnRoomDataAck));
		NetworkManager.AddEvent(MsgDef.CMD_GAME_MESSAGE, new NetworkManager.NotifyAction(this.OnGameMessage));
	}

	private void OnDestroy()
	{
		NetworkManager.RemoveEvent(MsgDef.CMD_ROOM_ENTER, new NetworkManager.NotifyAction(this.OnRoomEnterAck));
		NetworkManager.RemoveEvent(MsgDef.CMD_ROOM_DATA, new NetworkManager.NotifyAction(this.OnRoomDataAck));
		NetworkManager.RemoveEvent(MsgDef.CMD_GAME_MESSAGE, new NetworkManager.NotifyAction(this.OnGameMessage));
	}

	/// <summary>
	/// The snapshot of the room entered, or null when no game is selected.
	/// </summary>
	public ClientProto.SC_CMD_ROOM_ENTER_body GetSelectGame()
	{
		return this.mSelectGame;
	}

	/// <summary>
	/// Sets the room entered; null clears it.
	/// </summary>
	public void SetSelectGame(ClientProto.SC_CMD_ROOM_ENTER_body selectGame)
	{
		this.mSelectGame = selectGame;
	}

	/// <summary>
	/// The game the player still sits in (that of the room entered), or empty when there is none.
	/// </summary>
	public string GetLockedGameKind()
	{
		return this.mSelectGame != null ? this.mSelectGame.gameid : string.Empty;
	}

	/// <summary>
	/// The game messages that came while no table listened.
	/// </summary>
	public List<ClientProto.SC_CMD_GAME_MESSAGE> GetCachedMessages()
	{
		return this.mCachedMessages;
	}

	/// <summary>
	/// Sets the reason the player was sent back to the lobby.
	/// </summary>
	public void SetBackReason(string reason)
	{
		this.mBackReason = reason;
	}

	/// <summary>
	/// The reason the player was sent back to the lobby.
	/// </summary>
	public string GetBackReason()
	{
		return this.mBackReason;
	}

	/// <summary>
	/// Asks to enter the room with the coins taken to the table (-1 when none are chosen), at the
	/// chair asked for (-1 when none is).
	/// </summary>
	public void RequestEnterRoom(string gameid, string roomid, long coin, int chair = -1)
	{
		ClientProto.CS_CMD_ROOM_ENTER request = new ClientProto.CS_CMD_ROOM_ENTER();
		request.cmd = (int)MsgDef.CMD_ROOM_ENTER;
		request.body = new ClientProto.CS_CMD_ROOM_ENTER_body();
		request.body.gameid = gameid;
		request.body.roomid = roomid;
		request.body.coin = coin;
		request.body.chair = chair;
		NetworkManager.Send(JsonUtility.ToJson(request), false);
	}

	/// <summary>
	/// Asks for the lobby's bank records of a day (the date as the record row shows it) from the
	/// page given.
	/// </summary>
	public void RequestBankRecord(int cmd, string date, int page)
	{
		ClientProto.CS_CMD_QUERY_BANK_RECORD request = new ClientProto.CS_CMD_QUERY_BANK_RECORD();
		request.cmd = cmd;
		request.body = new ClientProto.CS_CMD_QUERY_BANK_RECORD_body();
		request.body.date = date;
		request.body.page = page;
		NetworkManager.Send(JsonUtility.ToJson(request), false);
	}

	/// <summary>
	/// Asks for the number game's bank records of a day; the same request as RequestBankRecord under
	/// the number game's command.
	/// </summary>
	public void RequestNumberGameBankRecord(int cmd, string date, int page)
	{
		this.RequestBankRecord(cmd, date, page);
	}

	private void OnRoomEnterAck(NetMsg msg)
	{
		ClientProto.SC_CMD_ROOM_ENTER reply = msg.Parse<ClientProto.SC_CMD_ROOM_ENTER>();
		if (reply.body == null)
		{
			return;
		}
		// The table of this game already up takes the snapshot as a re-entry; otherwise the game
		// state shows the table.
		bool reenter = GameStateManager.GetCurState() == "CStateGame" && this.mSelectGame != null && this.mSelectGame.gameid == reply.body.gameid;
		this.mSelectGame = reply.body;
		if (reenter)
		{
			GlobalEventNotify.GetInstance().Notify(14, this.mSelectGame);
		}
		else
		{
			GameStateManager.ChangeState("CStateGame", false);
		}
	}

	private void OnRoomDataAck(NetMsg msg)
	{
		ClientProto.SC_CMD_ROOM_DATA reply = msg.Parse<ClientProto.SC_CMD_ROOM_DATA>();
		if (this.mSelectGame != null && reply.body != null)
		{
			this.mSelectGame.roomInfo = reply.body;
			GlobalEventNotify.GetInstance().Notify(6, reply.body);
		}
	}

	private void OnGameMessage(NetMsg msg)
	{
		ClientProto.SC_CMD_GAME_MESSAGE message = msg.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
		object data = message;
		switch (message.gameid)
		{
			case "6":
				data = new Game6Message(message);
				break;
			case "21":
				data = new Game21Message(message);
				break;
		}
		if (!GlobalEventNotify.GetInstance().Notify(9, data))
		{
			this.mCachedMessages.Add(message);
		}
	}
}
