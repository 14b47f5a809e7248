/*
 * Keeps one persistent fader across scene loads: ChangeScene fades a CanvasGroup in, loads the
 * named scene, then fades it back out, all on unscaled time so it works at time scale zero.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades out on unscaled time, then loads the scene.
/// </summary>
public class SceneSelecter : MonoBehaviour
{
    public static SceneSelecter I { get; private set; }

    [SerializeField]
    private CanvasGroup m_FadeGroup;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
        // The fade group is a child, so it persists with this object.
        DontDestroyOnLoad(gameObject);
    }

    public void ChangeScene(SCENE _scene, float _fadeTime)
    {
        string sceneName = CommonDefine.GetSceneString(_scene);
        m_FadeGroup.DOFade(1f, _fadeTime).SetUpdate(true).OnComplete(() =>
        {
            SceneManager.LoadScene(sceneName);
            m_FadeGroup.DOFade(0f, _fadeTime).SetUpdate(true);
        });
    }

    public Scene GetCurrentSceneData()
    {
        return SceneManager.GetActiveScene();
    }
}
