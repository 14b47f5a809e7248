/*
 * Shows one palette's main and sub colors on two images and, on click, hands its palette number
 * and transform to UiSelectPalette.ChangeDockColor.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One owned palette in the palette list.
/// </summary>
public class PaletteButton : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private Image m_MainImage;
    [SerializeField]
    private Image m_SubImage;

    /// <summary>
    /// Stays -1 until SetColor runs, and that is the number a click sends until then.
    /// </summary>
    private int m_PaletteNo = -1;

    public void SetColor(int _paletteNo)
    {
        m_PaletteNo = _paletteNo;
        m_MainImage.color = GameArchive.I.m_PaletteArray[_paletteNo].m_MainColor;
        m_SubImage.color = GameArchive.I.m_PaletteArray[_paletteNo].m_SubColor;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        UiSelectPalette.I.ChangeDockColor(m_PaletteNo, transform);
    }
}
