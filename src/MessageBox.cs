/// <summary>
/// The buttons a message box shows.
/// </summary>
public enum nf
{
	enMessageBoxType_OK,
	enMessageBoxType_OK_CACNEL
}

/// <summary>
/// The button pressed on a message box.
/// </summary>
public enum ng
{
	enUIEventType_OK,
	enUIEventType_CANCEL
}

/// <summary>
/// Told which button closed a message box.
/// </summary>
public delegate void nh(ng eventType);
