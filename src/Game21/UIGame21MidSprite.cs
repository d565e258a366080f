using System;
using System.Collections;
using System.Collections.Generic;
using BirdsPartyProto;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game 21's board. It holds the symbols column by column (from the bottom; a column may hold
/// more symbols than the board shows, which fall in as the ones below explode), drops them in,
/// plays each deletion of a spin, and shows each layer's progress slots.
/// </summary>
public class UIGame21MidSprite : MonoBehaviour
{
	/// <summary>
	/// What the board is doing.
	/// </summary>
	public enum DropStatus
	{
		Default,
		Drop,
		Explosion,
		Settlement
	}

	/// <summary>
	/// The seconds of the drop, of an explosion, and of the settlement of a win.
	/// </summary>
	private const float DROP_TIME = 0.5f;

	private const float EXPLOSION_TIME = 0.4f;

	private const float SETTLEMENT_TIME = 1f;

	/// <summary>
	/// The parent of the symbols' cells.
	/// </summary>
	[SerializeField]
	private Transform m_Board;

	/// <summary>
	/// For each layer (levels 1 to Game21Defines.LEVEL_COUNT, then the free game) the parent of its progress slots.
	/// </summary>
	[SerializeField]
	private Transform[] m_LevelSymbols;

	/// <summary>
	/// Where the free game's wing starts and ends.
	/// </summary>
	[SerializeField]
	private Transform m_WingFrom;

	[SerializeField]
	private Transform m_WingTo;

	/// <summary>
	/// The height of one symbol.
	/// </summary>
	[SerializeField]
	private float m_SpriteHeight = 100f;

	public event Action onDropOver;

	/// <summary>
	/// Told of each deletion: the win so far, the deletion's number in the spin, and how many of
	/// the level's symbol it removed.
	/// </summary>
	public event Action<long, int, int> onSpriteExplosion;

	public event Action<DropStatus> onDropStatusChange;

	private DropStatus mStatus;

	private readonly List<List<int>> mColumns = new List<List<int>>();

	private readonly List<Image> mCells = new List<Image>();

	private int mRows;

	private Coroutine mDropCor;

	public void Init()
	{
		this.StopDrop();
		this.ClearBoard();
	}

	/// <summary>
	/// What the board is doing.
	/// </summary>
	public DropStatus GetDropStatus()
	{
		return this.mStatus;
	}

	/// <summary>
	/// Stops the drop where it is; the board is idle.
	/// </summary>
	public void StopDrop()
	{
		if (this.mDropCor != null)
		{
			base.StopCoroutine(this.mDropCor);
			this.mDropCor = null;
		}
		DOTween.Kill(this, true);
		this.SetStatus(DropStatus.Default);
	}

	/// <summary>
	/// Puts the symbols on the board, one array per column from the bottom; the board is as many
	/// rows high as it has columns.
	/// </summary>
	public void SetSymbols(int[][] columns)
	{
		this.mColumns.Clear();
		foreach (int[] column in columns)
		{
			this.mColumns.Add(column == null ? new List<int>() : new List<int>(column));
		}
		foreach (Image cell in this.mCells)
		{
			UnityEngine.Object.Destroy(cell.gameObject);
		}
		this.mCells.Clear();
		this.mRows = columns.Length;
		for (int i = 0; i < this.mRows * this.mRows; i++)
		{
			GameObject cell = new GameObject("cell" + (i / this.mRows) + "_" + (i % this.mRows), typeof(RectTransform));
			cell.transform.SetParent(this.m_Board, false);
			this.mCells.Add(cell.AddComponent<Image>());
		}
		this.ShowSymbols();
	}

	/// <summary>
	/// Starts the drop: the board falls in, then each deletion explodes and the symbols above fall
	/// into its places; the win counts from startWin and ends at totalWin. onDropOver ends it.
	/// </summary>
	public void StartDrop(DelSymbolList[] delInfo, long totalWin, int symbol, long startWin, int bet)
	{
		this.mDropCor = base.StartCoroutine(this.DropRoutine(delInfo, totalWin, symbol, startWin));
	}

	/// <summary>
	/// The path of the free game's wing.
	/// </summary>
	public Tuple<Vector3, Vector3> GetWingPath()
	{
		return new Tuple<Vector3, Vector3>(this.m_WingFrom.position, this.m_WingTo.position);
	}

	/// <summary>
	/// Empties the board.
	/// </summary>
	public void ClearBoard()
	{
		this.mColumns.Clear();
		this.ShowSymbols();
	}

