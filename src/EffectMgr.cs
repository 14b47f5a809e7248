/*
 * Plays one pre-placed particle system per MAIN_EFFECT value, first moving it to the given
 * position and turning it by the given Z angle in degrees.
 */
using UnityEngine;

//エフェクトの再生
public class EffectMgr : MonoBehaviour
{
    public static EffectMgr I { get; private set; }

    [SerializeField]
    private ParticleSystem[] m_EffectArray;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    public void PlayEffect(MAIN_EFFECT _type, Vector3 _pos, float _angleZ)
    {
        // Indexed by enum value, so m_EffectArray must list the effects in MAIN_EFFECT order. Each
        // type reuses its one system.
        ParticleSystem effect = m_EffectArray[(int)_type];
        effect.transform.position = _pos;
        effect.transform.rotation = Quaternion.Euler(0f, 0f, _angleZ);
        effect.Play();
    }
}
