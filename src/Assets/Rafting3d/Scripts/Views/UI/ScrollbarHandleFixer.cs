/*
 * Pins this RectTransform to a set anchored position once, on Awake.
 */
using UnityEngine;

public class ScrollbarHandleFixer : MonoBehaviour
{
    public Vector2 FixedAnchoredPosition;

    void Awake()
    {
        GetComponent<RectTransform>().anchoredPosition = FixedAnchoredPosition;
    }
}
