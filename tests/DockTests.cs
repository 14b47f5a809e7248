/*
 * Drives the dock scene the way a player would. Tests reach panels by tapping named dock objects
 * or by calling Push methods on DockFlow and the panel singletons. They advance simulated time
 * with World.Seconds before checking states that change only after a delay, and they read named
 * members through World.Get to check texts, visibility and interactability. Results are checked
 * both in the UI and in LocalDataMgr or GameArchive, and many tests restart with keepSaves to
 * prove that a change was saved. Purchases go through StoreStandIn, and rewarded videos go through
 * AdMobReward, whose m_WatchToEnd flag decides whether a video counts as finished.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class DockTests
{
    /// <summary>The dock on a save with this cash and the dock tutorial seen.</summary>
    private static void OpenDock(int cash, bool keepSaves = false)
    {
        // With keepSaves the cash argument is ignored and the dock reopens on whatever was saved;
        // otherwise the save is replaced with a GameData holding only the given cash. Either way
        // the dock must be idle in Wait so that a test can tap at once.
        if (keepSaves)
        {
            World.Start("Scene_Dock", keepSaves: true);
        }
        else
        {
            World.StartAtDock(new GameData { m_Cash = cash });
        }
        Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.Wait));
    }

    /// <summary>A tap on one of the dock's objects.</summary>
    private static void Tap(string name)
    {
        // Looks the object up by name among the children of DockFlow's parent and sends the click
        // straight to its TapReciever.
        World.Child(DockFlow.I.transform.parent, name).GetComponent<TapReciever>().OnPointerClick(new PointerEventData());
    }

    /// <summary>
    /// Text of the shared dialog, used to check messages shown after rewards and purchases.
    /// </summary>
    private static string DialogText { get { return World.Get<Text>(CommonDialog.I, "m_Text").text; } }

    private static List<ModuleCardButton> CardButtons(string parentField)
    {
        List<ModuleCardButton> buttons = new List<ModuleCardButton>();
        // Inactive children are skipped, so the count covers only the buttons currently shown in
        // that tab's list.
        foreach (Transform child in World.Get<Transform>(UiModuleCard.I, parentField))
        {
            if (child.gameObject.activeSelf && child.gameObject) buttons.Add(child.GetComponent<ModuleCardButton>());
        }
        return buttons;
    }

    [Fact]
    public void TutorialOpensOnTheFirstVisitAndOkSavesIt()
    {
        // A plain start leaves the dock tutorial unseen, so the dock opens in its Panel state with
        // the tutorial shown.
        World.Start("Scene_Dock");
        GameObject tuto = World.Get<GameObject>(UiTutoDock.I, "m_TutoDockObj");
        GameObject recommend = World.Get<GameObject>(UiTutoDock.I, "m_FirstRecommendObj");
        Assert.True(tuto.activeSelf);
        Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.Panel));

        // OK closes the tutorial, shows the first recommendation and hands control back to the
        // dock.
        UiTutoDock.I.PushOk();
        Assert.False(tuto.activeSelf);
        Assert.True(recommend.activeSelf);
        Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.Wait));

        // 閉じている間のOKは無視
        recommend.SetActive(false);
        UiTutoDock.I.PushOk();
        Assert.False(recommend.activeSelf);

        // After a restart that keeps the saves the tutorial stays closed, which shows that OK
        // saved the seen flag.
        OpenDock(0, keepSaves: true);
        Assert.False(tuto.activeSelf);
    }

    [Fact]
    public void ModuleCardsAreBoughtAtTheirCost()
    {
        OpenDock(20000);
        // The hull tap and then the module card button open the card panel; one second lets it
        // reach its first state.
        Tap("DockHull");
        Tap("ModuleCardButton");
        World.Seconds(1f);
        // The card tutorial has not been seen, so the panel opens in Tutorial on the passive tab,
        // and buying there does nothing: cash stays at 20000.
        Assert.True(UiModuleCard.I.IsCurrentState(UiModuleCard.State.Tutorial));
        Assert.True(World.Get<GameObject>(UiModuleCard.I, "m_PassiveViewObj").activeSelf);
        Assert.False(World.Get<GameObject>(UiModuleCard.I, "m_ActiveViewObj").activeSelf);
        UiModuleCard.I.PushBuyButton();
        Assert.Equal(20000, LocalDataMgr.I.m_GameData.m_Cash);
        UiModuleCard.I.EndTuto();

        // After EndTuto a purchase costs 8000: 20000 becomes 12000, the dock's cash text shows it
        // and the held count reads 1.
        UiModuleCard.I.PushBuyButton();
        Assert.True(UiModuleCard.I.IsCurrentState(UiModuleCard.State.Buy));
        Assert.Equal(12000, LocalDataMgr.I.m_GameData.m_Cash);
        Assert.Equal("12000", World.Get<Text>(DockFlow.I, "m_CashText").text);
        Assert.Equal("1", World.Get<Text>(UiModuleCard.I, "m_HaveCardNumText").text);
        UiModuleCard.I.ClosePanel();
        // The second card takes cash to 4000; cards may land on either tab, so both lists are
        // counted together.
        UiModuleCard.I.PushBuyButton();
        UiModuleCard.I.ClosePanel();
        World.Seconds(0.5f);
        Assert.Equal(2, CardButtons("m_ButtonParent").Count + CardButtons("m_ActiveButtonParent").Count);

        // 足りない時は買えない
        UiModuleCard.I.PushBuyButton();
        // 4000 is below the 8000 cost, so the panel stays in Wait with cash and card count
        // unchanged.
        Assert.True(UiModuleCard.I.IsCurrentState(UiModuleCard.State.Wait));
        Assert.Equal(4000, LocalDataMgr.I.m_GameData.m_Cash);
        Assert.Equal(2, LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard.Count);

        // 50枚持っていたら買えない
        GameArchive.I.GetLostCash(10000);
        // 10000 more makes 14000, enough for a card, so the refusal below comes from holding 50
        // cards, not from cash.
        while (LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard.Count < 50)
        {
            GameArchive.I.GenerateModuleCard();
        }
        UiModuleCard.I.PushBuyButton();
        Assert.Equal(50, LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard.Count);

        // 開き直すと一覧は作り直され、チュートリアルは出ない
        UiModuleCard.I.ClosePanel();
        // 0.6 seconds lets the panel finish closing, so the dock is back in Wait and the panel can
        // be opened again.
        World.Seconds(0.6f);
        Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.Wait));
        DockFlow.I.PushModuleCard();
        World.Seconds(1f);
        // The earlier EndTuto keeps the panel out of Tutorial here, and the 50 buttons include the
        // cards made by GenerateModuleCard outside the panel.
        Assert.True(UiModuleCard.I.IsCurrentState(UiModuleCard.State.Wait));
        Assert.Equal(50, CardButtons("m_ButtonParent").Count + CardButtons("m_ActiveButtonParent").Count);
    }

    /// <summary>
    /// Builds a save with the dock and card tutorials seen and exactly the given cards, setting
    /// LastListId to their count so that any later card gets the next id. It then opens the card
    /// panel and waits for it to reach Wait.
    /// </summary>
    private static void OpenCards(params ModuleCard[] cards)
    {
        World.Start(null);
        World.Save(LOCAL_DATA.TutorialData, new TutorialData { m_TutoDock = true, m_TutoModuleCard = true });
        World.Save(LOCAL_DATA.ModuleCardData, new ModuleCardData { LastListId = cards.Length, m_HaveModuleCard = new List<ModuleCard>(cards) });
        World.Load("Scene_Dock");
        DockFlow.I.PushModuleCard();
        World.Seconds(1f);
        Assert.True(UiModuleCard.I.IsCurrentState(UiModuleCard.State.Wait));
    }

    /// <summary>
    /// Every card made here starts marked new, so tests can check that selecting it clears the
    /// mark.
    /// </summary>
    private static ModuleCard Card(int id, MODULE_CARD_EFFECT type, int value, WEAPON_TYPE weapon = WEAPON_TYPE.None)
    {
        return new ModuleCard { ListId = id, ModuleCardTypeNo = (int)type, ModuleCardEffectValue = value, WeaponNo = (int)weapon, IsNew = true };
    }

    [Fact]
    public void PressingACardShowsItsDetailAndClearsItsNewMark()
    {
        // The button label and the detail text are both built from the card's type, weapon and
        // value.
        OpenCards(Card(1, MODULE_CARD_EFFECT.OneWeaponDamageRate, 12, WEAPON_TYPE.Laser));
        ModuleCardButton button = CardButtons("m_ButtonParent")[0];
        Assert.True(World.Get<GameObject>(button, "m_NewObj").activeSelf);
        Assert.Equal("WLA", World.Get<Text>(button, "m_NameText").text);

        // Selecting clears the new mark both on the button and on the saved card, and moves the
        // selection sign under the pressed button.
        button.OnPointerClick(new PointerEventData());
        Assert.Equal("Laser attack +12%", World.Get<Text>(UiModuleCard.I, "m_DtailText").text);
        Assert.False(World.Get<GameObject>(button, "m_NewObj").activeSelf);
        Assert.False(GameArchive.I.GetModuleCard(1).IsNew);
        Assert.Same(button.transform, World.Get<Transform>(UiModuleCard.I, "m_SelectCardSign").parent);
    }

    [Fact]
    public void CardsAreEquippedPerTabAtMostThreeAndOneOnlyCardsOnce()
    {
        // Cards 1 to 4 share a type, 5 and 6 are both AddDrone, and 7 is Muteki, which the test
        // expects on the active tab; the passive tab therefore lists six buttons in ListId order.
        OpenCards(
            Card(1, MODULE_CARD_EFFECT.AllWeaponDamageRate, 5), Card(2, MODULE_CARD_EFFECT.AllWeaponDamageRate, 6),
            Card(3, MODULE_CARD_EFFECT.AllWeaponDamageRate, 7), Card(4, MODULE_CARD_EFFECT.AllWeaponDamageRate, 8),
            Card(5, MODULE_CARD_EFFECT.AddDrone, 1), Card(6, MODULE_CARD_EFFECT.AddDrone, 1),
            Card(7, MODULE_CARD_EFFECT.Muteki, 5));
        List<ModuleCardButton> passive = CardButtons("m_ButtonParent");
        CanvasGroup equip = World.Get<CanvasGroup>(UiModuleCard.I, "m_EquipButtonCanvas");
        CanvasGroup unEquip = World.Get<CanvasGroup>(UiModuleCard.I, "m_UnEquipButtonCanvas");
        CanvasGroup sell = World.Get<CanvasGroup>(UiModuleCard.I, "m_SellButtonCanvas");
        Assert.Equal(6, passive.Count);
        // With nothing selected the equip button is not interactable.
        Assert.False(equip.interactable);

        // 一つだけのカードは同じ種類がセットされていると装備できない
        passive[4].OnPointerClick(null);
        // Equipping card 5 marks its button, enables unequip and disables sell, so an equipped
        // card cannot be sold from the panel.
        UiModuleCard.I.PushEquip();
        Assert.True(World.Get<GameObject>(passive[4], "m_EquipSignObj").activeSelf);
        Assert.True(unEquip.interactable);
        Assert.False(sell.interactable);
        // With card 5 equipped, card 6 of the same type finds equip disabled.
        passive[5].OnPointerClick(null);
        Assert.False(equip.interactable);

        // Cards 1 and 2 join card 5 and fill the three passive slots; card 3 is refused, giving 5,
        // 1, 2 in equip order.
        for (int i = 0; i < 3; i++)
        {
            passive[i].OnPointerClick(null);
            UiModuleCard.I.PushEquip();
        }
        Assert.Equal(new[] { 5, 1, 2 }, LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList);
        // Card 4 is refused for the same reason.
        passive[3].OnPointerClick(null);
        UiModuleCard.I.PushEquip();
        Assert.DoesNotContain(4, LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList);

        // Unequipping card 1 removes it and keeps the order of the rest.
        passive[0].OnPointerClick(null);
        UiModuleCard.I.PushUnEquip();
        Assert.Equal(new[] { 5, 2 }, LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList);
        Assert.False(World.Get<GameObject>(passive[0], "m_EquipSignObj").activeSelf);

        // 選んだままタブを替えても、カードの種類のリストに入る
        passive[3].OnPointerClick(null);
        // The slot freed by card 1 lets card 4 join the passive list, so the list becomes 5, 2, 4.
        UiModuleCard.I.PushViewActivate();
        Assert.True(World.Get<GameObject>(UiModuleCard.I, "m_ActiveViewObj").activeSelf);
        UiModuleCard.I.PushEquip();
        Assert.Equal(new[] { 5, 2, 4 }, LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList);
        // Card 7 is accepted into the active list while the passive list is full, since the two
        // lists are counted separately.
        CardButtons("m_ActiveButtonParent")[0].OnPointerClick(null);
        UiModuleCard.I.PushEquip();
        Assert.Equal(new[] { 7 }, LocalDataMgr.I.m_ModuleCardData.m_SettingActiveModuleList);

        // 保存されている
        World.Start("Scene_Dock", keepSaves: true);
        // The restart keeps the equip order 5, 2, 4 exactly.
        Assert.Equal(new[] { 5, 2, 4 }, LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList);
    }

    [Fact]
    public void SellingACardPaysAndDropsIt()
    {
        OpenCards(Card(1, MODULE_CARD_EFFECT.BombAdd, 1), Card(2, MODULE_CARD_EFFECT.SpeedUpRate, 4));
        ModuleCardButton button = CardButtons("m_ButtonParent")[0];
        // Selling asks first: PushSell only enters the Sell state, and the card is gone only after
        // PushSellOk and half a second.
        button.OnPointerClick(null);
        UiModuleCard.I.PushSell();
        Assert.True(UiModuleCard.I.IsCurrentState(UiModuleCard.State.Sell));
        UiModuleCard.I.PushSellOk();
        World.Seconds(0.5f);
        Assert.True(UiModuleCard.I.IsCurrentState(UiModuleCard.State.Wait));
        // The sale pays 800 on a save that started with 0 cash.
        Assert.Equal(800, LocalDataMgr.I.m_GameData.m_Cash);
        Assert.Equal("800", World.Get<Text>(DockFlow.I, "m_CashText").text);
        Assert.Null(GameArchive.I.GetModuleCard(1));
        Assert.Equal("1", World.Get<Text>(UiModuleCard.I, "m_HaveCardNumText").text);
        // This relies on the engine object's conversion to bool, which is false for a destroyed
        // object, so the sold card's button is removed rather than hidden.
        Assert.False(button);
        Assert.Single(CardButtons("m_ButtonParent"));
    }

    /// <summary>
    /// Color of the first image in DockFlow's m_DockMainImages, which tests compare with palette
    /// main colors.
    /// </summary>
    private static Color HullColor { get { return World.Get<Image[]>(DockFlow.I, "m_DockMainImages")[0].color; } }

    [Fact]
    public void PalettesAreBoughtAtARisingCostAndSelected()
    {
        // 7500 covers the first two palettes, at 3000 and then 4000, and leaves 500, too little
        // for a third.
        OpenDock(7500);
        DockFlow.I.PushPalette();
        World.Seconds(1f);
        Assert.True(UiSelectPalette.I.IsCurrentState(UiSelectPalette.State.Wait));
        Assert.Equal("x 3000", World.Get<Text>(UiSelectPalette.I, "m_CostText").text);

        // A purchase adds a palette to the owned list, selects it at once and repaints the hull
        // with its main color.
        UiSelectPalette.I.PushBuyButton();
        int first = LocalDataMgr.I.m_HavePaletteData.m_HavePalette[0];
        Assert.Equal(first, GameArchive.I.CurrentSelectPalatte);
        Assert.Equal(4500, LocalDataMgr.I.m_GameData.m_Cash);
        Assert.Equal(GameArchive.I.m_PaletteArray[first].m_MainColor, HullColor);
        Assert.Equal("x 4000", World.Get<Text>(UiSelectPalette.I, "m_CostText").text);
        UiSelectPalette.I.PushBuyButton();
        int second = LocalDataMgr.I.m_HavePaletteData.m_HavePalette[1];
        // The second purchase picks a palette that is not already owned.
        Assert.NotEqual(first, second);
        Assert.Equal(500, LocalDataMgr.I.m_GameData.m_Cash);

        // 足りない時は買えない
        UiSelectPalette.I.PushBuyButton();
        Assert.Equal(2, LocalDataMgr.I.m_HavePaletteData.m_HavePalette.Count);

        // デフォルトと所持パレットの選択
        Transform content = World.Get<Transform>(UiSelectPalette.I, "m_PaletteButtonParent");
        // The list holds the default entry first and then one button per owned palette, so 1 + 2 =
        // 3 children.
        Assert.Equal(3, content.childCount);
        content.GetChild(0).GetComponent<PaletteButton>().OnPointerClick(null);
        // Choosing the default entry sets CurrentSelectPalatte to -1.
        Assert.Equal(-1, GameArchive.I.CurrentSelectPalatte);
        content.GetChild(1).GetComponent<PaletteButton>().OnPointerClick(null);
        Assert.Equal(first, GameArchive.I.CurrentSelectPalatte);
        Assert.Equal(GameArchive.I.m_PaletteArray[first].m_MainColor, HullColor);
        // The current sign moves under the chosen button.
        Assert.Same(content.GetChild(1), World.Get<Transform>(UiSelectPalette.I, "m_CurrentSign").parent);

        // After a restart that keeps the saves the hull is painted with the chosen palette again.
        OpenDock(0, keepSaves: true);
        Assert.Equal(GameArchive.I.m_PaletteArray[first].m_MainColor, HullColor);
    }

    [Fact]
    public void TheBuyButtonHidesOnceEveryPaletteIsOwned()
    {
        World.Start(null);
        // 20000 cash keeps price out of the way, and the save owns every palette number from 0 to
        // 7 except 6.
        World.Save(LOCAL_DATA.GameData, new GameData { m_Cash = 20000, m_CurrentPaletteNo = 2 });
        World.Save(LOCAL_DATA.TutorialData, new TutorialData { m_TutoDock = true });
        World.Save(LOCAL_DATA.HavePaletteData, new HavePaletteData { m_HavePalette = new List<int> { 0, 1, 2, 3, 4, 5, 7 } });
        World.Load("Scene_Dock");
        // デフォルト選択中は保存されたパレット番号で塗る
        Assert.Equal(GameArchive.I.m_PaletteArray[2].m_MainColor, HullColor);
        GameObject buyButton = World.Get<GameObject>(UiSelectPalette.I, "m_BuyButtonObj");
        // The buy button is shown while a palette is still unowned.
        Assert.True(buyButton.activeSelf);
        DockFlow.I.PushPalette();
        World.Seconds(1f);
        UiSelectPalette.I.PushBuyButton();
        // 6 is the one gap in the owned list, so the purchase must pick it; afterwards the buy
        // button hides.
        Assert.Equal(6, GameArchive.I.CurrentSelectPalatte);
        Assert.False(buyButton.activeSelf);
    }

    [Fact]
    public void UpperDifficultiesUnlockBySurvivedPlanetsOfTheSystem()
    {
        OpenDock(0);
        // On a fresh save Star Fighter is locked: its button text begins with Unlock:, and neither
        // warp button leaves the panel.
        DockFlow.I.PushWarp();
        World.Seconds(1f);
        Assert.StartsWith("Unlock:", World.Get<Text>(UiSelectDifficulty.I, "m_StarFighterButtonText").text);
        UiSelectDifficulty.I.PushWarpButton(1);
        UiSelectDifficulty.I.PushWarpButton(2);
        Assert.True(UiSelectDifficulty.I.IsCurrentState(UiSelectDifficulty.State.Wait));
        Assert.Equal(DIFFICULTY.StarFighter, GameArchive.I.CurrentDifficulty);
        UiSelectDifficulty.I.ClosePanel();
        World.Seconds(0.6f);

        // Survived-planet records are kept per star system: the default system's record reaches
        // the Star Fighter count and the Fottun record reaches the Galactic Ace count. Save writes
        // them before the panel reads them on opening.
        LocalDataMgr.I.m_RankingData.NewSurvivePlanetFottun = CommonDefine.UNLOCK_GALACTICACE_NUM;
        LocalDataMgr.I.m_RankingData.NewSurvivePlanet = CommonDefine.UNLOCK_STARFIGHTER_NUM;
        LocalDataMgr.I.Save(LOCAL_DATA.RankingData);
        DockFlow.I.PushWarp();
        World.Seconds(1f);
        Assert.Equal("Star Fighter", World.Get<Text>(UiSelectDifficulty.I, "m_StarFighterButtonText").text);
        // Button 2, Galactic Ace, stays locked here because this system's record only reaches the
        // Star Fighter count.
        UiSelectDifficulty.I.PushWarpButton(2);
        Assert.True(UiSelectDifficulty.I.IsCurrentState(UiSelectDifficulty.State.Wait));
        // Button 1 sets Star Fighter, and 1.6 seconds later the main scene is loaded.
        UiSelectDifficulty.I.PushWarpButton(1);
        Assert.Equal(DIFFICULTY.StarFighter, GameArchive.I.CurrentDifficulty);
        World.Seconds(1.6f);
        Assert.Equal("Scene_Main", World.Scene);

        // 別の星系はその星系の記録で
        OpenDock(0, keepSaves: true);
        // Choosing Fottun makes the panel judge unlocks by the Fottun record, so Galactic Ace
        // opens.
        GameArchive.I.SetStarSystem(STAR_SYSTEM.Fottun);
        DockFlow.I.PushWarp();
        World.Seconds(1f);
        Assert.Equal("Galactic Ace", World.Get<Text>(UiSelectDifficulty.I, "m_GalacticAceButtonText").text);
        UiSelectDifficulty.I.PushWarpButton(2);
        Assert.Equal(DIFFICULTY.GaracticAce, GameArchive.I.CurrentDifficulty);
    }

    [Fact]
    public void TheRewardedVideoGrantsAKeptSupportModule()
    {
        OpenDock(0);
        DockFlow.I.PushRandomSupport();
        World.Seconds(1f);
        // With AdMobReward untouched the video counts as finished: after 0.1 seconds a support is
        // attached, the result text names it and the watch button hides.
        UiRandomSupport.I.PushWatch();
        Assert.True(UiRandomSupport.I.IsCurrentState(UiRandomSupport.State.Watching));
        World.Seconds(0.1f);
        RANDOM_SUPPORT support = GameArchive.I.CurrentSupport;
        Assert.NotEqual(RANDOM_SUPPORT.None, support);
        Assert.True(UiRandomSupport.I.IsCurrentState(UiRandomSupport.State.Wait));
        Text result = World.Get<Text>(UiRandomSupport.I, "m_ResultText");
        Assert.True(result.gameObject.activeSelf);
        Assert.StartsWith("Attached " + CommonDefine.GetRandomSupportLog() + " module", result.text);
        Assert.False(World.Get<GameObject>(UiRandomSupport.I, "m_WatchButtonObj").activeSelf);

        // 使い切ったら、また見られる。前の報酬は次の動画に持ち越さない
        UiRandomSupport.I.ClosePanel();
        World.Seconds(1f);
        // SetRandomSupport(0) empties the attached support, so the watch button returns.
        GameArchive.I.SetRandomSupport(0);
        DockFlow.I.PushRandomSupport();
        World.Seconds(1f);
        Assert.True(World.Get<GameObject>(UiRandomSupport.I, "m_WatchButtonObj").activeSelf);
        // An unfinished video leaves the support at None even though a reward was granted before.
        AdMobReward.I.m_WatchToEnd = false;
        UiRandomSupport.I.PushWatch();
        World.Seconds(0.1f);
        Assert.Equal(RANDOM_SUPPORT.None, GameArchive.I.CurrentSupport);
        AdMobReward.I.m_WatchToEnd = true;
        UiRandomSupport.I.PushWatch();
        World.Seconds(0.1f);
        support = GameArchive.I.CurrentSupport;
        Assert.NotEqual(RANDOM_SUPPORT.None, support);

        // 付いている間はパネルを開かない
        OpenDock(0, keepSaves: true);
        // The support survives a restart, and while it is attached the dock stays in Wait and the
        // panel is never opened.
        Assert.Equal(support, GameArchive.I.CurrentSupport);
        DockFlow.I.PushRandomSupport();
        Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.Wait));
        Assert.True(UiRandomSupport.I.IsCurrentState(UiRandomSupport.State.None));

        // The support text is filled when the dock scene loads, from the saved support.
        GameArchive.I.SetRandomSupport((int)RANDOM_SUPPORT.SuperDrone);
        OpenDock(0, keepSaves: true);
        Assert.Equal("Super Drone", World.Get<Text>(UiRandomSupport.I, "m_SupportText").text);
    }

    [Fact]
    public void NoAdsGrantsAtOnceAndAnUnfinishedVideoGrantsNothing()
    {
        OpenDock(0);
        // The video stops before the end, so nothing is granted, the dialog shows the failure
        // message and the panel returns to Wait.
        AdMobReward.I.m_WatchToEnd = false;
        DockFlow.I.PushRandomSupport();
        World.Seconds(1f);
        UiRandomSupport.I.PushWatch();
        World.Seconds(0.1f);
        Assert.Equal(RANDOM_SUPPORT.None, GameArchive.I.CurrentSupport);
        Assert.Equal("Could not receive the rewards.", DialogText);
        Assert.True(UiRandomSupport.I.IsCurrentState(UiRandomSupport.State.Wait));

        // After no-ads is bought the watch button grants a support at once, without the 0.1
        // seconds a video needs.
        GameArchive.I.PurchaseNoAds();
        UiRandomSupport.I.PushWatch();
        Assert.NotEqual(RANDOM_SUPPORT.None, GameArchive.I.CurrentSupport);
    }

    [Fact]
    public void PurchasesAreRecordedOnlyWhenTheStoreAnswersPaid()
    {
        OpenDock(0);
        DockFlow.I.PushPurchase();
        World.Seconds(1f);
        Transform panel = World.Get<Transform>(UiPurchase.I, "m_MainPanel");
        IAPButton noAds = panel.GetChild(0).GetComponent<IAPButton>();
        IAPButton doubleCash = panel.GetChild(1).GetComponent<IAPButton>();
        // Until StoreStandIn is told to answer paid, purchases change nothing.
        noAds.PurchaseProduct();
        doubleCash.PurchaseProduct();
        Assert.False(GameArchive.I.IsNoAds);
        Assert.False(GameArchive.I.IsDoubleCash);

        // From here the store answers paid, so the purchase is recorded and the thank-you dialog
        // is shown.
        StoreStandIn.AnswerPaidForTest(true);
        noAds.PurchaseProduct();
        Assert.True(GameArchive.I.IsNoAds);
        Assert.StartsWith("Thank you for purchasing.", DialogText);
        // Switching the language makes the next thank-you appear in Japanese; 3.1 seconds pass
        // before it is read.
        GameArchive.I.ChangeLanguageSetting();
        doubleCash.PurchaseProduct();
        World.Seconds(3.1f);
        Assert.StartsWith("ご購入ありがとうございます。", DialogText);

        // Both purchases survive a restart that keeps the saves.
        OpenDock(0, keepSaves: true);
        Assert.True(GameArchive.I.IsNoAds);
        Assert.True(GameArchive.I.IsDoubleCash);
    }

    [Fact]
    public void DuelEntryUnlocksAfterTenUpgradesAndStartsADuel()
    {
        OpenDock(0);
        DockFlow.I.PushDuel();
        World.Seconds(1f);
        // With no upgrades on a fresh save the duel button reads Unlock, and pressing it starts no
        // battle.
        Assert.StartsWith("Unlock", World.Get<Text>(UiDuelPrepare.I, "m_ButtonText").text);
        UiDuelPrepare.I.PushDuelButton();
        Assert.False(GameArchive.I.IsBattle);

        // 名前と特別な名前
        InputField field = World.Get<InputField>(UiDuelPrepare.I, "m_PlayerNameText");
        // The rating starts at 1234, so the 1500 asserted below can only come from one of the
        // names.
        LocalDataMgr.I.m_RankingData.m_DuelRating = 1234;
        // Each name is entered by setting the field and calling ChangedPlayerName; the test
        // expects lockyuno to turn LockRoom on and Yunorate to set the rating to 1500, while Nova
        // changes neither.
        foreach (string name in new[] { "lockyuno", "Yunorate", "Nova" })
        {
            field.text = name;
            UiDuelPrepare.I.ChangedPlayerName();
        }
        Assert.True(GameArchive.I.LockRoom);
        Assert.Equal(1500, LocalDataMgr.I.m_RankingData.m_DuelRating);
        // ulockyuno turns LockRoom off again.
        field.text = "ulockyuno";
        UiDuelPrepare.I.ChangedPlayerName();
        Assert.False(GameArchive.I.LockRoom);
        field.text = "Nova";
        UiDuelPrepare.I.ChangedPlayerName();

        // 11 upgrades, more than ten, unlock the duel; Save writes the count before the restart
        // reads it.
        LocalDataMgr.I.m_GameData.m_UpgradeNum = 11;
        LocalDataMgr.I.Save(LOCAL_DATA.GameData);
        OpenDock(0, keepSaves: true);
        Assert.Equal("Nova", World.Get<InputField>(UiDuelPrepare.I, "m_PlayerNameText").text);
        // Difficulty and mode are set away from the duel values to show that the duel button
        // resets them to Star Fighter and main mode.
        GameArchive.I.SetDifficulty(DIFFICULTY.GaracticAce);
        GameArchive.I.SetMode(MODE.Voyage);
        DockFlow.I.PushDuel();
        World.Seconds(1f);
        Assert.Equal("DUEL!!", World.Get<Text>(UiDuelPrepare.I, "m_ButtonText").text);
        UiDuelPrepare.I.PushDuelButton();
        Assert.Equal(DIFFICULTY.StarFighter, GameArchive.I.CurrentDifficulty);
        Assert.True(GameArchive.I.IsModeMain);
        Assert.True(GameArchive.I.IsBattle);
        // 1.6 seconds after the button press the main scene is loaded.
        World.Seconds(1.6f);
        Assert.Equal("Scene_Main", World.Scene);
    }
}
