using UnityEngine;

/// <summary>
/// A component that the game keeps one of: GetInstance finds it in the scene, or makes its object
/// when there is none; GetInstanceWithoutCreate only finds it.
/// </summary>
public class LMMonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T mInstance;

	public static T GetInstance()
	{
		if (GetInstanceWithoutCreate() == null)
		{
			GameObject obj = new GameObject(typeof(T).Name);
			Object.DontDestroyOnLoad(obj);
			mInstance = obj.AddComponent<T>();
		}
		return mInstance;
	}

	public static T GetInstanceWithoutCreate()
	{
		if (mInstance == null)
		{
			mInstance = Object.FindObjectOfType<T>();
		}
		return mInstance;
	}
}
