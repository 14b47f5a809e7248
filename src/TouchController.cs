using UnityEngine;

//画面のスティック
public class TouchController : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup m_CanvasGroup;

    public void VisibleControler(bool _visible)
    {
        m_CanvasGroup.alpha = _visible ? 1f : 0f;
        m_CanvasGroup.interactable = _visible;
    }
}
