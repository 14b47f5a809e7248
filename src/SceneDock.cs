/*
 * Builds the dock scene in code: a parentless Dock root is created inactive, the dimming layer,
 * tappable hull images and each panel's UI component are added under it, every serialized field is
 * filled through Set by name, and the root is switched on last. DockFlow receives the fade, cash
 * text and hull images, and six tap buttons call its Push methods to open the panels. MainPanel
 * gives each panel a closed main panel and a hidden cancel image, and the Fill helpers add the
 * rest each panel needs.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using static SceneList;

/// <summary>
/// Fills Scene_Dock: the managers, the panels, then DockFlow, whose start may open the tutorial.
/// </summary>
public static class SceneDock
{
    public static void Fill()
    {
        // Managers go first; being parentless, they are switched on and awake before the Dock root
        // and its children.
        AddManagers();

        // A parentless object starts inactive, so no component below wakes until the final
        // SetActive, after all fields are set.
        GameObject root = Obj("Dock", null);
        Transform canvas = root.transform;

        PanelFade panelFade = Add<PanelFade>("DockPanelFade", canvas);
        // The CanvasGroup is added here and handed to PanelFade; alpha 0 keeps the dock undimmed
        // until FadeOut raises it.
        CanvasGroup fadeGroup = panelFade.gameObject.AddComponent<CanvasGroup>();
        fadeGroup.alpha = 0f;
        Set(panelFade, "m_CanvasGroup", fadeGroup);

        // 船体をタップすると音が鳴る
        Image hull = Img("DockHull", canvas);
        // A tap runs TapReciever, then a runtime UnityEvent, then SePlayer.PlaySe, which plays the
        // SetWeaponMech sound at a random pitch.
        TapReciever hullTap = hull.gameObject.AddComponent<TapReciever>();
        SePlayer hullSe = hull.gameObject.AddComponent<SePlayer>();
        Set(hullSe, "m_SeType", SeType.SetWeaponMech);
        Set(hullSe, "m_RandmoPitch", true);
        UnityEvent hullEvent = new UnityEvent();
        hullEvent.AddListener(hullSe.PlaySe);
        Set(hullTap, "m_OnClickEvent", hullEvent);
        Image wing = Img("DockWing", canvas);
        Image frame = Img("DockFrame", canvas);

        // Each panel's component sits under the same inactive canvas, so none of them wakes before
        // DockFlow is added and the root is switched on.
        FillTutoDock(canvas);
        FillModuleCard(canvas);
        FillPalette(canvas);
        FillDifficulty(canvas);
        FillRandomSupport(canvas);
        FillPurchase(canvas);
        FillDuelPrepare(canvas);

        DockFlow dock = Add<DockFlow>("DockFlow", canvas);
        // This field is public and assigned directly; the private ones go through Set.
        dock.m_DockPanelFade = panelFade;
        Set(dock, "m_CashText", Txt("CashText", canvas));
        Set(dock, "m_DockMainImages", new Image[] { hull, wing });
        Set(dock, "m_DockSubImages", new Image[] { frame });

        // ドックのボタン（タップで各パネルを開く）
        AddDockButton(canvas, "ModuleCardButton", dock.PushModuleCard);
        AddDockButton(canvas, "PaletteButton", dock.PushPalette);
        AddDockButton(canvas, "WarpButton", dock.PushWarp);
        AddDockButton(canvas, "SupportButton", dock.PushRandomSupport);
        AddDockButton(canvas, "ShopButton", dock.PushPurchase);
        AddDockButton(canvas, "DuelButton", dock.PushDuel);

        // Activating last means every Awake and OnEnable below finds its fields already filled.
        root.SetActive(true);
    }

    //閉じたメインパネルと、その後ろのキャンセル用画像
    private static Transform MainPanel(Component _ui)
    {
        Transform panel = Panel("MainPanel", _ui.transform);
        Set(_ui, "m_MainPanel", panel);
        Image cancel = Img("CancelImage", _ui.transform);
        // The cancel image is neither drawn nor hit by raycasts, so it neither shows nor blocks
        // taps.
        cancel.enabled = false;
        cancel.raycastTarget = false;
        Set(_ui, "m_CancelImage", cancel);
        // Callers parent their panel content to the returned transform.
        return panel;
    }

    private static void AddDockButton(Transform _parent, string _name, UnityAction _onClick)
    {
        // Each button gets its own UnityEvent whose only listener is the given DockFlow method,
        // added at runtime rather than saved.
        TapReciever tap = Add<TapReciever>(_name, _parent);
        UnityEvent onClick = new UnityEvent();
        onClick.AddListener(_onClick);
        Set(tap, "m_OnClickEvent", onClick);
    }

    private static void FillTutoDock(Transform _parent)
    {
        UiTutoDock tuto = Add<UiTutoDock>("UiTutoDock", _parent);
        // Both tutorial objects start inactive under UiTutoDock.
        Set(tuto, "m_TutoDockObj", Obj("TutoDock", tuto.transform, false));
        Set(tuto, "m_FirstRecommendObj", Obj("FirstRecommend", tuto.transform, false));
    }

    private static void FillModuleCard(Transform _parent)
    {
        UiModuleCard ui = Add<UiModuleCard>("UiModuleCard", _parent);
        Transform panel = MainPanel(ui);
        // The sell, buy-result and tutorial panels all start closed at scale zero.
        Set(ui, "m_SellPanel", Panel("SellPanel", ui.transform));
        Transform buyPanel = Panel("BuyResultPanel", ui.transform);
        Set(ui, "m_BuyResultPanel", buyPanel);
        Set(ui, "m_BuyResultCardName", Txt("CardName", buyPanel));
        Set(ui, "m_BuyResultCardEffectValue", Txt("CardValue", buyPanel));
        Set(ui, "m_BuyResultImage", Img("CardImage", buyPanel));
        Set(ui, "m_TutoPanel", Panel("TutoPanel", ui.transform));

        // Passive and active cards each get a view with a Content rect that serves as both scroll
        // content and button parent.
        GameObject passiveView = Obj("PassiveView", panel);
        GameObject activeView = Obj("ActiveView", panel);
        Set(ui, "m_PassiveViewObj", passiveView);
        Set(ui, "m_ActiveViewObj", activeView);
        RectTransform content = (RectTransform)Obj("Content", passiveView.transform).transform;
        RectTransform activeContent = (RectTransform)Obj("Content", activeView.transform).transform;
        Set(ui, "m_ContentRect", content);
        Set(ui, "m_ContentRectActive", activeContent);
        Set(ui, "m_ButtonParent", content);
        Set(ui, "m_ActiveButtonParent", activeContent);

        // カードボタンの雛形
        ModuleCardButton cardBase = Add<ModuleCardButton>("ModuleButtonBase", content, false);
        // The template is inactive, so it is never shown itself; its equip sign and new mark start
        // inactive too.
        Set(cardBase, "m_NameText", Txt("Name", cardBase.transform));
        Set(cardBase, "m_ValueText", Txt("Value", cardBase.transform));
        Set(cardBase, "m_RareImage", Img("Rare", cardBase.transform));
        Set(cardBase, "m_EquipSignObj", Obj("EquipSign", cardBase.transform, false));
        Set(cardBase, "m_NewObj", Obj("New", cardBase.transform, false));
        // UiModuleCard receives the template's GameObject, not the ModuleCardButton component.
        Set(ui, "m_ModuleButtonBase", cardBase.gameObject);

        Transform selectSign = Obj("SelectCardSign", ui.transform).transform;
        // Scale zero hides the selection sign.
        selectSign.localScale = Vector3.zero;
        Set(ui, "m_SelectCardSign", selectSign);
        Set(ui, "m_DtailText", Txt("DetailText", panel));
        // The sell, equip and unequip buttons are referenced through CanvasGroups on objects of
        // those names.
        Set(ui, "m_SellButtonCanvas", Add<CanvasGroup>("SellButton", panel));
        Set(ui, "m_EquipButtonCanvas", Add<CanvasGroup>("EquipButton", panel));
        Set(ui, "m_UnEquipButtonCanvas", Add<CanvasGroup>("UnEquipButton", panel));
        Set(ui, "m_BuyCostText", Txt("BuyCost", panel));
        Set(ui, "m_HaveCardMaxText", Txt("HaveCardMax", panel));
        Set(ui, "m_HaveCardNumText", Txt("HaveCardNum", panel));
        Set(ui, "m_PassiveButtonImage", Img("PassiveTab", panel));
        Set(ui, "m_ActiveButtonImage", Img("ActiveTab", panel));
    }

    private static void FillPalette(Transform _parent)
    {
        UiSelectPalette ui = Add<UiSelectPalette>("UiSelectPalette", _parent);
        Transform panel = MainPanel(ui);
        Set(ui, "m_CostText", Txt("CostText", panel));

        // 並びの最初はデフォルトのボタン、次が雛形（所持パレットの一つ目）
        RectTransform content = (RectTransform)Obj("Content", panel).transform;
        // The same Content rect is both the buttons' parent and the scroll content.
        Set(ui, "m_PaletteButtonParent", content);
        Set(ui, "m_ContentsRect", content);
        // The default button is active but never gets SetColor here, so its images keep their
        // default color and a click on it sends palette number -1.
        PaletteButton defaultButton = AddPaletteButton("DefaultButton", content, true);
        Set(ui, "m_DefaultButtonTransf", defaultButton.transform);
        // The template is inactive; UiSelectPalette receives its GameObject.
        Set(ui, "m_PaletteButtonBase", AddPaletteButton("PaletteButtonBase", content, false).gameObject);
        Set(ui, "m_BuyButtonObj", Obj("BuyButton", panel));
        Set(ui, "m_CurrentSign", Obj("CurrentSign", panel).transform);
    }

    private static PaletteButton AddPaletteButton(string _name, Transform _parent, bool _active)
    {
        // Passing _active through lets one helper make both the shown default button and the
        // hidden template.
        PaletteButton button = Add<PaletteButton>(_name, _parent, _active);
        Set(button, "m_MainImage", Img("Main", button.transform));
        Set(button, "m_SubImage", Img("Sub", button.transform));
        return button;
    }

    private static void FillDifficulty(Transform _parent)
    {
        UiSelectDifficulty ui = Add<UiSelectDifficulty>("UiSelectDifficulty", _parent);
        Transform panel = MainPanel(ui);
        Set(ui, "m_StarFighterButtonText", Txt("StarFighterText", panel));
        Set(ui, "m_GalacticAceButtonText", Txt("GalacticAceText", panel));
        Set(ui, "StarSystemNameText", Txt("StarSystemName", panel));
    }

    private static void FillRandomSupport(Transform _parent)
    {
        UiRandomSupport ui = Add<UiRandomSupport>("UiRandomSupport", _parent);
        Transform panel = MainPanel(ui);
        // The support text is parented to the dock canvas, not the panel, so it stays visible
        // while the panel sits at scale zero.
        Set(ui, "m_SupportText", Txt("SupportText", _parent));
        Set(ui, "m_WatchButtonObj", Obj("WatchButton", panel));
        Set(ui, "m_DetailTextObj", Obj("DetailText", panel));
        Set(ui, "m_ResultText", Txt("ResultText", panel));
    }

    private static void FillPurchase(Transform _parent)
    {
        UiPurchase ui = Add<UiPurchase>("UiPurchase", _parent);
        Transform panel = MainPanel(ui);

        // ストアの購入ボタン
        IAPButton noAds = Add<IAPButton>("NoAdsButton", panel);
        // Product IDs must match the products the IAP setup defines; a completed purchase calls
        // the matching UiPurchase handler.
        noAds.productId = "no_ads";
        noAds.onPurchaseComplete.AddListener(ui.CompleteNoAds);
        IAPButton doubleCash = Add<IAPButton>("DoubleCashButton", panel);
        doubleCash.productId = "double_cash";
        doubleCash.onPurchaseComplete.AddListener(ui.CompleteDoubleCash);
    }

    private static void FillDuelPrepare(Transform _parent)
    {
        UiDuelPrepare ui = Add<UiDuelPrepare>("UiDuelPrepare", _parent);
        Transform panel = MainPanel(ui);
        Set(ui, "m_PlayerNameText", Add<InputField>("PlayerName", panel));
        Set(ui, "m_ButtonText", Txt("DuelButtonText", panel));
        // Duel content sits in a Content rect on the closed main panel.
        Set(ui, "m_ContentRect", (RectTransform)Obj("Content", panel).transform);
    }
}
