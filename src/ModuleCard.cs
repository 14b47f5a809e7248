/*
 * Data for one owned card with a sort order over type, weapon and ListId, plus one parsed master
 * row per card type.
 */
using System;

//所持モジュールカード
[Serializable]
public class ModuleCard
{
    public int ListId;
    public int ModuleCardTypeNo;
    public int WeaponNo;
    public int ModuleCardEffectValue;
    public bool IsNew;

    /// <summary>
    /// The owned list's order: by type, then weapon, then ListId.
    /// </summary>
    public static int CompareAsc(ModuleCard a, ModuleCard b)
    {
        int result = a.ModuleCardTypeNo.CompareTo(b.ModuleCardTypeNo);
        if (result == 0)
        {
            // For example, two OneWeaponDamageRate cards for weapons 3 and 2 sort weapon 2 first.
            // ListId breaks any remaining tie, so the order is fully determined.
            result = a.WeaponNo.CompareTo(b.WeaponNo);
        }
        if (result == 0)
        {
            result = a.ListId.CompareTo(b.ListId);
        }
        return result;
    }
}

//モジュールカードのマスターデータ1行分
//テキストの #nn# は効果値、#ww# は兵器名
[Serializable]
public class ModuleParam
{
    public float FindRatePoint;
    public int MinEffectValue;
    public int MaxEffectValue;
    public bool isActiveCard;
    public bool m_IsAbleToEquipOnlyOne;
    public string DetailTextJp;
    public string DetailTextEn;
}
