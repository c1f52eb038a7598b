/*
 * Shows a localized loading screen and immediately starts loading the scene at build index 1 in
 * the background. Command-line arguments are checked before the language art is chosen, and the
 * art is refreshed only when the configured language differs from the one last applied.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Sim2SceneLoader : MonoBehaviour
{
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

	protected Language currentLanguage;

	private void Start()
	{
		GameController.CheckCommandLineArgs();
		CheckLanguageChange();
		StartCoroutine(LoadScene());
	}

	private void Update()
	{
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
			// The dropdown value uses the same index as the sprite lists, so option order must
			// follow the Language enum.
			languageDropdown.value = (int)currentLanguage;
			backgroundImage.sprite = backgroundImageSpriteList[(int)currentLanguage];
			loadingImage.sprite = loadingImageSpriteList[(int)currentLanguage];
		}
	}

	private IEnumerator LoadScene()
	{
		// With no mode argument, LoadSceneAsync uses Single mode, which unloads this loader scene
		// once the new one is loaded.
		yield return SceneManager.LoadSceneAsync(1);
	}
}
