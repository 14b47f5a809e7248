/*
 * Drives a cannon shell that flies forward and then turns into a short explosion. Update keeps the
 * shell's velocity along its facing until the first trigger contact. On that contact the shell
 * stops, hides, plays the blast, and enables the attack collider for 1 second before deactivating.
 * OnEnable restores the flying state each time the object is enabled again.
 */
using DG.Tweening;
using UnityEngine;

public class BulletCannon : MonoBehaviour
{
    [SerializeField] private GameObject m_SpriteObj;
    [SerializeField] private Collider2D m_TriggerColl;
    [SerializeField] private ParticleSystem m_BombEffect;
    [SerializeField] private Collider2D m_AttackColl;

    private Rigidbody2D m_Rigid;
    private Transform m_Transf;

    private float m_MoveSpeed;

    //弾の爆発以降ならTrue
    private bool m_ActivatedBomb = false;

    private void OnEnable()
    {
        m_SpriteObj.SetActive(true);
        m_TriggerColl.enabled = true;
        m_AttackColl.enabled = false;
        m_BombEffect.Stop();
        m_ActivatedBomb = false;
    }

    private void Start()
    {
        // Speed is read once in Start; the blast scale is set from GetValue02 in the same place.
        m_MoveSpeed = MainManager.I.GetWeaponsBulletMoveSpeed(WEAPON_TYPE.Cannon);

        m_Rigid = GetComponent<Rigidbody2D>();
        m_Transf = transform;
        m_BombEffect.transform.localScale = Vector3.one * MainManager.I.GetValue02(WEAPON_TYPE.Cannon);
    }

    private void Update()
    {
        if (m_ActivatedBomb)
        {
            return;
        }

        //前方へ進む
        Vector3 direction = m_Transf.rotation * new Vector3(0f, m_MoveSpeed, 0f);
        // The velocity is set again every frame, so the shell keeps a steady speed along its
        // current rotation.
        m_Rigid.velocity = direction;
    }

    //衝突した時
    public void OnTriggerEnter2D(Collider2D _coll)
    {
        if (m_ActivatedBomb)
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.HitCannon);
        m_ActivatedBomb = true;
        m_Rigid.velocity = Vector2.zero;
        m_TriggerColl.enabled = false;
        m_SpriteObj.SetActive(false);
        m_BombEffect.Play();
        // Damage comes from the attack collider only after impact; the trigger collider is turned
        // off so the explosion does not restart.
        m_AttackColl.enabled = true;

        DOVirtual.DelayedCall(1f, () =>
        {
            CannonEnd();

        }).SetUpdate(false);
    }

    private void CannonEnd()
    {
        m_Rigid.velocity = Vector2.zero;
        gameObject.SetActive(false);
    }
}
