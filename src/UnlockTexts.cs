/*
 * Serializable inspector data pairing a weapon type with icon and unlock texts.
 */
using UnityEngine;

[System.Serializable]
public class UnlockTexts
{
    public WEAPON_TYPE _type;
    public Sprite m_Icon;
    public string[] m_Unlock;
    [Multiline]
    public string[] m_Detail;
}
