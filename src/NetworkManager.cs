using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The connection to the game server: each message is one JSON line over TCP. Lines are read on a
/// background thread and handed, on the frames, to the handlers registered for their cmd.
/// </summary>
public class NetworkManager : LMMonoSingleton<NetworkManager>
{
	public delegate void NotifyAction(NetMsg msg);

	/// <summary>
	/// The default server, used when the config names no test server. It is a setting that points
	/// at this machine.
	/// </summary>
	public static string DefaultHost = "127.0.0.1";

	public static int DefaultPort = 7100;

	private readonly Dictionary<MsgDef, NotifyAction> mHandlers = new Dictionary<MsgDef, NotifyAction>();

	private readonly ConcurrentQueue<string> mReceived = new ConcurrentQueue<string>();

	private TcpClient mClient;

	private StreamWriter mWriter;

	private string mHost;

	private int mPort;

	private float mReconnectTime = -1f;

	public static void OnCallBackEventClick()
	{
		Connect(DefaultHost, DefaultPort);
	}

	public static void Connect(string ip, int port)
	{
		NetworkManager instance = GetInstance();
		instance.mHost = ip;
		instance.mPort = port;
		instance.Disconnect();
		try
		{
			TcpClient client = new TcpClient();
			client.Connect(ip, port);
			NetworkStream stream = client.GetStream();
			instance.mClient = client;
			instance.mWriter = new StreamWriter(stream, new UTF8Encoding(false));
			instance.mWriter.AutoFlush = true;
			instance.mWriter.NewLine = "\n";
			StreamReader reader = new StreamReader(stream, Encoding.UTF8);
			Thread thread = new Thread(() => instance.ReadLines(client, reader));
			thread.IsBackground = true;
			thread.Start();
			Debug.Log("connected to " + ip + ":" + port);
		}
		catch (SocketException e)
		{
			Debug.LogError("connect to " + ip + ":" + port + " failed: " + e.Message);
		}
	}

	/// <summary>
	/// Sends one request. The second argument is false at every call and changes nothing here.
	/// </summary>
	public static void Send(string json, bool flag)
	{
		NetworkManager instance = GetInstance();
		if (instance.mWriter == null)
		{
			Debug.LogError("not connected, dropped: " + json);
			return;
		}
		try
		{
			instance.mWriter.WriteLine(json);
		}
		catch (IOException e)
		{
			Debug.LogError("send failed: " + e.Message);
			instance.Disconnect();
		}
	}

	public static void AddEvent(MsgDef cmd, NotifyAction action)
	{
		NetworkManager instance = GetInstance();
		NotifyAction handlers;
		instance.mHandlers.TryGetValue(cmd, out handlers);
		instance.mHandlers[cmd] = handlers + action;
	}

	public static void RemoveEvent(MsgDef cmd, NotifyAction action)
	{
		NetworkManager instance = GetInstanceWithoutCreate();
		NotifyAction handlers;
		if (instance != null && instance.mHandlers.TryGetValue(cmd, out handlers))
		{
			instance.mHandlers[cmd] = handlers - action;
		}
	}

	/// <summary>
	/// Sets the time at which a dropped connection is made again to the last server.
	/// </summary>
	public static void SetReconnectTime(float time)
	{
		GetInstance().mReconnectTime = time;
	}

	/// <summary>
	/// Drops the connection at once.
	/// </summary>
	public static void CloseConnection()
	{
		GetInstance().Disconnect();
	}

	/// <summary>
	/// Hands one received line to the handlers of its cmd.
	/// </summary>
	internal void Dispatch(string line)
	{
		NetMsg msg;
		try
		{
			msg = new NetMsg(line);
		}
		catch (Exception e)
		{
			Debug.LogError("bad message: " + line + " (" + e.Message + ")");
			return;
		}
		NotifyAction handlers;
		if (this.mHandlers.TryGetValue((MsgDef)msg.cmd, out handlers) && handlers != null)
		{
			handlers(msg);
		}
		else
		{
			Debug.Log("no handler for cmd " + msg.cmd);
		}
	}

	private void ReadLines(TcpClient client, StreamReader reader)
	{
		try
		{
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				if (line.Trim().Length > 0)
				{
					this.mReceived.Enqueue(line);
				}
			}
		}
		catch (IOException)
		{
		}
		catch (ObjectDisposedException)
		{
		}
	}

	private void Disconnect()
	{
		if (this.mClient != null)
		{
			this.mClient.Close();
		}
		this.mClient = null;
		this.mWriter = null;
	}

	private void Update()
	{
		string line;
		while (this.mReceived.TryDequeue(out line))
		{
			this.Dispatch(line);
		}
		if (this.mClient == null && this.mHost != null && this.mReconnectTime >= 0f && Time.realtimeSinceStartup >= this.mReconnectTime)
		{
			this.mReconnectTime = -1f;
			Connect(this.mHost, this.mPort);
		}
	}

	private void OnDestroy()
	{
		this.Disconnect();
	}
}
