using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using ClientProto;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Each test starts on an empty scene, at time zero, with no saved settings, and with what the
	/// program prints kept for it.
	/// </summary>
	public abstract class EngineTest : IDisposable
	{
		private readonly TextWriter mConsole = Console.Out;

		private readonly StringWriter mPrinted = new StringWriter();

		private TcpListener mServer;

		private TcpClient mClient;

		private StreamReader mSent;

		protected EngineTest()
		{
			Engine.Reset();
			PlayerPrefs.DeleteAll();
			Console.SetOut(this.mPrinted);
		}

		public void Dispose()
		{
			Engine.Reset();
			Console.SetOut(this.mConsole);
			this.mClient?.Close();
			this.mServer?.Stop();
		}

		/// <summary>
		/// A new object with the component, its serialized references filled as a scene would.
		/// </summary>
		protected static T Make<T>(string name, int arrayLength = 1) where T : Component
		{
			GameObject obj = new GameObject(name);
			obj.SetActive(false);
			T component = obj.GetComponent<T>() ?? obj.AddComponent<T>();
			Engine.FillSerializedFields(component, arrayLength);
			return component;
		}

		/// <summary>
		/// Registers a page's prefab, made as Make makes it; gives a getter of the page shown.
		/// </summary>
		protected static Func<T> Page<T>(string id, int arrayLength = 1) where T : Component
		{
			Engine.AddResource(id, Make<T>(id, arrayLength).gameObject);
			return () => GameObject.Find(id) == null ? null : GameObject.Find(id).GetComponent<T>();
		}

		/// <summary>
		/// A new child object laid out in the parent.
		/// </summary>
		protected static GameObject Node(Transform parent, string name)
		{
			GameObject node = new GameObject(name, typeof(RectTransform));
			node.transform.SetParent(parent, false);
			return node;
		}

		protected static void Set(object target, string field, object value)
		{
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
		}

		protected static T Get<T>(object target, string field)
		{
			return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
		}

		/// <summary>
		/// The object at the path below the owner, or in the scene when there is no owner.
		/// </summary>
		protected static GameObject Obj(Component owner, string path)
		{
			return owner == null ? GameObject.Find(path) : owner.transform.Find(path).gameObject;
		}

		protected static T Part<T>(Component owner, string path) where T : Component
		{
			return Obj(owner, path).GetComponent<T>();
		}

		/// <summary>
		/// The table the paths of Find, Shown, Click and Text start from; none: the scene.
		/// </summary>
		protected virtual Component Root
		{
			get { return null; }
		}

		protected T Find<T>(string path) where T : Component
		{
			return Part<T>(this.Root, path);
		}

		protected bool Shown(string path)
		{
			return Obj(this.Root, path).activeSelf;
		}

		/// <summary>
		/// A click on the button, which a hidden or disabled button ignores.
		/// </summary>
		protected void Click(string path)
		{
			this.Find<Button>(path).OnPointerClick(null);
		}

		/// <summary>
		/// Runs the button's click listeners, whether it is shown or not.
		/// </summary>
		protected void Invoke(string path)
		{
			this.Find<Button>(path).onClick.Invoke();
		}

		protected string Text(string path)
		{
			return this.Find<Text>(path).text;
		}

		/// <summary>
		/// What the program printed since the test began.
		/// </summary>
		protected string Printed()
		{
			return this.mPrinted.ToString();
		}

		/// <summary>
		/// What the program printed while it ran the action.
		/// </summary>
		protected string Printed(Action action)
		{
			int start = this.mPrinted.GetStringBuilder().Length;
			action();
			return this.mPrinted.ToString().Substring(start);
		}

		/// <summary>
		/// Starts a server of the test's own on a free local port, has the program connect to it (by
		/// NetworkManager.Connect unless connect is given the port) and accepts the connection, whose
		/// lines Sent reads; gives the connection for a test that answers on it.
		/// </summary>
		protected NetworkStream Server(Action<int> connect = null)
		{
			this.mServer = new TcpListener(IPAddress.Loopback, 0);
			this.mServer.Start();
			int port = ((IPEndPoint)this.mServer.LocalEndpoint).Port;
			if (connect == null)
			{
				NetworkManager.Connect("127.0.0.1", port);
			}
			else
			{
				connect(port);
			}
			Assert.True(this.mServer.Pending());
			this.mClient = this.mServer.AcceptTcpClient();
			this.mClient.ReceiveTimeout = 5000;
			this.mSent = new StreamReader(this.mClient.GetStream());
			return this.mClient.GetStream();
		}

		/// <summary>
		/// The next line the program sent to the server (null once it dropped the connection).
		/// </summary>
		protected string Sent()
		{
			return this.mSent.ReadLine();
		}

		protected T Sent<T>()
		{
			return JsonUtility.FromJson<T>(this.Sent());
		}

		/// <summary>
		/// Checks that the next line the program sent is the game message.
		/// </summary>
		protected void AssertSent(string gameid, int subcmd, string privatedata)
		{
			CS_CMD_GAME_MESSAGE sent = this.Sent<CS_CMD_GAME_MESSAGE>();
			Assert.Equal(40, sent.cmd);
			Assert.Equal(gameid, sent.gameid);
			Assert.Equal(subcmd, sent.subcmd);
			Assert.Equal(privatedata, sent.body.privatedata);
		}

		/// <summary>
		/// Hands the program a line from the server: the message as it is when it is a string,
		/// else as json.
		/// </summary>
		protected static void Reply(object message)
		{
			NetworkManager.GetInstance().Dispatch(message as string ?? JsonUtility.ToJson(message));
		}

		/// <summary>
		/// Hands the program the server's game message with the data as its body.
		/// </summary>
		protected static void Reply(string gameid, int subcmd, object data)
		{
			Reply(new SC_CMD_GAME_MESSAGE { cmd = 40, gameid = gameid, subcmd = subcmd, body = new SC_CMD_GAME_MESSAGE_body { privatedata = JsonUtility.ToJson(data) } });
		}

		/// <summary>
		/// The room-enter reply for room R1 of the game with the table's snapshot, and the frame on
		/// which the table starts.
		/// </summary>
		protected static void Enter(string gameid, string table)
		{
			Reply(new SC_CMD_ROOM_ENTER { cmd = 31, body = new SC_CMD_ROOM_ENTER_body { gameid = gameid, roomid = "R1", roomInfo = new FixRoomInfo { fixRoomPrivate = table } } });
			Engine.Step();
		}

		/// <summary>
		/// The player holds coin and the room-enter reply of game 4 brings the room's limits.
		/// </summary>
		protected static void EnterRoom(long coin, long minGold, long maxGold)
		{
			LoginManager.GetInstance().mAccountBaseInfo = new AccountBaseInfo { coin = coin };
			LobbyManager.GetInstance();
			string limits = "{\\\"minGold\\\":" + minGold + ",\\\"maxGold\\\":" + maxGold + "}";
			Reply("{\"cmd\":31,\"body\":{\"gameid\":\"4\",\"roomid\":\"r1\",\"roomInfo\":{\"fixRoomPrivate\":\"" + limits + "\"}}}");
		}
	}
}
