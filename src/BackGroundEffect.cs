/*
 * Keeps a particle system playing only while the public m_CanEmit flag is set, and steps an Image
 * through a fixed list of sprites each time ChangeSprite is called.
 */
using UnityEngine;
using UnityEngine.UI;

//背景エフェクト（m_CanEmit の間だけ流れる）
public class BackGroundEffect : MonoBehaviour
{
    public bool m_CanEmit = false;

    [SerializeField]
    private Image m_Image;
    [SerializeField]
    private Sprite[] m_SpriteArray;
    [SerializeField]
    private ParticleSystem m_Particle;

    private int m_SpriteNo = 0;

    private void Update()
    {
        // Play and Stop are called only when the playing state differs from the flag, not on every
        // frame.
        if (m_CanEmit && !m_Particle.isPlaying)
        {
            m_Particle.Play();
        }
        else if (!m_CanEmit && m_Particle.isPlaying)
        {
            m_Particle.Stop();
        }
    }

    //次の背景へ
    public void ChangeSprite()
    {
        // Wraps to index 0 after the last sprite, so with 3 sprites the index goes 1, 2, 0.
        // Because m_SpriteNo starts at 0, the first call shows index 1. The array must not be
        // empty.
        m_SpriteNo = (m_SpriteNo + 1) % m_SpriteArray.Length;
        m_Image.sprite = m_SpriteArray[m_SpriteNo];
    }
}
