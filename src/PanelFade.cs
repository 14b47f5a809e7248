using DG.Tweening;
using UnityEngine;

/// <summary>
/// Dims the dock behind an open panel, on unscaled time.
/// </summary>
public class PanelFade : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup m_CanvasGroup;

    //指定の濃さまで暗くする
    public void FadeOut(float _time, TweenCallback _onComplete, float _alpha)
    {
        m_CanvasGroup.DOFade(_alpha, _time).SetUpdate(true).OnComplete(_onComplete);
    }

    //元に戻す
    public void FadeIn(float _time, TweenCallback _onComplete)
    {
        m_CanvasGroup.DOFade(0f, _time).SetUpdate(true).OnComplete(_onComplete);
    }
}
