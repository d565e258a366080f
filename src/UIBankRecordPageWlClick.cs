/*
 * Handles a click on a bank record row. It reads the sibling "time" Text under the row's parent,
 * plays a click sound and keeps the text before the first space. It then asks LobbyManager for
 * lobby or number-game bank records, depending on recordType, which must be set beforehand.
 */
using System;
using DG.Tweening;
using msg.Task;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal sealed class UIBankRecordPageWlClick : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
{
	/// <summary>
	/// Repeats OnPointerClick's steps; the EventSystem itself invokes OnPointerClick.
	/// </summary>
	public void HandleClick(PointerEventData eventData)
	{
		if (eventData.pointerEnter != null)
		{
			string text = base.gameObject.transform.parent.Find("time").GetComponent<Text>().text;
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(CommonSound.xs);
			// Split always yields at least one element, so [0] exists. Text without a space is
			// kept whole, e.g. "A B" gives "A".
			text = text.Split(new char[]
			{
				' '
			})[0];
			UIBankRecordPageWlClick.RecordType type = this.recordType;
			if (type != UIBankRecordPageWlClick.RecordType.Lobby)
			{
				if (type == UIBankRecordPageWlClick.RecordType.NumberGame)
				{
					Debug.Log("cur is number game 。。。。 ");
					LMMonoSingleton<LobbyManager>.GetInstance().RequestNumberGameBankRecord(88, text, 1);
				}
			}
			else
			{
				LMMonoSingleton<LobbyManager>.GetInstance().RequestBankRecord(67, text, 1);
			}
		}
	}

	/// <summary>
	/// SetRecordType and AssignRecordType store the same field identically.
	/// </summary>
	internal void SetRecordType(UIBankRecordPageWlClick.RecordType type)
	{
		this.recordType = type;
	}

	internal void AssignRecordType(UIBankRecordPageWlClick.RecordType type)
	{
		this.recordType = type;
	}

	internal enum RecordType
	{
		Lobby,
		NumberGame
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.pointerEnter != null)
		{
			string text = base.gameObject.transform.parent.Find("time").GetComponent<Text>().text;
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(CommonSound.xs);
			text = text.Split(new char[]
			{
				' '
			})[0];
			// Any value besides these two requests nothing.
			switch (recordType)
			{
			case UIBankRecordPageWlClick.RecordType.Lobby:
				LMMonoSingleton<LobbyManager>.GetInstance().RequestBankRecord(67, text, 1);
				break;
			case UIBankRecordPageWlClick.RecordType.NumberGame:
				Debug.Log("cur is number game 。。。。 ");
				LMMonoSingleton<LobbyManager>.GetInstance().RequestNumberGameBankRecord(88, text, 1);
				break;
			}
		}
	}

	/// <summary>
	/// Defaults to Lobby until a setter runs.
	/// </summary>
	private UIBankRecordPageWlClick.RecordType recordType;
}
