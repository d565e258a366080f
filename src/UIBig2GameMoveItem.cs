/*
 * Renders one move-history row from a slash-separated string: the first field selects either a
 * plain banner line or a face icon beside a move text. Update_Info and UpdateSky_Info behave
 * identically. Both record the raw string and row number on the component before parsing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIBig2GameMoveItem : MonoBehaviour
{
	public void Update_Info(string _Txt, int _Num)
	{
		// The name, number and raw text are stored before any parsing, so they are set even if a
		// later int.Parse throws.
		base.transform.name = _Num.ToString();
		this.mCurNum = _Num;
		this.mFixPlayInfo = _Txt;
		string[] array = _Txt.Split(new char[]
		{
			'/'
		});
		// A "*" first field marks a banner row, which hides the info block and shows only field 1
		// as text.
		if (array[0] == "*")
		{
			this.infoParent.SetActive(false);
			this.gameStart.gameObject.SetActive(true);
			this.gameStart.text = array[1];
		}
		else
		{
			this.infoParent.SetActive(true);
			this.gameStart.gameObject.SetActive(false);
			// A "*1" first field shifts the fields by one, so "*1/5/Pair" gives face 5 and text
			// "Pair", while "12/Pass" gives face 12 and "Pass". A non-numeric face field makes
			// int.Parse throw.
			if (array[0] == "*1")
			{
				this.head.sprite = CVSMgr.LoadThumbFaceIcon(int.Parse(array[1]));
				this.playMove.text = array[2];
				return;
			}
			this.head.sprite = CVSMgr.LoadThumbFaceIcon(int.Parse(array[0]));
			this.playMove.text = array[1];
		}
	}

	/// <summary>
	/// This method uses the same parsing and layout as Update_Info.
	/// </summary>
	public void UpdateSky_Info(string _Txt, int _Num)
	{
		base.transform.name = _Num.ToString();
		this.mCurNum = _Num;
		this.mFixPlayInfo = _Txt;
		string[] array = _Txt.Split(new char[]
		{
			'/'
		});
		if (array[0] == "*")
		{
			this.infoParent.SetActive(false);
			this.gameStart.gameObject.SetActive(true);
			this.gameStart.text = array[1];
		}
		else
		{
			this.infoParent.SetActive(true);
			this.gameStart.gameObject.SetActive(false);
			if (array[0] == "*1")
			{
				this.head.sprite = CVSMgr.LoadThumbFaceIcon(int.Parse(array[1]));
				this.playMove.text = array[2];
				return;
			}
			this.head.sprite = CVSMgr.LoadThumbFaceIcon(int.Parse(array[0]));
			this.playMove.text = array[1];
		}
	}

	[SerializeField]
	private Text gameStart;

	[SerializeField]
	private Text playMove;

	[SerializeField]
	private Image head;

	[SerializeField]
	private GameObject infoParent;

	[HideInInspector]
	public string mFixPlayInfo;

	[HideInInspector]
	public int mCurNum;
}
