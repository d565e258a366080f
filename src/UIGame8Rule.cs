using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Rules panel; the close listeners are added in OnEnable and removed in OnDisable.
/// </summary>
public class UIGame8Rule : MonoBehaviour
{
  /// <summary>
  /// Both close buttons share one handler, OnClickClose, bound while the panel is enabled.
  /// </summary>
  [SerializeField]
  private Button close;

  [SerializeField]
  private Button close_v;

  /// <summary>
  /// Filled in Start by GameObject.Find, which gives null when no active object has that name.
  /// </summary>
  private GameObject RenRoom;

  [SerializeField]
  private GameObject Root_h;

  [SerializeField]
  private GameObject Root_v;

  [SerializeField]
  private Text text1;

	// Update is called once per frame
	private void Update () 
	{
	}

	// Use this for initialization
	private void Start () 
	{
    RenRoom = GameObject.Find("ButtonHoom");
    string rules = LMMonoSingleton<LocManager>.GetInstance().GetString(TextKey.KEY_GAME8BDDADU_RULESTitle);
    // The localized rules text carries "{CM}" placeholders; each one becomes a comma before
    // display.
    this.text1.text = rules.Replace("{CM}", ",");
	}

	/// <summary>
	/// Repeats Start's lookup and text setup.
	/// </summary>
	private void InitText()
	{
    RenRoom = GameObject.Find("ButtonHoom");
    string rules = LMMonoSingleton<LocManager>.GetInstance().GetString(TextKey.KEY_GAME8BDDADU_RULESTitle);
    this.text1.text = rules.Replace("{CM}", ",");
	}

	private void OnClose()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(SoundKey.BANDERDADU_UICLOSE));
    UISystem.GotoUI(UISystem.LAST);
	}

	private void OnClickClose()
	{
    // Plays the close sound first, then returns to the screen that UISystem.LAST names.
    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSound(SoundKey.BANDERDADU_UICLOSE));
    UISystem.GotoUI(UISystem.LAST);
	}

  private void OnClickOpen()
  {
  }

  private void OnEnable()
  {
    // Each enable adds one listener per button, and OnDisable removes it, so re-enabling does not
    // stack handlers that would close twice per click.
    this.close.onClick.AddListener(new UnityAction(this.OnClickClose));
    this.close_v.onClick.AddListener(new UnityAction(this.OnClickClose));
  }

  private void OnDisable()
  {
    this.RemoveCloseListeners();
  }

	private void RemoveCloseListeners()
	{
    // A fresh UnityAction still removes the earlier one because delegates with the same target and
    // method compare equal.
    this.close.onClick.RemoveListener(new UnityAction(this.OnClickClose));
    this.close_v.onClick.RemoveListener(new UnityAction(this.OnClickClose));
	}

	private void UnbindClose()
	{
    this.close.onClick.RemoveListener(new UnityAction(this.OnClickClose));
    this.close_v.onClick.RemoveListener(new UnityAction(this.OnClickClose));
	}

	private void BindClose()
	{
    // Calling this while enabled adds a second listener per button on top of OnEnable's.
    this.close.onClick.AddListener(new UnityAction(this.OnClickClose));
    this.close_v.onClick.AddListener(new UnityAction(this.OnClickClose));
	}
}
