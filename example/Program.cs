// The start: the host does the engine's part only. It makes the objects that the login scene and
// the page prefabs would give, creates the game's Boot object, steps frames, prints what the
// screen shows whenever it changes, and passes the user's commands to the login flow.
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// The ids of the pages the host makes, in the order they are printed.
	/// </summary>
	private static readonly string[] mPages =
	{
		"UILogin", UIManager.UI_LOGIN_BTN, UIManager.si, UIManager.sn, UIManager.UI_WAIT_MASK, UIManager.zt(),
		UIManager.zx(), UIManager.UI_ANNOUNCEMENT, UIManager.sy, UIManager.UI_PAGE
	};

	private const string HELP = "commands: login <account> <password> | register <account> <password> [email] [phone] | " +
		"urlad | language | open <page id> | click <button path> | wait <seconds> | quit";

	public static void Main(string[] args)
	{
		Page<UILoginPage>(UIManager.UI_LOGIN_BTN);
		Page<Transform>(UIManager.si);
		Page<Transform>(UIManager.sn);
		Page<Transform>(UIManager.UI_WAIT_MASK);
		Page<UIMessageBoxPage>(UIManager.zt());
		Page<UITipsPage>(UIManager.zx());
		Page<UIAnnouncementPage>(UIManager.UI_ANNOUNCEMENT);
		Page<UIUrlAds>(UIManager.sy);
		Page<UITutorialPage>(UIManager.UI_PAGE);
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
		StringBuilder text = new StringBuilder("---- screen, state " + GameStateManager.yw());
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
				text.Append(" <" + id + "/" + button.name + ">");
			}
			if (page.GetComponent<UIUrlAds>() != null)
			{
				text.Append(" url=" + page.GetComponent<UIUrlAds>().mUrl);
			}
			text.Append("\n");
		}
		return text.ToString();
	}
}
