// The start: the host does the engine's part only. It makes the objects that the login scene and
// the page prefabs would give, creates the game's Boot object, steps frames, prints what the
// screen shows whenever it changes, and passes the user's commands to the login flow.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// The ids of the pages the host makes, in the order they are printed.
	/// </summary>
	private static readonly string[] mPages =
	{
		"UILogin", UIManager.UI_LOGIN_BTN, UIManager.UI_REGISTER_PAGE, UIManager.UI_LOCK_PAGE, UIManager.UI_WAIT_MASK, UIManager.GetMessageBoxPanelName(),
		UIManager.GetTipsPanelName(), UIManager.UI_ANNOUNCEMENT, UIManager.UI_URL_ADS, UIManager.UI_PAGE, UIManager.UI_LOBBY
	};

	private const string HELP = "commands: login <account> <password> | register <account> <password> [email] [phone] | " +
		"urlad | language | open <page id> | click <button path> | drag <icon path> <dx> | wait <seconds> | quit";

	public static void Main(string[] args)
	{
		Page<UILoginPage>(UIManager.UI_LOGIN_BTN);
		Page<Transform>(UIManager.UI_REGISTER_PAGE);
		Page<Transform>(UIManager.UI_LOCK_PAGE);
		Page<Transform>(UIManager.UI_WAIT_MASK);
		Page<UIMessageBoxPage>(UIManager.GetMessageBoxPanelName());
		Page<UITipsPage>(UIManager.GetTipsPanelName());
		Page<UIAnnouncementPage>(UIManager.UI_ANNOUNCEMENT);
		Page<UIUrlAds>(UIManager.UI_URL_ADS);
		Page<UITutorialPage>(UIManager.UI_PAGE);
		Lobby("4", "6", "7", "21", "30");
		Boot.GetInstance();
		Engine.FillSerializedFields(new GameObject("UILogin").AddComponent<UILogin>());
		Console.WriteLine(HELP);

		ConcurrentQueue<string> input = new ConcurrentQueue<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				input.Enqueue(line);
			}
			input.Enqueue("quit");
		});
		reader.IsBackground = true;
		reader.Start();

		string shown = string.Empty;
		float holdUntil = 0f;
		while (true)
		{
			string line;
			if (Time.time >= holdUntil && input.TryDequeue(out line))
			{
				string[] word = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (word.Length > 0 && word[0] == "quit")
				{
					return;
				}
				if (word.Length > 1 && word[0] == "wait")
				{
					holdUntil = Time.time + float.Parse(word[1]);
				}
				else if (word.Length > 0)
				{
					Command(word);
				}
			}
			Engine.Step(0.05f);
			Thread.Sleep(50);
			string screen = Screen();
			if (screen != shown)
			{
				shown = screen;
				Console.Write(screen);
			}
		}
	}

	/// <summary>
	/// Registers a page's prefab under its id: an object with the page's component, its serialized
	/// references filled as the prefab would give them.
	/// </summary>
	private static void Page<T>(string id) where T : Component
	{
		GameObject page = new GameObject(id);
		page.SetActive(false);
		if (typeof(T) != typeof(Transform))
		{
			Engine.FillSerializedFields(page.AddComponent(typeof(T)));
		}
		Engine.AddResource(id, page);
	}

	/// <summary>
	/// Registers the lobby page as the scene gives it: the carousel of the game icons, each named
	/// by its game id, with the turn buttons, and with curves that loop.
	/// </summary>
	private static void Lobby(params string[] icons)
	{
		GameObject page = new GameObject(UIManager.UI_LOBBY);
		page.SetActive(false);
		page.AddComponent<UILobby>();
		InfiniteLoopView view = page.AddComponent<InfiniteLoopView>();
		Engine.FillSerializedFields(view);
		foreach (string id in icons)
		{
			GameObject icon = new GameObject(id);
			icon.transform.SetParent(page.transform, false);
			Engine.FillSerializedFields(icon.AddComponent<InfiniteLoopViewItem>());
		}
		FieldInfo scale = typeof(InfiniteLoopView).GetField("m_ScaleCurve", BindingFlags.Instance | BindingFlags.NonPublic);
		scale.SetValue(view, new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(0.5f, 1), new Keyframe(1, 0.5f)));
		foreach (string name in new[] { "m_PositionCurve", "m_ScaleCurve", "m_DepthCurve" })
		{
			AnimationCurve curve = (AnimationCurve)typeof(InfiniteLoopView).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
			curve.preWrapMode = WrapMode.Loop;
			curve.postWrapMode = WrapMode.Loop;
		}
		Engine.AddResource(UIManager.UI_LOBBY, page);
	}

	private static void Command(string[] word)
	{
		string Arg(int i) => i < word.Length ? word[i] : string.Empty;
		switch (word[0])
		{
			case "login":
				LoginManager.GetInstance().LoginAccount(Arg(1), Arg(2), false);
				break;
			case "register":
				LoginManager.GetInstance().RegisterAccount(Arg(1), Arg(2), Arg(3), Arg(4));
				break;
			case "urlad":
				LoginManager.GetInstance().RequestUrlAd();
				break;
			case "language":
				LoginManager.GetInstance().SendLanguageChoose();
				break;
			case "open":
				UIManager.Show(Arg(1), false);
				break;
			case "click":
				GameObject button = GameObject.Find(Arg(1));
				if (button == null || button.GetComponent<Button>() == null)
				{
					Console.WriteLine("no button showing at " + Arg(1));
				}
				else
				{
					button.GetComponent<Button>().OnPointerClick(null);
				}
				break;
			case "drag":
				GameObject item = GameObject.Find(Arg(1));
				if (item == null || item.GetComponent<IDragHandler>() == null)
				{
					Console.WriteLine("no icon showing at " + Arg(1));
				}
				else
				{
					PointerEventData drag = new PointerEventData(null);
					drag.delta = new Vector2(float.Parse(Arg(2)), 0f);
					item.GetComponent<IDragHandler>().OnDrag(drag);
					item.GetComponent<IEndDragHandler>().OnEndDrag(drag);
				}
				break;
			default:
				Console.WriteLine(HELP);
				break;
		}
	}

	/// <summary>
	/// What the screen shows: the state, then each page showing with its texts and buttons.
	/// </summary>
	private static string Screen()
	{
		LoginManager login = LoginManager.GetInstance();
		StringBuilder text = new StringBuilder("---- screen, state " + GameStateManager.GetCurState());
		text.Append(", music " + (SoundManager.GetInstance().GetComponentsInChildren<AudioSource>()[0].mute ? "off" : "on"));
		if (login.GetAccountBaseInfo() != null)
		{
			text.Append(", account " + login.GetAccountBaseInfo().id + " coin " + login.GetAccountBaseInfo().coin);
		}
		text.Append(login.GetGameListBody() != null ? ", game list stored" : string.Empty);
		text.Append(login.GetServerListBody() != null ? ", server list stored\n" : "\n");
		foreach (string id in mPages)
		{
			GameObject page = GameObject.Find("/" + id);
			if (page == null)
			{
				continue;
			}
			text.Append("  [" + id + "]");
			foreach (Text label in page.GetComponentsInChildren<Text>())
			{
				text.Append(" " + label.name + "=\"" + label.text + "\"");
			}
			foreach (Button button in page.GetComponentsInChildren<Button>())
			{
				text.Append(" <" + Path(button.transform) + ">");
			}
			if (page.GetComponent<InfiniteLoopView>() != null)
			{
				// The icons from left to right, the centred one in brackets.
				text.Append(" icons:");
				foreach (InfiniteLoopViewItem icon in page.GetComponentsInChildren<InfiniteLoopViewItem>().OrderBy(i => i.transform.localPosition.x))
				{
					text.Append(Mathf.Abs(icon.transform.localPosition.x) < 0.5f ? " [" + icon.name + "]" : " " + icon.name);
				}
			}
			if (page.GetComponent<UIUrlAds>() != null)
			{
				text.Append(" url=" + page.GetComponent<UIUrlAds>().mUrl);
			}
			text.Append("\n");
		}
		return text.ToString();
	}

	/// <summary>
	/// The object's path from its page.
	/// </summary>
	private static string Path(Transform node)
	{
		return node.parent == null ? node.name : Path(node.parent) + "/" + node.name;
	}
}
