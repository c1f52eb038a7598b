/*
 * Drives a help overlay that pauses the game: Start pauses it and applies the configured language,
 * F5 shows the panel and Return hides it, and Hide resumes play and plays the greeting on the
 * first close only. Language art and dropdown labels are refreshed only when the configured
 * language differs from the one last applied. Loading any scene hides the loading sign and shows
 * the continue button, so the sceneLoaded subscription must stay paired between OnEnable and
 * OnDisable.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HelpScreenController : MonoBehaviour
{
	public GameObject helpScreenPanel;

	public GameObject loadingSignImage;

	public GameObject weiterButton;

	[SerializeField]
	protected Dropdown languageDropdown;

	[SerializeField]
	protected Image backgroundImage;

	[SerializeField]
	protected Sprite[] backgroundImageSpriteList;

	[SerializeField]
	protected Image loadingImage;

	[SerializeField]
	protected Sprite[] loadingImageSpriteList;

	[SerializeField]
	protected PanelButtonAnimationController continueButtonController;

	protected GameController gameController;

	protected Language currentLanguage;

	/// <summary>
	/// Starts true because the panel is up and the game is paused when Start runs; Show and Hide
	/// only act when this flag changes state.
	/// </summary>
	protected bool isShown = true;

	private bool playGreetingMessage = true;

	private void OnDisable()
	{
		SceneManager.sceneLoaded -= OnSceneLoaded;
	}

	private void OnEnable()
	{
		SceneManager.sceneLoaded += OnSceneLoaded;
	}

	private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
	{
		HideLoadingSign();
		ShowWeiterButton();
	}

	private void Start()
	{
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		gameController.PauseGame();
		GameController.CheckCommandLineArgs();
		CheckLanguageChange();
	}

	private void Update()
	{
		HandleKeyPressEvents();
	}

	public void ShowWeiterButton()
	{
		weiterButton.SetActive(true);
	}

	public void HideLoadingSign()
	{
		loadingSignImage.SetActive(false);
	}

	public void ShowLoadingSign()
	{
		loadingSignImage.SetActive(true);
	}

	protected void HandleKeyPressEvents()
	{
		if (Input.GetKeyDown(KeyCode.F5))
		{
			Show();
		}
		if (Input.GetKeyDown(KeyCode.Return))
		{
			Hide();
		}
		// Language keys are read only while the panel is shown; the loop stops at the first key
		// pressed for a language other than the current one.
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

	public void Hide()
	{
		if (isShown)
		{
			gameController.ResumeGame();
			isShown = false;
			helpScreenPanel.SetActive(false);
			if (playGreetingMessage)
			{
				playGreetingMessage = false;
				TutorController.GetTutor().PlayMessage(TutorMessage.MSGN_SIM2_GREETING);
			}
		}
	}

	public void LanguageDropdownValueChangedHandler(Dropdown target)
	{
		// The dropdown index is cast straight to Language, and CheckLanguageChange sets the index
		// back from it, so option order must match the enum order.
		Config.SetLanguage((Language)target.value);
		Config.Save();
		CheckLanguageChange();
	}

	public void Show()
	{
		if (!isShown)
		{
			gameController.PauseGame();
			CheckLanguageChange();
			isShown = true;
			helpScreenPanel.SetActive(true);
		}
	}

	protected void CheckLanguageChange()
	{
		if (currentLanguage != Config.GetLanguage())
		{
			currentLanguage = Config.GetLanguage();
			languageDropdown.options[0].text = InternationalizationData.GetLocalizedString(LocalizedStringID.GERMAN);
			languageDropdown.options[1].text = InternationalizationData.GetLocalizedString(LocalizedStringID.FRENCH);
			languageDropdown.options[2].text = InternationalizationData.GetLocalizedString(LocalizedStringID.ITALIAN);
			languageDropdown.options[3].text = InternationalizationData.GetLocalizedString(LocalizedStringID.ENGLISH);
			languageDropdown.value = (int)currentLanguage;
			// Each sprite list needs one entry per Language value, indexed by its integer value.
			backgroundImage.sprite = backgroundImageSpriteList[(int)currentLanguage];
			loadingImage.sprite = loadingImageSpriteList[(int)currentLanguage];
			continueButtonController.OnMouseExit();
		}
	}
}
