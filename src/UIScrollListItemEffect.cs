/*
 * Caches the RectTransform on Awake and reports its sizeDelta as the item size.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScrollListItemEffect : MonoBehaviour
{
    public RectTransform rect;

    void Awake()
    {
        rect = GetComponent<RectTransform>();
    }

    public Vector2 GetSize()
    {
        return rect.sizeDelta;
    }
}
