using System;
using System.Collections.Generic;

namespace JokerPokerProto
{
	/// <summary>
	/// The table's own room data, the room's private JSON: the logic sequence, the room's bet type
	/// and the odds the player may choose.
	/// </summary>
	[Serializable]
	public class TableInfo
	{
		public int logicSeq;

		public int roomType;

		public List<int> betArry;
	}

	/// <summary>
	/// The body of the coin requests (refresh and save coins).
	/// </summary>
	[Serializable]
	public class CS_SUBS_GAME_START
	{
		public int iBet;
	}

	/// <summary>
	/// The reply to both coin requests: the logic sequence and the coins won; the start's reply
	/// also brings the hand: whether it is dealt and not yet over, its win type (0 none) and its
	/// jackpot reward (0 none, 1 big, 2 small).
	/// </summary>
	[Serializable]
	public class SC_SUBS_GAME_START
	{
		public int logicSeq;

		public bool isDeal;

		public int cardWinType;

		public long winCoin;

		public int rewardType;
	}

	/// <summary>
	/// The jackpot query's reply: the logic sequence, the local and the online jackpot.
	/// </summary>
	[Serializable]
	public class SC_SUBS_QUERY_JACKPOT
	{
		public int logicSeq;

		public long localJackpotScore;

		public long onlineJackpotScore;
	}

	/// <summary>
	/// The answer to leaving the table: whose leave, whether it is granted, its reason and the
	/// player's coins (-999999999 for none).
	/// </summary>
	[Serializable]
	public class SC_SUBS_LEAVE
	{
		public string levelPlayerId;

		public bool result;

		public string reason;

		public long jetton;
	}
}
