using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// How a seat is shown: as a seat of the player's own table, or to a watcher who may sit down.
/// </summary>
public enum EnPlayerMode
{
	enPlayerMode_Game,
	enPlayerMode_Watch
}

/// <summary>
/// The way a seat's chips move.
/// </summary>
public enum EnChipState
{
	FOLD
}

/// <summary>
/// The root of the Texas poker table: the room's minimum coin and the toasts.
/// </summary>
public class UIGame4Root : LMMonoSingleton<UIGame4Root>
{
	/// <summary>
	/// The minimum buy-in of the room entered.
	/// </summary>
	public long GetMinCoin()
	{
		ClientProto.SC_CMD_ROOM_ENTER_body room = LMMonoSingleton<LobbyManager>.GetInstance().GetSelectGame();
		return JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(room.roomInfo.fixRoomPrivate).minGold;
	}

	public void ShowToast(string text)
	{
		GameManager.ShowMessageTips(text, GameManager.MessageType.enType_Tip, string.Empty);
	}
}

/// <summary>
/// The chips a player pushes: they grow in at the seat and, when they go to the pot, fly there
/// and hide.
/// </summary>
public class UIGame4PlayerChip : MonoBehaviour
{
	private const float CHIP_TIME = 0.3f;

	[SerializeField]
	private Text mChipText;

	[SerializeField]
	private Transform mPotTransform;

	private Tween mTween;

	/// <summary>
	/// Hidden and shrunk to nothing.
	/// </summary>
	public void Init()
	{
		if (this.mTween != null)
		{
			this.mTween.Kill(false);
			this.mTween = null;
		}
		base.transform.localScale = Vector3.zero;
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// The chips pushed at the start are taken in once the turn's clock stops.
	/// </summary>
	public void SetStartUpChipState()
	{
		this.Init();
	}

	public void ShowChipAnimation(EnChipState state, long chip, bool isToPot)
	{
		this.Init();
		base.gameObject.SetActive(true);
		this.mChipText.text = NumberFormat.GroupThousands(chip);
		this.mTween = base.transform.DOScale(1f, CHIP_TIME);
		if (isToPot)
		{
			Vector3 home = base.transform.localPosition;
			this.mTween = DOTween.Sequence().Append(this.mTween).Append(base.transform.DOMove(this.mPotTransform.position, CHIP_TIME)).AppendCallback(delegate
			{
				this.Init();
				base.transform.localPosition = home;
			});
		}
	}
}

/// <summary>
/// The cards dealt to a seat: they fly from the dealer to the seat and hide there.
/// </summary>
public class UIGame4SendCardAnimation : MonoBehaviour
{
	private const float SEND_TIME = 0.3f;

	[SerializeField]
	private Transform mTarget;

	public void ShowAiCardAction()
	{
		base.gameObject.SetActive(true);
		Vector3 start = base.transform.position;
		base.transform.DOMove(this.mTarget.position, SEND_TIME).OnComplete(delegate
		{
			base.gameObject.SetActive(false);
			base.transform.position = start;
		});
	}
}

/// <summary>
/// A seat's chat bubble: a line of text, or a face when sprites come, for a few seconds.
/// </summary>
public class UIGame4Talk : MonoBehaviour
{
	private const float TALK_TIME = 3f;

	[SerializeField]
	private Text mTalkText;

	[SerializeField]
	private Image mFaceImage;

	public void SetTalk(bool bLocal, string strInfo, Sprite[] spriteArrys)
	{
		bool isFace = spriteArrys != null && spriteArrys.Length > 0;
		base.gameObject.SetActive(true);
		this.mTalkText.gameObject.SetActive(!isFace);
		this.mTalkText.text = strInfo;
		this.mFaceImage.gameObject.SetActive(isFace);
		if (isFace)
		{
			this.mFaceImage.sprite = spriteArrys[0];
		}
		base.CancelInvoke("Hide");
		base.Invoke("Hide", TALK_TIME);
	}

	private void Hide()
	{
		base.gameObject.SetActive(false);
	}
}
