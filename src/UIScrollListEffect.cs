/*
 * Collects the UIScrollListItemEffect of each direct child at Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIScrollListEffect : MonoBehaviour
{
    public List<UIScrollListItemEffect> uiScrollListItemList;
    public ScrollRect scrollRect;

    void Start()
    {
        uiScrollListItemList = new List<UIScrollListItemEffect>();

        foreach (Transform t in transform)
        {
            // GetComponent yields null for children without the component, so entries may be null.
            uiScrollListItemList.Add(t.gameObject.GetComponent<UIScrollListItemEffect>());
        }
    }
}
