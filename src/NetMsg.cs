using System;
using UnityEngine;

/// <summary>
/// One message received from the server: its command number and its JSON line.
/// </summary>
public class NetMsg
{
	public int cmd;

	/// <summary>
	/// The message's JSON as it was received.
	/// </summary>
	public string json;

	public NetMsg(string json)
	{
		this.json = json;
		this.cmd = JsonUtility.FromJson<Head>(json).cmd;
	}

	public T Parse<T>()
	{
		return JsonUtility.FromJson<T>(this.json);
	}

	[Serializable]
	private class Head
	{
		public int cmd;
	}
}
