/*
 * Shows an end-of-run score overlay that pauses the game, applies per-language art, passes the
 * language to the checkbox position controllers, and marks each step of twelve scored sequences
 * with a check or a cross. Start must run before Show, since it caches the GameController, the UI
 * child and the position controllers. While the panel is shown, Return closes it if the continue
 * button is active and quits the application once DisableWeiterButton has run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScorePanelController : MonoBehaviour
{
	[SerializeField]
	protected GameObject weiterButton;

	[SerializeField]
	protected Sprite checkMarkSprite;

	[SerializeField]
	protected Sprite crossMarkSprite;

	[SerializeField]
	protected Image[] startCheckGroup;

	[SerializeField]
	protected Image[] ersteAmpelCheckGroup;

	[SerializeField]
	protected Image[] seitenstrasse1CheckGroup;

	[SerializeField]
	protected Image[] seitenstrasse2CheckGroup;

	[SerializeField]
	protected Image[] seitenstrasse3CheckGroup;

	[SerializeField]
	protected Image[] kreuzung1CheckGroup;

	[SerializeField]
	protected Image[] kreuzung2CheckGroup;

	[SerializeField]
	protected Image[] seitenstrasse4CheckGroup;

	[SerializeField]
	protected Image[] kreisvortrittCheckGroup;

	[SerializeField]
	protected Image[] seitenstrasse5CheckGroup;

	[SerializeField]
	protected Image[] zweiteAmpelCheckGroup;

	[SerializeField]
	protected Image[] parkierenCheckGroup;

	[SerializeField]
	protected Image backgroundImage;

	[SerializeField]
	protected Sprite[] backgroundImageSpriteList;

	[SerializeField]
	protected PanelButtonAnimationController continueButtonController;

	[SerializeField]
	protected PanelButtonAnimationController exitButtonController;

	protected GameController gameController;

	protected GameObject ui;

	protected Language currentLanguage;

	protected bool isShown;

	/// <summary>
	/// Filled with inactive children too, so checkboxes inside the hidden UI are included.
	/// </summary>
	protected UIElementPositionController[] checkboxPositionControllerList;

	protected bool isWeiterButtonActive = true;

	private void Start()
	{
		checkboxPositionControllerList = GetComponentsInChildren<UIElementPositionController>(true);
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		// Expects a direct child named UI; Show and Hide toggle that object rather than this one,
		// so this component keeps receiving Update.
		ui = transform.Find("UI").gameObject;
	}

	private void Update()
	{
		HandleKeyPressEvents();
	}

	protected void HandleKeyPressEvents()
	{
		// Quit runs before Show: when hidden, Quit does nothing and Show opens the panel; when
		// shown, Quit exits and Show does nothing because isShown is already true.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Show();
		}
		if (Input.GetKeyDown(KeyCode.Return))
		{
			if (isWeiterButtonActive)
			{
				Hide();
			}
			else
			{
				Quit();
			}
		}
		if (!isShown)
		{
			return;
		}
		foreach (Language language in Enum.GetValues(typeof(Language)))
		{
			if (Input.GetKeyDown(Config.langSelectionKeyList[(int)language]) && currentLanguage != language)
			{
				CheckLanguageChange();
				break;
			}
		}
	}

	public void DisableWeiterButton()
	{
		weiterButton.SetActive(false);
		// The flag keeps the Return key in step with the hidden button.
		isWeiterButtonActive = false;
	}

	public void Hide()
	{
		if (isShown)
		{
			gameController.ResumeGame();
			isShown = false;
			ui.SetActive(false);
		}
	}

	public void Quit()
	{
		if (isShown)
		{
			// Application.Quit has no effect when running inside the Unity editor.
			Application.Quit();
		}
	}

	public void Show()
	{
		if (!isShown)
		{
			gameController.PauseGame();
			CheckLanguageChange();
			// Checkmarks are rebuilt on every Show, so reopening the panel reflects what the
			// logger returns at that moment.
			UpdateCheckmarks();
			isShown = true;
			ui.SetActive(true);
		}
	}

	protected void CheckLanguageChange()
	{
		// Unlike the help screen, this applies the language on every call, with no comparison to
		// the previous value.
		currentLanguage = Config.GetLanguage();
		backgroundImage.sprite = backgroundImageSpriteList[(int)currentLanguage];
		continueButtonController.OnMouseExit();
		exitButtonController.OnMouseExit();
		RepositionCheckboxes();
	}

	protected void RepositionCheckboxes()
	{
		foreach (UIElementPositionController positionController in checkboxPositionControllerList)
		{
			positionController.SetLocalPosition((int)currentLanguage);
		}
	}

	protected void UpdateCheckmarks()
	{
		// Each sequence yields one bool per scored step, and step i sets image i of the matching
		// group: for a list {true, false}, image 0 gets the check and image 1 the cross. A group
		// with fewer images than steps throws IndexOutOfRangeException; extra images keep whatever
		// sprite they had.
		bool[] scoreList = ScoreEventLogger.logger.GetScoreList(ScoreEventSequenceType.Start);
		for (int i = 0; i < scoreList.Length; i++)
		{
			startCheckGroup[i].sprite = (scoreList[i] ? checkMarkSprite : crossMarkSprite);
		}
		scoreList = ScoreEventLogger.logger.GetScoreList(ScoreEventSequenceType.ErsteAmpel);
		for (int i = 0; i < scoreList.Length; i++)
		{
			ersteAmpelCheckGroup[i].sprite = (scoreList[i] ? checkMarkSprite : crossMarkSprite);
		}
		scoreList = ScoreEventLogger.logger.GetScoreList(ScoreEventSequenceType.Seitenstrasse1);
		for (int i = 0; i < scoreList.Length; i++)
		{
			seitenstrasse1CheckGroup[i].sprite = (scoreList[i] ? checkMarkSprite : crossMarkSprite);
		}
		scoreList = ScoreEventLogger.logger.GetScoreList(ScoreEventSequenceType.Seitenstrasse2);
		for (int i = 0; i < scoreList.Length; i++)
		{
			seitenstrasse2CheckGroup[i].sprite = (scoreList[i] ? checkMarkSprite : crossMarkSprite);
		}
		scoreList = ScoreEventLogger.logger.GetScoreList(ScoreEventSequenceType.Seitenstrasse3);
		for (int i = 0; i < scoreList.Length; i++)
		{
			seitenstrasse3CheckGroup[i].sprite = (scoreList[i] ? checkMarkSprite : crossMarkSprite);
		}
		scoreList = ScoreEventLogger.logger.GetScoreList(ScoreEventSequenceType.Kreuzung1);
		for (int i = 0; i < scoreList.Length; i++)
		{
			kreuzung1CheckGroup[i].sprite = (scoreList[i] ? checkMarkSprite : crossMarkSprite);
		}
		scoreList = ScoreEventLogger.logger.GetScoreList(ScoreEventSequenceType.Kreuzung2);
		for (int i = 0; i < scoreList.Length; i++)
		{
			kreuzung2CheckGroup[i].sprite = (scoreList[i] ? checkMarkSprite : crossMarkSprite);
		}
		scoreList = ScoreEventLogger.logger.GetScoreList(ScoreEventSequenceType.Seitenstrasse4);
		for (int i = 0; i < scoreList.Length; i++)
		{
			seitenstrasse4CheckGroup[i].sprite = (scoreList[i] ? checkMarkSprite : crossMarkSprite);
		}
		scoreList = ScoreEventLogger.logger.GetScoreList(ScoreEventSequenceType.Kreisvortritt);
		for (int i = 0; i < scoreList.Length; i++)
		{
			kreisvortrittCheckGroup[i].sprite = (scoreList[i] ? checkMarkSprite : crossMarkSprite);
		}
		scoreList = ScoreEventLogger.logger.GetScoreList(ScoreEventSequenceType.Seitenstrasse5);
		for (int i = 0; i < scoreList.Length; i++)
		{
			seitenstrasse5CheckGroup[i].sprite = (scoreList[i] ? checkMarkSprite : crossMarkSprite);
		}
		scoreList = ScoreEventLogger.logger.GetScoreList(ScoreEventSequenceType.ZweiteAmpel);
		for (int i = 0; i < scoreList.Length; i++)
		{
			zweiteAmpelCheckGroup[i].sprite = (scoreList[i] ? checkMarkSprite : crossMarkSprite);
		}
		scoreList = ScoreEventLogger.logger.GetScoreList(ScoreEventSequenceType.Parkieren);
		for (int i = 0; i < scoreList.Length; i++)
		{
			parkierenCheckGroup[i].sprite = (scoreList[i] ? checkMarkSprite : crossMarkSprite);
		}
	}
}
