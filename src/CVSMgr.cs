using UnityEngine;

/// <summary>
/// Loads the players' face art.
/// </summary>
public static class CVSMgr
{
	public static Sprite LoadThumbFaceIcon(int id)
	{
		return Resources.Load<Sprite>("Face/thumb_face_" + id);
	}
}
