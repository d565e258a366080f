using System;

namespace ClientProto
{
	/// <summary>
	/// Asks for the bank records of a day: cmd 67 for the lobby's, 88 for the number game's.
	/// </summary>
	[Serializable]
	public class CS_CMD_QUERY_BANK_RECORD
	{
		public int cmd;

		public CS_CMD_QUERY_BANK_RECORD_body body;
	}

	[Serializable]
	public class CS_CMD_QUERY_BANK_RECORD_body
	{
		public string date;

		public int page;
	}
}

/// <summary>
/// The task messages; UIBankRecordPageWlClick names the namespace and uses none of it.
/// </summary>
namespace msg.Task
{
}
