/*
 * Inspector settings for a UI panel's show and hide animation: style, focus, escape closing,
 * blackout colour, entry and exit sides, and delay.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animation))]
[RequireComponent(typeof(RectTransform))]
public class PanelMovingParams : MonoBehaviour
{
    #region Enum

    public enum AnimationShowingType
    {
        Display,
        Moving,
        Manifestation
    }

    #endregion

    public AnimationShowingType AnimationType;

    public bool OnFocus;
    public bool EscapeCloseAble = true;
    public bool Blackout = true;
    public Color BackgroundColor = Color.gray;

    public CONSTANTS.SIDE SideShow;
    public CONSTANTS.SIDE SideClose;

    public float Delay = 1f;
}
