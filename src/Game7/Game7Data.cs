using System;

namespace Game7
{
	/// <summary>
	/// One past round for the history page.
	/// </summary>
	[Serializable]
	public class HistoryData
	{
		/// <summary>
		/// True appends the row to the list; false replaces the list with it.
		/// </summary>
		public bool isAdd;
		public string game;
		public string periode;
		public string type;
		public long amount;
		public long balance;
		public int roomId;
	}

	/// <summary>
	/// Per bet type two numbers: the payout's two sides on the payout page, the min and max stake
	/// on the limits page. A type whose second number is 0 is not offered.
	/// </summary>
	[Serializable]
	public class PayoutData
	{
		public float[] straight;
		public float[] redblack;
		public float[] smallbig;
		public float[] evenodd;
		public float[] dozen;
		public float[] head;
		public float[] evenoddbig;
		public float[] evenoddsmall;
	}

	/// <summary>
	/// The request for a past round's detail.
	/// </summary>
	[Serializable]
	public class CS_SUBS_QUERY_ROOM_HISTROY_DETAIL
	{
		public int periode;
		public string type;
		public int roomId;
	}

	/// <summary>
	/// Game 7's text keys; their names are the keys of the phrase table.
	/// </summary>
	public enum Game7TextKey
	{
		KEY_GAME7_PAYOUT_TYPE_STRAIGHTSINGLE,
		KEY_GAME7_PAYOUT_TYPE_REDBLACK,
		KEY_GAME7_PAYOUT_TYPE_SMALLBIG,
		KEY_GAME7_PAYOUT_TYPE_EVENODD,
		KEY_GAME7_PAYOUT_TYPE_DOZEN,
		KEY_GAME7_PAYOUT_TYPE_HEAD,
		KEY_GAME7_PAYOUT_TYPE_BIGEVENODD,
		KEY_GAME7_PAYOUT_TYPE_SMALLEVENODD,
		KEY_GAME7_PAYOUT_TYPE_VALUE
	}
}
