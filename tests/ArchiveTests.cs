/*
 * Exercises the settings and progress that GameArchive keeps in saved data, through a running
 * World. Each test starts a world and drives GameArchive or LocalDataMgr directly. Many tests then
 * restart with keepSaves, so the assertions read what was written to the save rather than what is
 * still in memory. When scene startup must see a chosen language, the tests call World.Start with
 * a null scene, set Application.systemLanguage and only then call World.Load. The areas covered
 * are display and control settings, region choice, game speed, cash limits, upgrade levels,
 * play-time bookkeeping for ads and gifts, and module card generation, equipping and selling.
 */
using UnityEngine;
using Xunit;

public class ArchiveTests
{
    /// <summary>
    /// Keeps the saves but sets the system language after World.Start and before the scene loads,
    /// so scene startup reads the new language; callers pass a language that differs from the saved
    /// region to show which one wins.
    /// </summary>
    private static void Restart(SystemLanguage language)
    {
        World.Start(null, keepSaves: true);
        Application.systemLanguage = language;
        World.Load("Scene_GameStart");
    }

    [Fact]
    public void SettingsAreKeptAcrossARestart()
    {
        // Starting without keepSaves gives an empty save, so the Japanese system language alone
        // decides the first region, and the defaults read here are 60 fps and a 1920-wide screen.
        World.Start(null);
        Application.systemLanguage = SystemLanguage.Japanese;
        World.Load("Scene_GameStart");
        Assert.True(GameArchive.I.RegionIsJapan());
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(1920, Screen.width);

        // Each Change call moves a setting one step from its default; the asserts after the
        // restart show where that step lands: 30 fps, Low quality with a 1280-wide screen, speed
        // 1.2 and effects hidden.
        GameArchive.I.ChangeLanguageSetting();
        GameArchive.I.ChangeFPS();
        GameArchive.I.ChangeQuality();
        GameArchive.I.ChangeGameSpeed();
        // The first pair becomes the left stick anchor and the second pair the right one.
        GameArchive.I.ChangeStickPos(10, 20, -30, 40);
        GameArchive.I.ChangeLockRoom(true);
        GameArchive.I.ChangedPlayerName("Ace");
        GameArchive.I.ChangeFixityStick();
        GameArchive.I.ChangeEffectSetting();
        Assert.False(GameArchive.I.RegionIsJapan());
        Assert.Equal(30, Application.targetFrameRate);

        // The region stays OTHER although the system language is Japanese again, because the
        // region chosen before is read from the save.
        Restart(SystemLanguage.Japanese);
        Assert.Equal(REGION.OTHER, GameArchive.I.RegionCode);
        Assert.Equal(FRAMERATE.FPS_30, GameArchive.I.CurrentTargetFps);
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(QUALITY.Low, GameArchive.I.CurrentQuality);
        Assert.Equal(1280, Screen.width);
        Assert.Equal(1.2f, GameArchive.I.CurrentGameSpeedSetting);
        Assert.Equal(new Vector2(10, 20), GameArchive.I.m_LeftStickAnchor);
        Assert.Equal(new Vector2(-30, 40), GameArchive.I.m_RigntStickAnchor);
        Assert.True(GameArchive.I.LockRoom);
        Assert.Equal("Ace", GameArchive.I.PlayerName);
        Assert.True(GameArchive.I.FixedStick);
        Assert.False(GameArchive.I.VisibleEffect);
    }

    [Fact]
    public void RegionFollowsTheSystemLanguageUntilChosen()
    {
        World.Start(null);
        Application.systemLanguage = SystemLanguage.English;
        World.Load("Scene_GameStart");
        Assert.Equal(REGION.OTHER, GameArchive.I.RegionCode);

        // 一度決まった地域は保存され、システム言語が変わっても変わらない
        Restart(SystemLanguage.Japanese);
        Assert.Equal(REGION.OTHER, GameArchive.I.RegionCode);
        GameArchive.I.ChangeLanguageSetting();
        Assert.Equal(REGION.JAPANESE, GameArchive.I.RegionCode);
    }

    [Fact]
    public void GameSpeedCyclesAndEffectToggles()
    {
        World.Start("Scene_GameStart");
        // From a fresh save the presses give 1.2, 0.9 and then 1.0; the play-time test relies on
        // one press giving 1.2.
        GameArchive.I.ChangeGameSpeed();
        Assert.Equal(1.2f, GameArchive.I.CurrentGameSpeedSetting);
        GameArchive.I.ChangeGameSpeed();
        Assert.Equal(0.9f, GameArchive.I.CurrentGameSpeedSetting);
        GameArchive.I.ChangeGameSpeed();
        Assert.Equal(1.0f, GameArchive.I.CurrentGameSpeedSetting);

        GameArchive.I.ChangeEffectSetting();
        Assert.False(GameArchive.I.VisibleEffect);
        GameArchive.I.ChangeEffectSetting();
        Assert.True(GameArchive.I.VisibleEffect);
    }

