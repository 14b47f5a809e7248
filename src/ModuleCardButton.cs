/*
 * Shows one owned card's name, value, rarity color and new mark, and passes clicks on it to
 * UiModuleCard along with this button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One owned card in the module card list.
/// </summary>
public class ModuleCardButton : MonoBehaviour, IPointerClickHandler
{
    public ModuleCard m_ModuleCard;

    [SerializeField]
    private Text m_NameText;
    [SerializeField]
    private Text m_ValueText;
    [SerializeField]
    private Image m_RareImage;
    [SerializeField]
    private GameObject m_EquipSignObj;
    [SerializeField]
    private GameObject m_NewObj;

    public void SetModuleCard(ModuleCard _card)
    {
        m_ModuleCard = _card;
        m_NameText.text = CommonDefine.GetModuleCardName(_card.ModuleCardTypeNo, _card.WeaponNo);
        m_ValueText.text = _card.ModuleCardEffectValue == 0 ? "-" : _card.ModuleCardEffectValue.ToString();
        m_RareImage.color = GameArchive.I.GetRareColor(_card.ModuleCardTypeNo);
        // Every newly set card starts without the equipped mark, and the caller turns the mark on
        // afterwards where needed.
        SetEquipSign(false);
        SetNewObj(_card.IsNew);
    }

    public void SetEquipSign(bool _equip)
    {
        m_EquipSignObj.SetActive(_equip);
    }

    public void SetNewObj(bool _new)
    {
        m_NewObj.SetActive(_new);
    }

    /// <summary>
    /// Unity calls this through the EventSystem, which needs a raycast-target graphic on this
    /// object or one of its children.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        UiModuleCard.I.PushModuleCard(this);
    }
}
