/// <summary>
/// The buttons a message box shows.
/// </summary>
public enum MessageBoxType
{
	enMessageBoxType_OK,
	enMessageBoxType_OK_CACNEL
}

/// <summary>
/// The button pressed on a message box.
/// </summary>
public enum UIEventType
{
	enUIEventType_OK,
	enUIEventType_CANCEL
}

/// <summary>
/// Told which button closed a message box.
/// </summary>
public delegate void MessageBoxCallback(UIEventType eventType);