    [Fact]
    public void CashChangesStayBetweenZeroAndTheMaximum()
    {
        World.Start("Scene_GameStart");
        // Cash is clamped rather than rejected: 500 minus 800 would be -300 and ends at 0, and
        // adding CASH_MAX + 10 to 0 stops at CASH_MAX.
        GameArchive.I.GetLostCash(500);
        GameArchive.I.GetLostCash(-800);
        Assert.Equal(0, LocalDataMgr.I.m_GameData.m_Cash);
        GameArchive.I.GetLostCash(CommonDefine.CASH_MAX + 10);
        Assert.Equal(CommonDefine.CASH_MAX, LocalDataMgr.I.m_GameData.m_Cash);

        // Restarting with keepSaves shows that the clamped value was saved, not only held in
        // memory.
        World.Start("Scene_GameStart", keepSaves: true);
        Assert.Equal(CommonDefine.CASH_MAX, LocalDataMgr.I.m_GameData.m_Cash);
    }

    [Fact]
    public void UpgradeLevelsAreReadRaisedAndResetPerPart()
    {
        World.Start("Scene_GameStart");
        GameArchive archive = GameArchive.I;
        // Each UpgradeLv call raises one slot by one level; a slot is picked by part, weapon,
        // index and, for ship and bomb parts, the extra UPGRADE_SHIP or UPGRADE_BOMB value.
        archive.UpgradeLv(UPGRADE.Weapon, WEAPON_TYPE.Laser, 2);
        archive.UpgradeLv(UPGRADE.Weapon, WEAPON_TYPE.Laser, 0);
        archive.UpgradeLv(UPGRADE.Weapon, WEAPON_TYPE.Cannon, 1);
        archive.UpgradeLv(UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain);
        archive.UpgradeLv(UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Range);
        archive.UpgradeLv(UPGRADE.Drone, WEAPON_TYPE.None, 2);

        World.Start("Scene_GameStart", keepSaves: true);
        archive = GameArchive.I;
        // Only the slots raised above read 1; the untouched Laser index 1 and bomb Time slot read
        // 0.
        Assert.Equal(1, archive.GetUpgradeLv(UPGRADE.Weapon, WEAPON_TYPE.Laser, 2));
        Assert.Equal(1, archive.GetUpgradeLv(UPGRADE.Weapon, WEAPON_TYPE.Laser, 0));
        Assert.Equal(0, archive.GetUpgradeLv(UPGRADE.Weapon, WEAPON_TYPE.Laser, 1));
        Assert.Equal(1, archive.GetUpgradeLv(UPGRADE.Weapon, WEAPON_TYPE.Cannon, 1));
        Assert.Equal(1, archive.GetUpgradeLv(UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain));
        Assert.Equal(1, archive.GetUpgradeLv(UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Range));
        Assert.Equal(0, archive.GetUpgradeLv(UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Time));
        Assert.Equal(1, archive.GetUpgradeLv(UPGRADE.Drone, WEAPON_TYPE.None, 2));
        // 不明な指定は0
        Assert.Equal(0, archive.GetUpgradeLv(UPGRADE.Ship, WEAPON_TYPE.None, 0));

        // The reset clears every level of the named weapon and leaves other weapons, here Cannon,
        // as they were.
        archive.ResetWedaponLv(WEAPON_TYPE.Laser);
        Assert.Equal(0, archive.GetUpgradeLv(UPGRADE.Weapon, WEAPON_TYPE.Laser, 2));
        Assert.Equal(0, archive.GetUpgradeLv(UPGRADE.Weapon, WEAPON_TYPE.Laser, 0));
        Assert.Equal(1, archive.GetUpgradeLv(UPGRADE.Weapon, WEAPON_TYPE.Cannon, 1));
    }

