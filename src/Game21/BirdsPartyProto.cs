using System;
using UnityEngine;

namespace BirdsPartyProto
{
	/// <summary>
	/// The table as the room keeps it (the room's private data): what a table entered or
	/// re-entered is restored from.
	/// </summary>
	[Serializable]
	public class TableInfo
	{
		public int logicSeq;

		/// <summary>
		/// The room's base bet; 0 stands for 1.
		/// </summary>
		public long roomType;

		public int betCnt;

		public StageInfo stageInfo;

		public int[] betArry;

		public Game21GameState gameStatus;

		public string gameUniqueId;

		public int playerState;

		/// <summary>
		/// The free game's scene (FreeGame_Scene) as JSON, while the player is in it.
		/// </summary>
		public string sceneInfo;

		/// <summary>
		/// The last game message (SC_CMD_GAME_MESSAGE) as JSON.
		/// </summary>
		public string lastSubMessage;
	}

	/// <summary>
	/// The level and the count of its symbol collected out of the level's total.
	/// </summary>
	[Serializable]
	public class StageInfo
	{
		public int curStage;

		public int curStageSymbol;

		public int curStageSymbolCnt;

		public int curStageSymbolTotal;
	}

	[Serializable]
	public class CS_SUBS_GAME_START
	{
		public int LineCount;

		public int iBet;

		public bool bIsAuto;
	}

	/// <summary>
	/// A spin's result: the board, its deletions and the level reached.
	/// </summary>
	[Serializable]
	public class SC_SUBS_GAME_START
	{
		public int logicSeq;

		public int iBet;

		public int curStage;

		public int lastStage;

		public int curStageSymbol;

		public int curStageSymbolCnt;

		public int curStageSymbolTotal;

		public int freeGameOverride;

		public bool bHaveSmallGame;

		public long iTotalWinScore;

		public long curJetton;

		public string periode;

		public SymbolInfo[] allSymbol;

		public DelSymbolList[] delInfo;
	}

	/// <summary>
	/// A free spin's result; iTotalWinScore is the free game's total so far.
	/// </summary>
	[Serializable]
	public class SC_SUBS_GAME_SMALLGAME_START
	{
		public int logicSeq;

		public int curTotalFreeTimes;

		public int curUseFreeTimes;

		public int curStage;

		public int curStageSymbol;

		public int curStageSymbolCnt;

		public int curStageSymbolTotal;

		public int freeGameOverride;

		public bool bAddSmallGame;

		public long curJetton;

		public long iTotalWinScore;

		public SymbolInfo[] allSymbol;

		public DelSymbolList[] delInfo;
	}

	[Serializable]
	public class SC_SUBS_LEAVE
	{
		public string levelPlayerId;

		public bool result;

		public long jetton;

		public string reason;

		public bool bMustOut;
	}

	[Serializable]
	public class CS_SUBS_BROAD_CHANGE_BET
	{
		public int bet;
	}

	[Serializable]
	public class SC_SUBS_BROAD_CHANGE_BET
	{
		public int logicSeq;

		public int bet;
	}

	[Serializable]
	public class SC_SUBS_REFRESH_BALANCE
	{
		public int logicSeq;

		public long allPacketJetton;
	}

	[Serializable]
	public class FreeGame_Scene
	{
		public long totalWin;

		public int curFreeTimes;

		public int TotalFreeTimes;
	}

	/// <summary>
	/// One deletion of a spin: the symbols that explode together and what they win.
	/// </summary>
	[Serializable]
	public class DelSymbolList
	{
		public SymbolInfo[] allPoint;

		public long winScore;
	}

	/// <summary>
	/// A symbol on the board: its column (posx), its place in the column from the bottom (posy),
	/// and its kind.
	/// </summary>
	[Serializable]
	public class SymbolInfo
	{
		public int posx;

		public int posy;

		public int symbol;
	}
}

/// <summary>
/// A game-21 message as the table handles it: the sub-command (subCmd) and the reply it carries.
/// </summary>
public class Game21Message
{
	public int subCmd;

	public BirdsPartyProto.SC_SUBS_GAME_START gameStart;

	public BirdsPartyProto.SC_SUBS_GAME_SMALLGAME_START smallGameStart;

	public BirdsPartyProto.SC_SUBS_LEAVE leave;

	public BirdsPartyProto.SC_SUBS_BROAD_CHANGE_BET changeBet;

	public BirdsPartyProto.SC_SUBS_REFRESH_BALANCE refreshBalance;

	public Game21Message()
	{
	}

	/// <summary>
	/// Reads the game message: the reply of its sub-command (start, free-game start, leave,
	/// change bet, balance).
	/// </summary>
	public Game21Message(ClientProto.SC_CMD_GAME_MESSAGE message)
	{
		this.subCmd = message.subcmd;
		string json = message.body.privatedata;
		switch ((Game21SubCmd)message.subcmd)
		{
			case Game21SubCmd.SUBS_GAME_START:
				this.gameStart = JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_GAME_START>(json);
				break;
			case Game21SubCmd.SUBS_GAME_SMALLGAME_START:
				this.smallGameStart = JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_GAME_SMALLGAME_START>(json);
				break;
			case Game21SubCmd.SUBS_LEAVE:
				this.leave = JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_LEAVE>(json);
				break;
			case Game21SubCmd.SUBS_BROAD_CHANGE_BET:
				this.changeBet = JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_BROAD_CHANGE_BET>(json);
				break;
			case Game21SubCmd.SUBS_REFRESH_BALANCE:
				this.refreshBalance = JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_REFRESH_BALANCE>(json);
				break;
		}
	}
}

/// <summary>
/// Game 21's sub-commands; a request and its reply share the number.
/// </summary>
public enum Game21SubCmd
{
	SUBS_GAME_START = 1,
	SUBS_GAME_SMALLGAME_START = 2,
	SUBS_LEAVE = 3,
	SUBS_IS_ONLINE = 4,
	SUBS_BROAD_CHANGE_BET = 10,
	SUBS_SET_AUTO_TIMES,
	SUBS_GM_MESSAGE,
	SUBS_QUERY_ROOM_HISTROY_DETAIL,
	SUBS_REFRESH_BALANCE,
	SUBS_STOP_SHOWRESULT
}

/// <summary>
/// Game 21's table state.
/// </summary>
public enum Game21GameState
{
	enGameState_Init,
	enGameState_In_CommonGame,
	enGameState_In_SmallGame
}

/// <summary>
/// Game 21's player state; 0 (no state sent) is taken as Init.
/// </summary>
public enum Game21PlayerState
{
	enPlayerState_Init = 1,
	enPlayerState_Sit,
	enPlayerState_Playing_CommonGame_Show,
	enPlayerState_Playing_Small_Game_Show,
	enPlayerState_OffLine
}
