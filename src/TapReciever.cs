/*
 * Forwards each pointer click on this object to the UnityEvent assigned in the inspector.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.Events;

public class TapReciever : UnityEngine.MonoBehaviour , UnityEngine.EventSystems.IPointerClickHandler {
    [SerializeField]
    private UnityEvent m_OnClickEvent;

    public void OnPointerClick(PointerEventData eventData) {
        m_OnClickEvent.Invoke();
    }
}
