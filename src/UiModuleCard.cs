/*
 * Runs the module card panel, where the player views, equips, unequips, sells and buys the module
 * cards held in LocalDataMgr, with GameArchive making the changes. A singleton state machine gates
 * the handlers: None while hidden, Wait while idle, Sell and Buy while a popup is shown, and
 * Tutorial. ClosePanel first dismisses a Sell or Buy popup and closes the whole panel only from
 * Wait. Selecting a card stores its button in m_SelectModuleCardButton, and ChangeButtons then
 * enables the sell, equip and unequip buttons from that card's equip state. Passive and active
 * cards use separate setting lists and separate button parents, and the two tab buttons switch
 * between them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UiModuleCard : StateObjectBase<UiModuleCard, UiModuleCard.State> {
    /// <summary>
    /// Set in Awake; any later copy destroys its own GameObject.
    /// </summary>
    public static UiModuleCard I { get; private set; }

    [SerializeField]
    private Transform m_MainPanel;
    [SerializeField]
    private Transform m_SellPanel;
    [SerializeField]
    private Transform m_BuyResultPanel;
    [SerializeField]
    private Image m_CancelImage;
    [SerializeField]
    private GameObject m_PassiveViewObj;
    [SerializeField]
    private GameObject m_ActiveViewObj;

    /// <summary>
    /// Template for card buttons; each held card gets an activated clone of it, and it is skipped
    /// when m_ButtonParent is cleared.
    /// </summary>
    [SerializeField]
    private GameObject m_ModuleButtonBase;

    [SerializeField]
    private Transform m_ButtonParent;
    [SerializeField]
    private Transform m_ActiveButtonParent;

    [SerializeField]
    private Transform m_TutoPanel;


    [SerializeField]
    private Text m_DtailText;

    /// <summary>
    /// Selection highlight, reparented under the chosen card's button; NoSelect moves it back under
    /// this object.
    /// </summary>
    [SerializeField]
    private Transform m_SelectCardSign;

    [SerializeField]
    private RectTransform m_ContentRect;       //カードリスト
    [SerializeField]
    private RectTransform m_ContentRectActive;       //カードリストのアクティブのやつ

    /// <summary>
    /// The selected card's button; PushSell, PushEquip and PushUnEquip return early while it is
    /// null.
    /// </summary>
    private ModuleCardButton m_SelectModuleCardButton = null;

    [SerializeField]
    private CanvasGroup m_SellButtonCanvas;
    [SerializeField]
    private CanvasGroup m_EquipButtonCanvas;
    [SerializeField]
    private CanvasGroup m_UnEquipButtonCanvas;

    [SerializeField]
    private Text m_BuyResultCardName;
    [SerializeField]
    private Text m_BuyResultCardEffectValue;

    [SerializeField]
    private Text m_BuyCostText;

    [SerializeField]
    private Image m_BuyResultImage;

    [SerializeField]
    private Text m_HaveCardMaxText;
    [SerializeField]
    private Text m_HaveCardNumText;

    [SerializeField]
    private Image m_ActiveButtonImage;       //アクティブボタンの絵
    [SerializeField]
    private Image m_PassiveButtonImage;       //パッシブボタンの絵


    /// <summary>
    /// Which list is visible; OpenPanel resets it to Passive on every open.
    /// </summary>
    private CardModuleUiType m_CurrentCardType = CardModuleUiType.Passive;

    private void Awake() {
        if (I != null) {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    private void Start() {
        stateList.Add(new StateModuleCardNone(this));
        stateList.Add(new StateModuleCardWait(this));
        stateList.Add(new StateModuleCardSell(this));
        stateList.Add(new StateModuleCardBuy(this));
        stateList.Add(new StateModuleCardTuto(this));

        stateMachine = new StateMachine<UiModuleCard>();

        ChangeState(State.None);

        // The cost text is written once here; later only its colour changes, through
        // ChangeCostTextColor.
        m_BuyCostText.text = "x " + CommonDefine.MODULE_CARD_COST;

        ChangeCostTextColor();
        UpdateHaveCardText();
    }

    /// <summary>
    /// コスト表示の画像の色を変える
    /// </summary>
    public void ChangeCostTextColor() {
        // Red only when cash is below the cost, for example 90 against a cost of 100; equal cash
        // gets the normal colour, which matches the purchase check in PushBuyButton.
        if (LocalDataMgr.I.m_GameData.m_Cash < CommonDefine.MODULE_CARD_COST) {
            m_BuyCostText.color = CommonDefine.DefaultTextColorRed;
            
        } else {
            m_BuyCostText.color = CommonDefine.DefaultTextColor;
        }
        
    }
    /// <summary>
    /// モジュールカードステート開始
    /// </summary>
    public void OpenPanel() {
        if (!IsCurrentState(State.None)) { return; }

        // Every open starts on the passive view, with the passive tab white and the active tab
        // gray.
        m_CurrentCardType = CardModuleUiType.Passive;
        ChangeView();
        m_PassiveButtonImage.color = Color.white;
        m_ActiveButtonImage.color = Color.gray;

        SoundMgr.I.PlaySe(SeType.OpenPanel);
        // The buttons are rebuilt while the state is still None, so InstanceButton goes on to set
        // the equip signs instead of returning early.
        SetModuleCardUi();
        UpdateHaveCardText();
        m_ContentRect.anchoredPosition = Vector2.zero;
        m_ContentRectActive.anchoredPosition = Vector2.zero;

        m_MainPanel.localScale = Vector3.one;
        // The overlay becomes visible now, but it only takes clicks once raycastTarget is set
        // after the fade.
        m_CancelImage.enabled = true;
        DockFlow.I.m_DockPanelFade.FadeOut(0.8f, () => {

            //キャンセルを可能に
            m_CancelImage.raycastTarget = true;

            // Enters Wait, then switches straight to Tutorial if the module card tutorial is not
            // finished; EndTuto returns to Wait.
            ChangeState(State.Wait);

            if (!LocalDataMgr.I.m_TutorialData.m_TutoModuleCard) {
                ChangeState(State.Tutorial);

                // SetUpdate(true) makes the DOTween tween run on unscaled time, so it still plays
                // when Time.timeScale is zero.
                m_TutoPanel.DOScale(1.0f, 0.3f).SetUpdate(true);
            }
        }, 0.5f);
    }

    /// <summary>
    /// パッシブかアクティブで見た目を変える
    /// </summary>
    private void ChangeView()
    {
        // Exactly one of the two view objects is active at any time.
        if(m_CurrentCardType == CardModuleUiType.Passive)
        {
            m_PassiveViewObj.SetActive(true);
            m_ActiveViewObj.SetActive(false);
        }
        else
        {
            m_PassiveViewObj.SetActive(false);
            m_ActiveViewObj.SetActive(true);
        }
    }
    /// <summary>
    /// パッシブのUIに切り替えるボタン
    /// </summary>
    public void PushViewPassive()
    {
        // Tab switching works only in Wait, so not during the tutorial or while a popup is shown.
        if (!IsCurrentState(State.Wait)) { return; }

        m_PassiveButtonImage.color = Color.white;
        m_ActiveButtonImage.color = Color.gray;
        SoundMgr.I.PlaySe(SeType.Button_Act);

        m_CurrentCardType = CardModuleUiType.Passive;
        ChangeView();
    }
    /// <summary>
    /// アクティブのUIに切り替えるボタン
    /// </summary>
    public void PushViewActivate()
    {
        if (!IsCurrentState(State.Wait)) { return; }
        m_ActiveButtonImage.color = Color.white;
        
        m_PassiveButtonImage.color = Color.gray;
        SoundMgr.I.PlaySe(SeType.Button_Act);

        m_CurrentCardType = CardModuleUiType.Active;
        ChangeView();
    }

    /// <summary>
    /// チュートリアル終了ボタン
    /// </summary>
    public void EndTuto() {
        SoundMgr.I.PlaySe(SeType.Button_Cancel);

        // Records and saves that the tutorial was seen, so OpenPanel does not show it again.
        LocalDataMgr.I.m_TutorialData.m_TutoModuleCard = true;
        LocalDataMgr.I.Save(LOCAL_DATA.TutorialData);
        ChangeState(State.Wait);

        m_TutoPanel.DOScale(0.0f, 0.3f).SetUpdate(true);
    }

    public void UpdateHaveCardText()
    {
        m_HaveCardMaxText.text = CommonDefine.HAVE_MODULE_CARD_MAX.ToString();
        // Shows the held count against HAVE_MODULE_CARD_MAX; PushBuyButton refuses purchases once
        // the count reaches that cap.
        m_HaveCardNumText.text = LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard.Count.ToString();
    }

    public void SetModuleCardUi()
    {
        // Clears the selection first, so NoSelect moves the highlight out before its parent button
        // is destroyed.
        ChangeButtons(null);
        foreach (Transform child in m_ButtonParent)
        {
            // The template is skipped so it survives; every child of the active parent is
            // destroyed. Destroy is deferred to the end of the frame.
            if (child.gameObject == m_ModuleButtonBase) { continue; }
            Destroy(child.gameObject);
        }
        foreach (Transform child in m_ActiveButtonParent)
        {
            Destroy(child.gameObject);
        }


        bool isFixData = false;
        // Also clamps each held card's effect value to its type's MaxEffectValue, so a stored 12
        // with a maximum of 10 becomes 10; the data is saved only if some card was clamped.
        for (int i = 0; i < LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard.Count; i++)
        {
            ModuleParam moduleParam = ModuleCardMaster.I.GetModuleParam(LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard[i].ModuleCardTypeNo);
            if (LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard[i].ModuleCardEffectValue > moduleParam.MaxEffectValue)
            {
                LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard[i].ModuleCardEffectValue = moduleParam.MaxEffectValue;
                isFixData = true;
            }

            InstanceButton(LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard[i]);
        }

        if (isFixData)
        {
            LocalDataMgr.I.Save(LOCAL_DATA.ModuleCardData);
        }
    }
    /// <summary>
    /// Clones the template under the active or passive parent according to the card type, then
    /// shows the equip sign if the card's ListId is in the matching setting list.
    /// </summary>
    public void InstanceButton(ModuleCard _cardData)
    {
        ModuleParam moduleParam = ModuleCardMaster.I.GetModuleParam(_cardData.ModuleCardTypeNo);
        GameObject buttonObj;
        if (moduleParam.isActiveCard)
        {
            buttonObj = Instantiate(m_ModuleButtonBase, m_ActiveButtonParent,false);
        }
        else
        {
            buttonObj = Instantiate(m_ModuleButtonBase, m_ButtonParent,false);
        }
        buttonObj.SetActive(true);

        ModuleCardButton buttonSc = buttonObj.GetComponent<ModuleCardButton>();
        buttonSc.SetModuleCard(_cardData);
        if (moduleParam.isActiveCard)
        {
            // In Wait it returns before the equip check, so the sign is set only when this runs in
            // another state, such as None from OpenPanel or Buy from PushBuyButton.
            if (IsCurrentState(State.Wait)) { return; }
            if (LocalDataMgr.I.m_ModuleCardData.m_SettingActiveModuleList.Contains(_cardData.ListId))
            {
                buttonSc.SetEquipSign(true);
            }
        }
        else
        {
            if (IsCurrentState(State.Wait)) { return; }
            if (LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList.Contains(_cardData.ListId))
            {
                buttonSc.SetEquipSign(true);
            }
        }

    }

    public void ClosePanel() {
        // From Sell or Buy it only shrinks that popup and returns to Wait; from Wait it closes the
        // panel; in None or Tutorial it does nothing.
        if (IsCurrentState(State.Sell)) {
            SoundMgr.I.PlaySe(SeType.Button_Cancel);
            ChangeState(State.Wait);

            m_SellPanel.DOScale(0.0f, 0.3f).SetUpdate(true);

            return;
        }
        if (IsCurrentState(State.Buy)) {

            SoundMgr.I.PlaySe(SeType.Button_Cancel);
            ChangeState(State.Wait);

            m_BuyResultPanel.DOScale(0.0f, 0.3f).SetUpdate(true);

            return;
        }

        if (!IsCurrentState(State.Wait)) { return; }
        // Leaving Wait first stops the handlers while the fade-in runs.
        ChangeState(State.None);

        SoundMgr.I.PlaySe(SeType.Button_Cancel);


        //キャンセルを不可能に
        m_CancelImage.raycastTarget = false;


        DockFlow.I.m_DockPanelFade.FadeIn(0.5f, () => {
            // The panel is scaled to zero and the overlay is switched off only after the fade
            // completes.
            m_MainPanel.localScale = Vector3.zero;

            DockFlow.I.ChangeState(DockFlow.State.Wait);
            m_CancelImage.enabled = false;
        }
        );
    }

    /// <summary>
    /// ボタンを押したらそのカードボタンの情報を持つ
    /// </summary>
    /// <param name="_button"></param>
    public void PushModuleCard(ModuleCardButton _button) {
        if (!IsCurrentState(State.Wait)) { return; }

        SoundMgr.I.PlaySe(SeType.Button_Act);

        ModuleCard card = _button.m_ModuleCard;

        ModuleParam moduleParam = ModuleCardMaster.I.GetModuleParam(card.ModuleCardTypeNo);


        string moduleCardDetailText = string.Empty;

        // The detail text is picked by region, then #nn# is replaced by the effect value and #ww#
        // by the name of the card's weapon.
        if (GameArchive.I.RegionIsJapan()) {
            moduleCardDetailText = moduleParam.DetailTextJp;
        }
        else {
            moduleCardDetailText = moduleParam.DetailTextEn;
        }

        moduleCardDetailText = moduleCardDetailText.Replace("#nn#", card.ModuleCardEffectValue.ToString());
        moduleCardDetailText = moduleCardDetailText.Replace("#ww#", CommonDefine.GetWeaponName((WEAPON_TYPE)card.WeaponNo));

        m_DtailText.text = moduleCardDetailText;

        // worldPositionStays is false, so the highlight is centred on the button and restored to
        // full scale after NoSelect shrank it to zero.
        m_SelectCardSign.SetParent( _button.transform ,false);
        m_SelectCardSign.localPosition = Vector3.zero;
        m_SelectCardSign.localScale = Vector3.one;

        //問い合わせで捨ててたため
        m_SelectModuleCardButton = _button;

        ChangeButtons(card);

        // Selecting a new card clears its new flag in GameArchive and hides the button's marker.
        if (_button.m_ModuleCard.IsNew) {
            GameArchive.I.DelNewCard(_button.m_ModuleCard.ListId);
            _button.SetNewObj(false);
        }
    }

    /// <summary>
    /// モジュールカードを外すか　装備するかボタンを切り替える
    /// </summary>
    /// <param name="_data"></param>
    private void ChangeButtons(ModuleCard _data) {
        // With no card, all three action buttons are dimmed to half alpha and disabled, and the
        // detail text is cleared.
        if (_data == null) {
            NoSelect();

            m_SellButtonCanvas.alpha = 0.5f;
            m_SellButtonCanvas.interactable = false;

            m_UnEquipButtonCanvas.alpha = 0.5f;
            m_UnEquipButtonCanvas.interactable = false;

            m_EquipButtonCanvas.alpha = 0.5f;
            m_EquipButtonCanvas.interactable = false;

            return;
        }

        ModuleParam moduleParam = ModuleCardMaster.I.GetModuleParam(_data.ModuleCardTypeNo);

        // True when the card's ListId is in the setting list for its kind. An equipped card can
        // only be unequipped; an unequipped card can be sold or equipped.
        bool canUnEquip = false;
        if (moduleParam.isActiveCard)
        {
            if (LocalDataMgr.I.m_ModuleCardData.m_SettingActiveModuleList.Contains(_data.ListId))
            {
                canUnEquip = true;
            }
        }
        else
        {
            if (LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList.Contains(_data.ListId))
            {
                canUnEquip = true;
            }
        }

        if (canUnEquip)
        {
            m_SellButtonCanvas.alpha = 0.5f;
            m_SellButtonCanvas.interactable = false;

            m_UnEquipButtonCanvas.alpha = 1;
            m_UnEquipButtonCanvas.interactable = true;

            m_EquipButtonCanvas.alpha = 0.5f;
            m_EquipButtonCanvas.interactable = false;
        }
        else
        {
            m_SellButtonCanvas.alpha = 1;
            m_SellButtonCanvas.interactable = true;

            m_UnEquipButtonCanvas.alpha = 0.5f;
            m_UnEquipButtonCanvas.interactable = false;

            m_EquipButtonCanvas.alpha = 1;
            m_EquipButtonCanvas.interactable = true;
        }

        //1Vカードの制限
        if (_data != null)
        {
            // For a type flagged m_IsAbleToEquipOnlyOne, Equip is disabled again if any card of
            // the same type number is in either setting list. For example, with two copies of such
            // a type and one equipped, selecting the other copy leaves Sell enabled but Equip
            // dimmed.
            if (ModuleCardMaster.I.GetModuleParam(_data.ModuleCardTypeNo).m_IsAbleToEquipOnlyOne)
            {
                bool isCanEquip = true;

                //リスト内に同じIDのモジュールが無いかを見て、それぞれのセットに入っていないことを確認する
                //パッシブ
                for (int i = 0; i < LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList.Count; i++)
                {
                    ModuleCard card = GameArchive.I.GetModuleCard(LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList[i]);

                    if (card.ModuleCardTypeNo == _data.ModuleCardTypeNo)
                    {
                        isCanEquip = false;
                        break;
                    }
                }
                //アクティブ
                for (int i = 0; i < LocalDataMgr.I.m_ModuleCardData.m_SettingActiveModuleList.Count; i++)
                {
                    ModuleCard card = GameArchive.I.GetModuleCard(LocalDataMgr.I.m_ModuleCardData.m_SettingActiveModuleList[i]);
                    if (card.ModuleCardTypeNo == _data.ModuleCardTypeNo)
                    {
                        isCanEquip = false;
                        break;
                    }
                }
                //もし、すでにセットされていたら「装備する」機能を制限する。
                if (!isCanEquip)
                {
                    m_EquipButtonCanvas.alpha = 0.5f;
                    m_EquipButtonCanvas.interactable = false;
                }
            }
        }
    }

    public void NoSelect() {
        m_DtailText.text = string.Empty;

        // The highlight is shrunk to zero and reparented to this object, so it is hidden and is
        // not destroyed with a card button.
        m_SelectCardSign.localScale = Vector3.zero;
        m_SelectCardSign.SetParent(transform, false);
    }

    /// <summary>
    /// 「外す」ボタンを押したら
    /// </summary>
    public void PushSell() {
        if (!IsCurrentState(State.Wait)) { return; }
        if (m_SelectModuleCardButton == null) { return; }

        SoundMgr.I.PlaySe(SeType.OpenPanel);

        // Enters Sell and pops up the confirmation panel; PushSellOk or ClosePanel leaves this
        // state.
        ChangeState(State.Sell);

        m_SellPanel.DOScale(1.0f, 0.3f).SetUpdate(true);
    }

    /// <summary>
    /// 「装備する」ボタンを押したら
    /// </summary>
    public void PushEquip() {
        if (!IsCurrentState(State.Wait)) { return; }
        if (m_SelectModuleCardButton == null) { return; }

        // The selected card's type picks the list, and the same cap CAN_EQUIP_MODULE_CARD applies
        // to each list separately.
        bool isPassive = !ModuleCardMaster.I.GetModuleParam(m_SelectModuleCardButton.m_ModuleCard.ModuleCardTypeNo).isActiveCard;
        if (isPassive) {
            if (LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList.Count >= CommonDefine.CAN_EQUIP_MODULE_CARD) {
                SoundMgr.I.PlaySe(SeType.Button_NoAct);
                return;
            }
        }
        else {
            if (LocalDataMgr.I.m_ModuleCardData.m_SettingActiveModuleList.Count >= CommonDefine.CAN_EQUIP_MODULE_CARD) {
                SoundMgr.I.PlaySe(SeType.Button_NoAct);
                return;
            }
        }

        // Reached only while the list for this card's kind is below the cap.
        SoundMgr.I.PlaySe(SeType.SetWeaponMech);

        if (isPassive)
        {
            // Passive and active cards go through different GameArchive setters; true equips, and
            // PushUnEquip passes false.
            GameArchive.I.SetModuleCard(m_SelectModuleCardButton.m_ModuleCard.ListId, true);
        }
        else
        {
            GameArchive.I.SetActiveModuleCard(m_SelectModuleCardButton.m_ModuleCard.ListId, true);
        }
        m_SelectModuleCardButton.SetEquipSign(true);

        // Refreshing the buttons for the now equipped card turns Equip off and UnEquip on.
        ChangeButtons(m_SelectModuleCardButton.m_ModuleCard);
    }

    public void PushUnEquip() {
        if (!IsCurrentState(State.Wait)) { return; }

        if (m_SelectModuleCardButton == null) { return; }

        SoundMgr.I.PlaySe(SeType.Button_Cancel);

        if (!ModuleCardMaster.I.GetModuleParam(m_SelectModuleCardButton.m_ModuleCard.ModuleCardTypeNo).isActiveCard) {
            GameArchive.I.SetModuleCard(m_SelectModuleCardButton.m_ModuleCard.ListId, false);
        }
        else
        {
            GameArchive.I.SetActiveModuleCard(m_SelectModuleCardButton.m_ModuleCard.ListId, false);
        }
        // After unequipping, ChangeButtons enables Sell and Equip again, unless the one-per-type
        // rule still finds a copy equipped.
        m_SelectModuleCardButton.SetEquipSign(false);

        ChangeButtons(m_SelectModuleCardButton.m_ModuleCard);
    }

    public void PushSellOk() {
        if (!IsCurrentState(State.Sell)) { return; }

        SoundMgr.I.PlaySe(SeType.Rescue);

        // Sells by ListId, then clears the selection, destroys the button and refreshes the cash
        // and count texts before closing the popup.
        GameArchive.I.SellCard(m_SelectModuleCardButton.m_ModuleCard.ListId);

        ChangeButtons(null);

        Destroy(m_SelectModuleCardButton.gameObject);

        DockFlow.I.UpdateCashText();
        UpdateHaveCardText();

        //パネルを閉じる
        ClosePanel();
    }

    /// <summary>
    /// ガチャボタン
    /// </summary>
    public void PushBuyButton() {
        if (!IsCurrentState(State.Wait)) { return; }

        // Refused if cash is below the cost or the held count has already reached
        // HAVE_MODULE_CARD_MAX; with a cap of N, a player holding N−1 cards can still buy one
        // more.
        if (LocalDataMgr.I.m_GameData.m_Cash < CommonDefine.MODULE_CARD_COST) {
            SoundMgr.I.PlaySe(SeType.Button_NoAct);
            return;
        }

        if (LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard.Count >= CommonDefine.HAVE_MODULE_CARD_MAX) {
            SoundMgr.I.PlaySe(SeType.Button_NoAct);
            return;
        }
        ChangeState(State.Buy);

        SoundMgr.I.PlaySe(SeType.SetWeaponPowerUp);

        ModuleCard card = GameArchive.I.GenerateModuleCard();

        // The result panel shows the new card's name, its effect value or "-" when the value is 0,
        // and its rarity colour.
        m_BuyResultCardName.text = CommonDefine.GetModuleCardName(card.ModuleCardTypeNo, card.WeaponNo);
        if (card.ModuleCardEffectValue == 0) {
            m_BuyResultCardEffectValue.text = "-";
        }
        else {
            m_BuyResultCardEffectValue.text = card.ModuleCardEffectValue.ToString();
        }

        m_BuyResultImage.color = GameArchive.I.GetRareColor(card.ModuleCardTypeNo);

        //新しいカードがあることを知らせる。
        SetModuleCardUi();
        // The cost is charged after the card is generated, by passing its negative to GetLostCash.
        GameArchive.I.GetLostCash(-CommonDefine.MODULE_CARD_COST);

        DockFlow.I.UpdateCashText();
        UpdateHaveCardText();

        m_BuyResultPanel.DOScale(1.0f, 0.3f).SetUpdate(true);
    }

    /// <summary>
    /// モジュールカードパネル非表示状態
    /// </summary>
    public class StateModuleCardNone : State<UiModuleCard> {
        public StateModuleCardNone(UiModuleCard owner)
            : base(owner) {
        }

        public override void Enter() {
        }

        public override void Execute() {
        }

        public override void Exit() {
        }
    }

    /// <summary>
    /// 待機状態
    /// </summary>
    public class StateModuleCardWait : State<UiModuleCard> {
        public StateModuleCardWait(UiModuleCard owner)
            : base(owner) {
        }

        public override void Enter() {
        }

        public override void Execute() {
        }

        public override void Exit() {
        }
    }

    /// <summary>
    /// カードを売るかどうか
    /// </summary>
    public class StateModuleCardSell : State<UiModuleCard> {
        public StateModuleCardSell(UiModuleCard owner)
            : base(owner) {
        }

        public override void Enter() {
        }

        public override void Execute() {
        }

        public override void Exit() {
        }
    }

    /// <summary>
    /// カードを購入
    /// </summary>
    public class StateModuleCardBuy : State<UiModuleCard> {
        public StateModuleCardBuy(UiModuleCard owner)
            : base(owner) {
        }

        public override void Enter() {
        }

        public override void Execute() {
        }

        public override void Exit() {
        }
    }

    /// <summary>
    /// チュートリアル中
    /// </summary>
    public class StateModuleCardTuto : State<UiModuleCard> {
        public StateModuleCardTuto(UiModuleCard owner)
            : base(owner) {
        }

        public override void Enter() {
        }

        public override void Execute() {
        }

        public override void Exit() {
        }
    }

    /// <summary>
    /// Selects which view is visible; passive and active match ModuleParam.isActiveCard.
    /// </summary>
    public enum CardModuleUiType
    {
        Passive,
        Active,
    }

    /// <summary>
    /// Members are listed in the order in which Start adds the state objects.
    /// </summary>
    public enum State {
        None,
        Wait,
        Sell,
        Buy,
        Tutorial
    }
}
