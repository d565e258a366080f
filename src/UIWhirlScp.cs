using System;
using UnityEngine;

/// <summary>
/// Watches the screen turn and tells its handlers the new direction.
/// </summary>
public class UIWhirlScp : MonoBehaviour
{
	public enum Direction
	{
		Horizontal,
		Vertical
	}

	private Action<Direction> mHandlers;

	private Direction mDirection;

	/// <summary>
	/// Adds a handler told when the screen turns.
	/// </summary>
	public void AddHandler(Action<Direction> handler)
	{
		this.mHandlers += handler;
	}

	/// <summary>
	/// Removes a handler.
	/// </summary>
	public void RemoveHandler(Action<Direction> handler)
	{
		this.mHandlers -= handler;
	}

	private void Awake()
	{
		this.mDirection = UIWhirlScp.Current();
	}

	private void Update()
	{
		Direction direction = UIWhirlScp.Current();
		if (direction != this.mDirection)
		{
			this.mDirection = direction;
			if (this.mHandlers != null)
			{
				this.mHandlers(direction);
			}
		}
	}

	private static Direction Current()
	{
		return Screen.width >= Screen.height ? Direction.Horizontal : Direction.Vertical;
	}
}
