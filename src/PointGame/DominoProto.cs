using System;

namespace DominoProto
{
	/// <summary>
	/// A seat's row in a past hand, with the chair, the bet, the head and the fee.
	/// </summary>
	[Serializable]
	public class hisMemberInfo : TexaspokerProto.hisMemberInfo
	{
		public int iChairId;

		/// <summary>
		/// 1 for a player who folded.
		/// </summary>
		public int betState;

		public string icon;

		public long feeJetton;
	}

	[Serializable]
	public class CmpPlayer : TexaspokerProto.CmpPlayer
	{
	}

	[Serializable]
	public class PotCmpRes : TexaspokerProto.PotCmpRes
	{
	}

	/// <summary>
	/// A chair during the hand: its player and chips, and whether the player is in the hand.
	/// </summary>
	[Serializable]
	public class ChairStatus
	{
		public bool bIsSet;

		public string playerNickName;

		public long totalJetton;

		public bool isPlaying;
	}
}
