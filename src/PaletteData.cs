/*
 * Holds one palette's main and sub colors, both white unless set.
 */
using System;
using UnityEngine;

//船体パレット一つ分の色
[Serializable]
public class PaletteData
{
    public Color m_MainColor = Color.white;
    public Color m_SubColor = Color.white;
}
