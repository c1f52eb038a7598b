/*
 * Swaps a button image between per-language hover and idle sprites, chosen by the configured
 * language, and resizes the image to each sprite's native size.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelButtonAnimationController : MonoBehaviour
{
	[SerializeField]
	protected Sprite[] mouseOverSprite;

	[SerializeField]
	protected Sprite[] mouseOutsideSprite;

	[SerializeField]
	protected Image buttonImage;

	public void OnMouseEnter()
	{
		buttonImage.sprite = mouseOverSprite[(int)Config.GetLanguage()];
		buttonImage.SetNativeSize();
	}

	public void OnMouseExit()
	{
		buttonImage.sprite = mouseOutsideSprite[(int)Config.GetLanguage()];
		buttonImage.SetNativeSize();
	}
}
