/*
 * Serializable records that LocalDataMgr turns into JSON and back. Their field initializers are
 * the values a first run starts with, when nothing has been saved yet.
 */
using System;
using System.Collections.Generic;

//保存データ

[Serializable]
public class UpgradeWeaponData
{
    public int AppearanceRateLv = 0;
    public int Value01Lv = 0;
    public int Value02Lv = 0;
}

[Serializable]
public class GameData
{
    public int m_Cash = 0;
    public bool m_HaveGift = false;
    public int m_GiftTimer = 0;
    public int m_CountGift = 0;
    public int m_UpgradeNum = 0;
    /// <summary>
    /// Palette index that DockFlow uses when the current selection is negative.
    /// </summary>
    public int m_CurrentPaletteNo = 0;
    public int m_WinCount = 0;
    public int m_LoseCount = 0;
    public int m_Exp = 0;
    public int m_ShipUnlockLv = 1;   // 0 は使われない（最初の艦は解放済み）
    public int m_RescueNum = 0;
    public int m_KillBossNum = 0;
}

[Serializable]
public class TutorialData
{
    /// <summary>
    /// While this is false, DockFlow starts in Panel and opens the dock tutorial.
    /// </summary>
    public bool m_TutoDock = false;
    public bool m_TutoMain = false;
    public bool m_TutoModuleCard = false;
}

[Serializable]
public class HavePaletteData
{
    public List<int> m_HavePalette = new List<int>();
}

[Serializable]
public class ModuleCardData
{
    public int LastListId = 0;
    public List<ModuleCard> m_HaveModuleCard = new List<ModuleCard>();
    /// <summary>
    /// Holds ListId values, not card types. MainManager resolves each one through GetModuleCard and
    /// skips any that do not resolve.
    /// </summary>
    public List<int> m_SettingModuleList = new List<int>();
    public List<int> m_SettingActiveModuleList = new List<int>();
}

/// <summary>
/// Times are better when lower, so a new record's times start high.
/// </summary>
[Serializable]
public class RankingData
{
    public int m_DuelRating = 1500;
    public int NewSurvivePlanet = 0;
    public int NewSurvivePlanetFottun = 0;
    public int NewHighscore = 0;
    public int NewHighscoreFottun = 0;
    public int NewHighYoyageScore = 0;
    public float NewTerraHighScoreTime = 99999f;
    public float NewTerraLongHighScoreTime = 99999f;
}