    [Fact]
    public void PlayTimeTurnsIntoAdTimeAndTheGiftTimer()
    {
        World.Start("Scene_GameStart");
        GameArchive archive = GameArchive.I;
        // One speed press sets 1.2, so play seconds are divided by 1.2 before they are counted.
        archive.ChangeGameSpeed();
        archive.m_GamingTimer = 60f;
        // ResetGameTimer moves m_GamingTimer into both the ad timer and the gift timer, then
        // zeroes it: 60 / 1.2 = 50 seconds each. The ad timer is compared with a tolerance because
        // the float division need not give exactly 50.
        archive.ResetGameTimer();
        Assert.Equal(50f, archive.m_InterAdTimer, 3);
        Assert.Equal(0f, archive.m_GamingTimer);
        // 端数は切り捨て
        Assert.Equal((int)(60f / 1.2f), LocalDataMgr.I.m_GameData.m_GiftTimer);

        // しきい値を超えたら贈り物、タイマーは0から
        archive.m_GamingTimer = 720f;
        // 720 / 1.2 = 600 seconds takes the gift timer from 50 to 650, which the test expects to
        // pass the threshold, whereas the 50 from the first call did not.
        archive.ResetGameTimer();
        Assert.True(LocalDataMgr.I.m_GameData.m_HaveGift);
        Assert.Equal(0, LocalDataMgr.I.m_GameData.m_GiftTimer);

        // 贈り物を持っている間は貯まらない
        archive.m_GamingTimer = 120f;
        archive.ResetGameTimer();
        Assert.Equal(0, LocalDataMgr.I.m_GameData.m_GiftTimer);
        // The ad timer keeps adding while a gift is held: 50 + 600 + 100 = 750.
        Assert.Equal(750f, archive.m_InterAdTimer, 2);
    }

    [Fact]
    public void GeneratedCardsFollowTheMaster()
    {
        World.Start("Scene_GameStart");
        // 300 draws repeat the random choice many times; each result must be a master entry with a
        // positive FindRatePoint and a value inside that entry's range, and ListId must count up
        // from 1 on a fresh save.
        for (int i = 0; i < 300; i++)
        {
            ModuleCard card = GameArchive.I.GenerateModuleCard();
            ModuleParam param = ModuleCardMaster.I.GetModuleParam(card.ModuleCardTypeNo);
            Assert.NotEqual(0, card.ModuleCardTypeNo);
            Assert.True(param.FindRatePoint > 0);
            Assert.InRange(card.ModuleCardEffectValue, param.MinEffectValue, param.MaxEffectValue);
            Assert.True(card.IsNew);
            Assert.Equal(i + 1, card.ListId);
            if (card.ModuleCardTypeNo == (int)MODULE_CARD_EFFECT.OneWeaponDamageRate)
            {
                // Only the single-weapon damage card names a weapon: a number from 1 to 14 other
                // than Engine and BouncyShot; every other card type keeps WeaponNo at 0.
                Assert.InRange(card.WeaponNo, 1, 14);
                Assert.NotEqual((int)WEAPON_TYPE.Engine, card.WeaponNo);
                Assert.NotEqual((int)WEAPON_TYPE.BouncyShot, card.WeaponNo);
            }
            else
            {
                Assert.Equal(0, card.WeaponNo);
            }
        }
        var cards = LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard;
        // The held list must stay sorted strictly ascending by ModuleCard.CompareAsc, with no two
        // neighbouring cards comparing equal.
        for (int i = 1; i < cards.Count; i++)
        {
            Assert.True(ModuleCard.CompareAsc(cards[i - 1], cards[i]) < 0);
        }

        World.Start("Scene_GameStart", keepSaves: true);
        Assert.Equal(300, LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard.Count);
    }

    [Fact]
    public void CardsAreEquippedUpToThreePerListAndSoldForEightHundred()
    {
        World.Start("Scene_GameStart");
        // A fresh save holds no cards, so these five get ListIds 1 to 5.
        for (int i = 1; i <= 5; i++)
        {
            GameArchive.I.GenerateModuleCard();
        }
        // The fourth SetModuleCard is refused because the passive list holds at most three; card 5
        // goes to the separate active list.
        for (int i = 1; i <= 4; i++)
        {
            GameArchive.I.SetModuleCard(i);
        }
        GameArchive.I.SetActiveModuleCard(5);
        Assert.Equal(new[] { 1, 2, 3 }, LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList);
        GameArchive.I.SetModuleCard(2, false);
        Assert.Equal(new[] { 1, 3 }, LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList);

        // Each sale pays 800 from a starting cash of 0, giving 1600, and drops the sold card from
        // whichever equip list held it: card 3 from the passive list and card 5 from the active
        // one.
        GameArchive.I.SellCard(3);
        GameArchive.I.SellCard(5);
        Assert.Equal(1600, LocalDataMgr.I.m_GameData.m_Cash);
        Assert.Null(GameArchive.I.GetModuleCard(3));
        Assert.Equal(new[] { 1 }, LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList);
        Assert.Empty(LocalDataMgr.I.m_ModuleCardData.m_SettingActiveModuleList);
        Assert.Equal(3, LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard.Count);
    }
}
