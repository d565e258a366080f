/// <summary>
/// Abstract localization backend: setup, game kind, and id-based lookup of texts and sound names.
/// </summary>
internal abstract class LocManagerBase
{
	internal abstract KeyWord.GameKind GetGameName();
	internal abstract void Init();
	internal abstract string GetText(int id, TextKind kind);
	internal abstract string GetSoundName(int id);
	protected virtual void ReleaseResources()
	{
	}

	~LocManagerBase()
	{
	}
}
