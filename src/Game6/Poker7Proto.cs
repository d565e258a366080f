using System;
using UnityEngine;

namespace Poker7Proto
{
	/// <summary>
	/// The seat of the seven-poker table: its player, hand, coins and bets, and, in a compare
	/// result, the parts of the win.
	/// </summary>
	[Serializable]
	public class ChairStatus
	{
		public int[] holeCards;

		public long totalJetton;

		public long allPacketJetton;

		public string playerNickName;

		public string playerid;

		public int[] betLists;

		public int fullSet;

		public long jpWin;

		public long murniWin;

		public long winJetton;

		public long fullWin;

		public long shadowWin;
	}

	/// <summary>
	/// The room's own data in the room-enter snapshot (fixRoomPrivate).
	/// </summary>
	[Serializable]
	public class PveRoomPoker7Info
	{
		public int blind;

		public int coinToCash;

		public int callInCoin;

		public SC_SUBS_GAME_STATUS gameStatus;
	}

	[Serializable]
	public class SC_SUBS_GAME_STATUS
	{
		public int logicSeq;

		public ChairStatus nowPlayer;

		public int gameUniqueId;

		/// <summary>
		/// The base payout table, read from index 10 (royal flush) down to 1 (ace pair).
		/// </summary>
		public int[] mWinGet;

		public Poker7GameState gameStatus;

		public SC_SUBS_COMP_CARDS_RES gameResult;

		public int fullSet;

		public int[] bBet;
	}

	/// <summary>
	/// The result of a hand: the cards, the key cards of the winning hand, and the win.
	/// </summary>
	[Serializable]
	public class SC_SUBS_COMP_CARDS_RES
	{
		public int logicSeq;

		public int[] cardList;

		public int[] ShowKeyCard;

		public int cardType;

		public int jPCardType;

		public ChairStatus nowPlayer;
	}

	[Serializable]
	public class SC_SUBS_CALL_IN
	{
		public int logicSeq;

		public long nowCoin;

		public long allPacketJetton;
	}

	[Serializable]
	public class SC_SUBS_SET_FULL
	{
		public int logicSeq;

		public int card;
	}

	[Serializable]
	public class SC_SUBS_SEND_BET
	{
		public int logicSeq;

		public int[] betLists;

		public int betType;

		public long totalJetton;

		public long allPacketJetton;

		public int mGameState;

		public int[] murniWinGet;
	}

	[Serializable]
	public class SC_SUBS_SEND_HAND_CARD
	{
		public int logicSeq;

		public int[] cardList;
	}

	[Serializable]
	public class SC_SUBS_GAME_START
	{
		public int logicSeq;

		public ChairStatus nowPlayer;

		public int gameUniqueId;

		public int[] murniWinGet;

		public Poker7GameState gameStatus;
	}

	[Serializable]
	public class SC_SUBS_ROOM_BACKLOBBY
	{
		public bool result;

		public string reason;

		public string levelPlayerId;

		public long jetton;
	}

	[Serializable]
	public class SC_SUBS_REFRESH_BALANCE
	{
		public int logicSeq;

		public long allPacketJetton;
	}

	[Serializable]
	public class CS_SUBS_SET_FULL
	{
		public int card;
	}

	[Serializable]
	public class CS_SUBS_SEND_BET
	{
		public int betType;
	}

	[Serializable]
	public class CS_SUBS_CALL_IN
	{
		public long nowCoin;

		public int callCoinCount;
	}
}

/// <summary>
/// The states of a seven-poker round, in the order the round goes through them.
/// </summary>
public enum Poker7GameState
{
	enGameState_noStart,
	enGameState_waitBet_1,
	enGameState_sendCard_1,
	enGameState_waitBet_2,
	enGameState_sendCard_2,
	enGameState_waitBet_3,
	enGameState_sendCard_3,
	enGameState_waitBet_4,
	enGameState_sendCard_4,
	enGameState_waitCompareCard,
	enGameState_CompareCard,
	enGameState_CompareCard_2
}

/// <summary>
/// A game-6 server message as the table reads it: subCmd is the sub-command, and the field for
/// that sub-command holds its private data.
/// </summary>
public class Game6Message
{
	public int subCmd;

	public Poker7Proto.SC_SUBS_CALL_IN callIn;

	public Poker7Proto.SC_SUBS_SET_FULL setFull;

	public Poker7Proto.SC_SUBS_SEND_BET sendBet;

	public Poker7Proto.SC_SUBS_SEND_HAND_CARD handCard;

	public Poker7Proto.SC_SUBS_COMP_CARDS_RES compareCards;

	public Poker7Proto.SC_SUBS_GAME_START gameStart;

	public Poker7Proto.SC_SUBS_GAME_STATUS gameStatus;

	public Poker7Proto.SC_SUBS_COMP_CARDS_RES result;

	public Poker7Proto.SC_SUBS_REFRESH_BALANCE refreshBalance;

	public Poker7Proto.SC_SUBS_ROOM_BACKLOBBY backLobby;

	/// <summary>
	/// Reads the game message: 1/2 call in/out, 3 FUL set, 4/5 bet, 6 hand cards, 7 compare,
	/// 8 result, 9 game start, 10 game status, 13 back to the lobby, 15 balance.
	/// </summary>
	public Game6Message(ClientProto.SC_CMD_GAME_MESSAGE message)
	{
		this.subCmd = message.subcmd;
		string json = message.body.privatedata;
		switch (this.subCmd)
		{
			case 1:
			case 2:
				this.callIn = JsonUtility.FromJson<Poker7Proto.SC_SUBS_CALL_IN>(json);
				break;
			case 3:
				this.setFull = JsonUtility.FromJson<Poker7Proto.SC_SUBS_SET_FULL>(json);
				break;
			case 4:
			case 5:
				this.sendBet = JsonUtility.FromJson<Poker7Proto.SC_SUBS_SEND_BET>(json);
				break;
			case 6:
				this.handCard = JsonUtility.FromJson<Poker7Proto.SC_SUBS_SEND_HAND_CARD>(json);
				break;
			case 7:
				this.compareCards = JsonUtility.FromJson<Poker7Proto.SC_SUBS_COMP_CARDS_RES>(json);
				break;
			case 8:
				this.result = JsonUtility.FromJson<Poker7Proto.SC_SUBS_COMP_CARDS_RES>(json);
				break;
			case 9:
				this.gameStart = JsonUtility.FromJson<Poker7Proto.SC_SUBS_GAME_START>(json);
				break;
			case 10:
				this.gameStatus = JsonUtility.FromJson<Poker7Proto.SC_SUBS_GAME_STATUS>(json);
				break;
			case 13:
				this.backLobby = JsonUtility.FromJson<Poker7Proto.SC_SUBS_ROOM_BACKLOBBY>(json);
				break;
			case 15:
				this.refreshBalance = JsonUtility.FromJson<Poker7Proto.SC_SUBS_REFRESH_BALANCE>(json);
				break;
		}
	}
}
