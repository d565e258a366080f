using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The text and sound lookup. Every text key enum looks its key's name up in the phrase table
/// Data/Language.txt, one "KEY=text" a line; a key the table does not hold gives an empty string.
/// </summary>
public class LocManager : LMMonoSingleton<LocManager>
{
	/// <summary>
	/// Game 4's text when the coins are short of the room's minimum to sit down.
	/// </summary>
	public const LobbyTextKey KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH = LobbyTextKey.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH;

	private Dictionary<string, string> mPhrases;

	public string GetString(Enum key)
	{
		if (this.mPhrases == null)
		{
			this.mPhrases = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Data", "Language.txt")))
			{
				int index = line.IndexOf('=');
				if (index > 0)
				{
					this.mPhrases[line.Substring(0, index)] = line.Substring(index + 1);
				}
			}
		}
		string text;
		return this.mPhrases.TryGetValue(key.ToString(), out text) ? text : string.Empty;
	}

	/// <summary>
	/// The sound of a sound key: the clip of the same name.
	/// </summary>
	public AudioClip GetSound(Enum key)
	{
		return Resources.Load<AudioClip>("Sound/" + key);
	}
}
