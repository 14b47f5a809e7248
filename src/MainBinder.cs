/*
 * Holds play-scene references assigned in the inspector and reached through MainBinder.I. The
 * first instance registers itself, and any later instance destroys its own object.
 */
using UnityEngine;
using UnityEngine.UI;

//プレイシーンのオブジェクト参照
public class MainBinder : MonoBehaviour
{
    public static MainBinder I { get; private set; }

    public Text m_ZoneText;
    public Transform m_MainCameraTransf;
    public Transform m_PlayerTransf;
    public GameObject m_PlayerSpriteObj;
    public GameObject m_StageObj;
    public Transform m_WallObj;
    public ParticleSystem m_WarpEffect;
    public Transform m_WarpGroundMaskTransf;
    public BackGroundEffect m_BackGroundEffect;
    public FollowPos m_BackGroundEffectFollow;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }
}
