using System;
using UnityEngine;

/// <summary>
/// The start: makes the managers and starts the login flow. The login screen then connects
/// through SetPlatform or the default server.
/// </summary>
public class Boot : LMMonoSingleton<Boot>
{
	private const string DEVICE_TOKEN_KEY = "DEVICE_TOKEN";

	private void Awake()
	{
		LMMonoSingleton<NetworkManager>.GetInstance();
		LMMonoSingleton<GlobalEventNotify>.GetInstance();
		LMMonoSingleton<GameManager>.GetInstance();
		LMMonoSingleton<LocManager>.GetInstance();
		LMMonoSingleton<SoundManager>.GetInstance();
		LMMonoSingleton<GameStateManager>.GetInstance();
		LMMonoSingleton<LobbyManager>.GetInstance();
		LMMonoSingleton<LoginManager>.GetInstance().Init();
	}

	/// <summary>
	/// Connects to the server at the address.
	/// </summary>
	public void SetPlatform(string ip, int port)
	{
		NetworkManager.Connect(ip, port);
	}

	/// <summary>
	/// This device's token, made once and kept.
	/// </summary>
	public string GetDeviceToken()
	{
		string token = PlayerPrefs.GetString(DEVICE_TOKEN_KEY, string.Empty);
		if (token == string.Empty)
		{
			token = Guid.NewGuid().ToString("N");
			PlayerPrefs.SetString(DEVICE_TOKEN_KEY, token);
		}
		return token;
	}
}
