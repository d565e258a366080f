using System;

namespace ClientProto
{
	/// <summary>
	/// The buy-in limits of a poker room, the JSON in its room info's fixRoomPrivate.
	/// </summary>
	[Serializable]
	public class FixRoomTexasInfo
	{
		public long minGold;

		public long maxGold;
	}
}

namespace TexaspokerProto
{
	/// <summary>
	/// A seat's row in a past hand; bIsSet is false for a chair that was empty.
	/// </summary>
	[Serializable]
	public class hisMemberInfo
	{
		public bool bIsSet;

		public string name;

		public int[] handCards;

		public long winJetton;
	}

	/// <summary>
	/// A player's hand at the showdown.
	/// </summary>
	[Serializable]
	public class CmpPlayer
	{
		public int[] handCards;
	}

	/// <summary>
	/// What a seat wins from one pot.
	/// </summary>
	[Serializable]
	public class PotCmpRes
	{
		public long winJetton;
	}
}

namespace texaspb
{
	/// <summary>
	/// A player's bet in the turn.
	/// </summary>
	public enum BetState
	{
	}
}
