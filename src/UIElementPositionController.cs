/*
 * Moves this UI element to one of a preset list of anchored positions chosen by index, fetching
 * its RectTransform once and caching it.
 */
using UnityEngine;

public class UIElementPositionController : MonoBehaviour
{
    public Vector3[] loacalPositionList;

    protected RectTransform _rectTransform;
    public RectTransform rectTransform {
        get {
            if (_rectTransform != null)
                return _rectTransform;

            return _rectTransform = GetComponent<RectTransform>();
        }
    }

    public void SetLocalPosition(int positionIdx)
    {
        this.rectTransform.anchoredPosition3D = loacalPositionList[positionIdx];
    }
}
