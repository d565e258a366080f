using UnityEngine;

/// <summary>
/// The vertical lobby page: a click on a game's board enters that game, as on the horizontal one.
/// </summary>
public class UILobbyForVerticalReal : MonoBehaviour
{
	/// <summary>
	/// The vertical lobby page that is up, or null.
	/// </summary>
	public static UILobbyForVerticalReal GetInstance()
	{
		return Object.FindObjectOfType<UILobbyForVerticalReal>();
	}

	public void OnBoardItemClick(string gameId)
	{
		LMMonoSingleton<LobbyManager>.GetInstance().RequestEnterRoom(gameId, string.Empty, -1L);
	}
}
