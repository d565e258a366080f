using UnityEngine;

/// <summary>
/// The horizontal lobby page: a click on a game icon enters that game.
/// </summary>
public class UILobby : MonoBehaviour
{
	/// <summary>
	/// The lobby page that is up, or null.
	/// </summary>
	public static UILobby GetInstance()
	{
		return Object.FindObjectOfType<UILobby>();
	}

	/// <summary>
	/// Asks to enter the game whose icon was clicked; the server picks the room.
	/// </summary>
	public void OnGameiconBtnClick(string gameId)
	{
		LMMonoSingleton<LobbyManager>.GetInstance().RequestEnterRoom(gameId, string.Empty, -1L);
	}
}
