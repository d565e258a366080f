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
	/// The jackpot query's reply: the local and the online jackpot.
	/// </summary>
	[Serializable]
	public class SC_SUBS_QUERY_JACKPOT
	{
		public long localJackpotScore;

		public long onlineJackpotScore;
	}
}
