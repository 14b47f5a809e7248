/*
 * Parses the tab-separated master text once, in the Awake of the first instance, which is kept
 * across scenes. The rows go into an array indexed by MODULE_CARD_EFFECT value, and GetModuleParam
 * returns a row by that value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Module card master data, one row per MODULE_CARD_EFFECT, read from Resources/Master/ModuleCardMaster.
/// Columns: effect name, FindRatePoint, min, max, active (1/0), equip only one (1/0), Japanese text,
/// English text, separated by tabs.
/// </summary>
public class ModuleCardMaster : MonoBehaviour
{
    public static ModuleCardMaster I { get; private set; }

    private ModuleParam[] m_ParamArray;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
        DontDestroyOnLoad(gameObject);

        m_ParamArray = new ModuleParam[Enum.GetValues(typeof(MODULE_CARD_EFFECT)).Length];
        TextAsset master = Resources.Load<TextAsset>("Master/ModuleCardMaster");
        foreach (string line in master.text.Split('\n'))
        {
            string[] cells = line.TrimEnd('\r').Split('\t');
            MODULE_CARD_EFFECT type;
            // Skips any line with fewer than eight cells or whose first cell is not an enum name,
            // such as a header or an empty line. A type without a row stays null.
            if (cells.Length < 8 || !Enum.TryParse(cells[0], out type))
            {
                continue;
            }
            m_ParamArray[(int)type] = new ModuleParam
            {
                FindRatePoint = float.Parse(cells[1], System.Globalization.CultureInfo.InvariantCulture),
                MinEffectValue = int.Parse(cells[2]),
                MaxEffectValue = int.Parse(cells[3]),
                isActiveCard = cells[4] == "1",
                m_IsAbleToEquipOnlyOne = cells[5] == "1",
                DetailTextJp = cells[6].Replace("\\n", "\n"),
                DetailTextEn = cells[7].Replace("\\n", "\n"),
            };
        }
    }

    public ModuleParam GetModuleParam(int _typeNo)
    {
        return m_ParamArray[_typeNo];
    }
}
