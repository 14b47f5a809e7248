/*
 * Serializable pairing of a weapon type with its UpgradeWeaponSetter.
 */
using UnityEngine;

[System.Serializable]
public class UpgradeWeaponUiData
{
    public WEAPON_TYPE m_type;

    public UpgradeWeaponSetter m_UpgradeWeaponSetter;
}
