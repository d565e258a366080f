using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
	/// <summary>
	/// The page that picks the FUL card: one button per rank, A to K. The pick goes to the server,
	/// whose reply closes the page.
	/// </summary>
	public class UIGame6EditFULPage : MonoBehaviour
	{
		[SerializeField]
		private Button[] mCardButtons;

		[SerializeField]
		private Button mCloseButton;

		private void Awake()
		{
			for (int i = 0; i < this.mCardButtons.Length; i++)
			{
				int card = i + 1;
				this.mCardButtons[i].onClick.AddListener(() => UIGame6Root.GetInstance().SendFullSet(card));
			}
			this.mCloseButton.onClick.AddListener(() => UIManager.Close(UIGame6Config.S_GAME6_EDITFULPAGE));
		}

		/// <summary>
		/// Opens on the current FUL card, whose button cannot be picked again.
		/// </summary>
		public void OpenEidtFULPage(int curFul)
		{
			for (int i = 0; i < this.mCardButtons.Length; i++)
			{
				this.mCardButtons[i].interactable = i + 1 != curFul;
			}
		}
	}

	/// <summary>
	/// The table's short tip, which closes itself like the lobby's.
	/// </summary>
	public class UIGame6TipsPage : UITipsPage
	{
		public void OpenTipsPage(string text)
		{
			base.ShowTips(text, 2f);
		}

		private void Close()
		{
			UIManager.Close(UIGame6Config.S_GAME6_TIPSPAGE);
		}
	}

	/// <summary>
	/// The table's message box (提示), laid out like the lobby's. The table closes it in its
	/// callback.
	/// </summary>
	public class UIGame6TishiPage : UIMessageBoxPage
	{
		public void OpenMessageBox(MessageBoxType type, string title, string content, MessageBoxCallback callback)
		{
			base.InitMessageBox(type, title, content, callback);
		}
	}
}
