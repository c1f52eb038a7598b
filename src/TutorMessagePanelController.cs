/*
 * Shows tutor text in one of two panel modes: a plain message, or a warning whose label blinks
 * while Update counts time in WARNING mode. Each display call sets every element's visibility
 * itself, so the calls can come in any order.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorMessagePanelController : MonoBehaviour
{
	[SerializeField]
	protected Image backgroundImage;

	public Image warningImage;

	public Text warningMessageText;

	public Text warningText;

	public Text messageText;

	protected const float blinkPeriod = 0.5f;

	protected float timeSinceLastBlink;

	protected TutorMessagePanelMode mode;

	public void DisplayWarningMessage(string text)
	{
		backgroundImage.enabled = true;
		mode = TutorMessagePanelMode.WARNING;
		warningImage.enabled = true;
		warningMessageText.enabled = true;
		warningText.enabled = true;
		messageText.enabled = false;
		// Restarting the timer gives each new warning a full first blink period; the label is
		// enabled above, so it starts visible.
		timeSinceLastBlink = 0f;
		warningMessageText.text = text;
	}

	public void DisplayMessage(string text)
	{
		backgroundImage.enabled = true;
		mode = TutorMessagePanelMode.NORMAL;
		warningImage.enabled = false;
		warningMessageText.enabled = false;
		warningText.enabled = false;
		messageText.enabled = true;
		// The blink timer is left as is; Update ignores it outside WARNING mode.
		messageText.text = text;
	}

	/// <summary>
	/// Back to normal mode, so a hidden warning label stops blinking.
	/// </summary>
	public void Hide()
	{
		backgroundImage.enabled = false;
		mode = TutorMessagePanelMode.NORMAL;
		warningImage.enabled = false;
		warningMessageText.enabled = false;
		warningText.enabled = false;
		messageText.enabled = false;
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (mode == TutorMessagePanelMode.WARNING)
		{
			timeSinceLastBlink += Time.deltaTime;
			// With 0.5 s the label is visible 0.5 s, then hidden 0.5 s.
			if (timeSinceLastBlink >= blinkPeriod)
			{
				timeSinceLastBlink = 0f;
				warningText.enabled = !warningText.enabled;
			}
		}
	}
}
