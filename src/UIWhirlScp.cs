using System;
using UnityEngine;

/// <summary>
/// Watches the screen turn and tells its handlers the new direction.
/// </summary>
public class UIWhirlScp : MonoBehaviour
{
	public enum a
	{
		Horizontal,
		Vertical
	}

	private Action<a> mHandlers;

	private a mDirection;

	/// <summary>
	/// Adds a handler told when the screen turns.
	/// </summary>
	public void mok(Action<a> handler)
	{
		this.mHandlers += handler;
	}

	/// <summary>
	/// Removes a handler.
	/// </summary>
	public void mol(Action<a> handler)
	{
		this.mHandlers -= handler;
	}

	private void Awake()
	{
		this.mDirection = UIWhirlScp.Current();
	}

	private void Update()
	{
		a direction = UIWhirlScp.Current();
		if (direction != this.mDirection)
		{
			this.mDirection = direction;
			if (this.mHandlers != null)
			{
				this.mHandlers(direction);
			}
		}
	}

	private static a Current()
	{
		return Screen.width >= Screen.height ? a.Horizontal : a.Vertical;
	}
}
