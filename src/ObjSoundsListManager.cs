/// <summary>
/// The lobby's object sounds.
/// </summary>
public class ObjSoundsListManager
{
	/// <summary>
	/// The kinds of lobby sound; each plays the sound of its name.
	/// </summary>
	public enum ObjSoundsType
	{
		CommonButton
	}
}