	/// <summary>
	/// Shows the first count progress slots of the layer and hides the others.
	/// </summary>
	public void ShowLevelSymbols(int count, int level)
	{
		Transform slots = this.m_LevelSymbols[level - 1];
		for (int i = 0; i < slots.childCount; i++)
		{
			slots.GetChild(i).gameObject.SetActive(i < count);
		}
	}

	/// <summary>
	/// Hides one progress slot of the layer, as the level's symbol explodes.
	/// </summary>
	public void HideLevelSymbol(int index, int level)
	{
		Transform slots = this.m_LevelSymbols[level - 1];
		if (index < slots.childCount)
		{
			slots.GetChild(index).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The height of one symbol.
	/// </summary>
	public float GetSpriteHeight()
	{
		return this.m_SpriteHeight;
	}

	/// <summary>
	/// The board grows in again.
	/// </summary>
	public IEnumerator GrowInBoard()
	{
		this.m_Board.localScale = Vector3.zero;
		this.m_Board.DOScale(1f, DROP_TIME).SetTarget(this);
		yield return new WaitForSeconds(DROP_TIME);
	}

	private IEnumerator DropRoutine(DelSymbolList[] delInfo, long totalWin, int symbol, long startWin)
	{
		this.SetStatus(DropStatus.Drop);
		this.FallIn(this.m_SpriteHeight * this.mRows);
		yield return new WaitForSeconds(DROP_TIME);
		long win = startWin;
		for (int i = 0; delInfo != null && i < delInfo.Length; i++)
		{
			this.SetStatus(DropStatus.Explosion);
			SymbolInfo[] points = (SymbolInfo[])delInfo[i].allPoint.Clone();
			int symbolCount = 0;
			foreach (SymbolInfo point in points)
			{
				this.mCells[point.posx * this.mRows + point.posy].transform.DOScale(0f, EXPLOSION_TIME).SetTarget(this);
				if (point.symbol == symbol)
				{
					symbolCount++;
				}
			}
			yield return new WaitForSeconds(EXPLOSION_TIME);
			// Taken out from the top down, so the places of the lower ones stay.
			Array.Sort(points, (SymbolInfo A, SymbolInfo B) => B.posy.CompareTo(A.posy));
			foreach (SymbolInfo point in points)
			{
				this.mColumns[point.posx].RemoveAt(point.posy);
			}
			this.ShowSymbols();
			this.FallIn(this.m_SpriteHeight);
			win += delInfo[i].winScore;
			if (this.onSpriteExplosion != null)
			{
				this.onSpriteExplosion(win, i + 1, symbolCount);
			}
			yield return new WaitForSeconds(DROP_TIME);
		}
		if (totalWin > startWin)
		{
			this.SetStatus(DropStatus.Settlement);
			yield return new WaitForSeconds(SETTLEMENT_TIME);
		}
		this.mDropCor = null;
		this.SetStatus(DropStatus.Default);
		if (this.onDropOver != null)
		{
			this.onDropOver();
		}
	}

	/// <summary>
	/// Shows in each cell the symbol at its place, or nothing.
	/// </summary>
	private void ShowSymbols()
	{
		for (int i = 0; i < this.mCells.Count; i++)
		{
			int x = i / this.mRows;
			int y = i % this.mRows;
			bool has = x < this.mColumns.Count && y < this.mColumns[x].Count;
			this.mCells[i].gameObject.SetActive(has);
			this.mCells[i].transform.localScale = Vector3.one;
			if (has)
			{
				this.mCells[i].sprite = Resources.Load<Sprite>("Game21/symbol_" + this.mColumns[x][y]);
			}
		}
	}

	/// <summary>
	/// The cells fall into their places from the given height above.
	/// </summary>
	private void FallIn(float height)
	{
		for (int i = 0; i < this.mCells.Count; i++)
		{
			Vector3 place = new Vector3(i / this.mRows, i % this.mRows, 0f) * this.m_SpriteHeight;
			this.mCells[i].transform.localPosition = place + Vector3.up * height;
			this.mCells[i].transform.DOLocalMove(place, DROP_TIME).SetTarget(this);
		}
	}

	private void SetStatus(DropStatus status)
	{
		if (this.mStatus == status)
		{
			return;
		}
		this.mStatus = status;
		if (this.onDropStatusChange != null)
		{
			this.onDropStatusChange(status);
		}
	}
}
