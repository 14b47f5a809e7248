/*
 * Places a mine that arms for 1 second, explodes, and then disappears. Each enable rescales the
 * mine from GetValue02, resets its visuals, and starts a 1-second delay that calls Bomb. Bomb
 * shows the blast and enables the attack collider, and a second 1-second delay calls EndBomb to
 * switch the collider and the object off.
 */
using DG.Tweening;
using UnityEngine;

public class BulletMine : MonoBehaviour
{
    [SerializeField] private Collider2D m_AttackColl;
    [SerializeField] private ParticleSystem m_PrepareEffect;
    [SerializeField] private ParticleSystem m_BombEffect;
    [SerializeField] private GameObject m_SpriteObj;

    /// <summary>
    /// Holds the scale the mine had on its first enable. Scaling from this value each time keeps
    /// the size from compounding: a base of 1 with a param of 1.5 gives 1.5 every time, not 2.25.
    /// </summary>
    private Vector3 m_BaseSize = Vector3.zero;

    private void OnEnable()
    {
        if (m_BaseSize == Vector3.zero)
        {
            m_BaseSize = transform.localScale;
        }

        float param = MainManager.I.GetValue02(WEAPON_TYPE.Mine);
        // The whole mine, including its colliders and child effects, is scaled by the weapon's
        // second parameter.
        transform.localScale = m_BaseSize * param;

        SoundMgr.I.PlaySe(SeType.SetBomb);
        m_AttackColl.enabled = false;
        m_SpriteObj.SetActive(true);
        m_PrepareEffect.Stop();
        m_PrepareEffect.Play();


        DOVirtual.DelayedCall(1f, () =>
        {
            Bomb();

        }).SetUpdate(false);
    }

    private void Bomb()
    {
        //誘爆で配置したての時にすぐに発火したら無視
        if (gameObject.activeSelf == false)
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.ActivateBomb);
        m_SpriteObj.SetActive(false);
        // The attack collider is live only between Bomb and EndBomb, one second later.
        m_AttackColl.enabled = true;
        m_PrepareEffect.Stop();
        m_BombEffect.Stop();
        m_BombEffect.Play();

        DOVirtual.DelayedCall(1f, () =>
        {
            EndBomb();

        }).SetUpdate(false);
    }

    private void EndBomb()
    {
        m_AttackColl.enabled = false;
        gameObject.SetActive(false);
    }
}
