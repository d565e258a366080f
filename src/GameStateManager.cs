using UnityEngine;

/// <summary>
/// The program's state: "CStateLogin", "CStateHome" or "CStateGame". Entering "CStateHome" shows
/// the lobby page and leaving it closes the page. Entering "CStateGame" shows the table of the
/// selected game (page "Game" + its id) and starts it; leaving it removes the table and clears the
/// room entered.
/// </summary>
public class GameStateManager : LMMonoSingleton<GameStateManager>
{
	private string mCurState = "CStateLogin";

	private GameObject mTable;

	/// <summary>
	/// Goes to the state. The second argument is false at every call and changes nothing here.
	/// </summary>
	public static void ChangeState(string state, bool flag)
	{
		GameStateManager instance = GetInstance();
		if (instance.mTable != null)
		{
			Object.Destroy(instance.mTable);
			instance.mTable = null;
		}
		instance.mCurState = state;
		if (state == "CStateHome")
		{
			UIManager.Show(UIManager.UI_LOBBY, false);
		}
		else
		{
			UIManager.Close(UIManager.UI_LOBBY);
		}
		if (state != "CStateGame")
		{
			// Out of the game the player sits in no room any more.
			LobbyManager.GetInstance().SetSelectGame(null);
		}
		Debug.Log("state " + state);
		ClientProto.SC_CMD_ROOM_ENTER_body room = LobbyManager.GetInstance().GetSelectGame();
		if (state == "CStateGame" && room != null)
		{
			instance.mTable = UIManager.Show("Game" + room.gameid, false);
			if (instance.mTable != null)
			{
				instance.mTable.SendMessage("MyStart");
			}
		}
	}

	/// <summary>
	/// The current state's name.
	/// </summary>
	public static string GetCurState()
	{
		return GetInstance().mCurState;
	}
}
