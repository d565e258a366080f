using UnityEngine;

/// <summary>
/// The cashier page, opened for a room.
/// </summary>
public class UIBankPage : MonoBehaviour
{
	public string mRoomId;

	public void OpenBankPage(bool isInGame, bool isRecord, string roomId)
	{
		this.mRoomId = roomId;
	}
}

/// <summary>
/// The cashier page of the vertical layout, which asks for the bank rules first.
/// </summary>
public class UIBankPageForVertical : UIBankPage
{
	public void OpenBankPage(bool isInGame, bool isRecord, string roomId, bool isRule)
	{
		base.OpenBankPage(isInGame, isRecord, roomId);
	}
}

/// <summary>
/// The cashier page of the live app.
/// </summary>
public class UIBankGartaroPage : UIBankPage
{
}
