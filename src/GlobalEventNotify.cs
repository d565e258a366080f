using System;
using System.Collections.Generic;

/// <summary>
/// The events that carry the server's room and game messages to the game tables: 6 the room data
/// changed, 9 a game message, 14 the room was entered again.
/// </summary>
public class GlobalEventNotify : LMMonoSingleton<GlobalEventNotify>
{
	private readonly Dictionary<int, Action<int, object>> mEvents = new Dictionary<int, Action<int, object>>();

	/// <summary>
	/// Adds a handler for the event.
	/// </summary>
	public void AddEvent(int eventId, Action<int, object> handler)
	{
		Action<int, object> handlers;
		this.mEvents.TryGetValue(eventId, out handlers);
		this.mEvents[eventId] = handlers + handler;
	}

	/// <summary>
	/// Removes a handler of the event.
	/// </summary>
	public void RemoveEvent(int eventId, Action<int, object> handler)
	{
		Action<int, object> handlers;
		if (this.mEvents.TryGetValue(eventId, out handlers))
		{
			this.mEvents[eventId] = handlers - handler;
		}
	}

	/// <summary>
	/// Hands the data to the event's handlers; false when it has none.
	/// </summary>
	public bool Notify(int eventId, object data)
	{
		Action<int, object> handlers;
		if (this.mEvents.TryGetValue(eventId, out handlers) && handlers != null)
		{
			handlers(eventId, data);
			return true;
		}
		return false;
	}
}
