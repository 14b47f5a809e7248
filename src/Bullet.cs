/*
 * Moves a bullet forward along its local up axis every frame. BouncyShot bullets bounce off the
 * stage bounds and gain 5 speed per bounce until their ricochet count runs out. Other bullet types
 * deactivate once they are farther than BULLET_KILL_DISTANCE from the player. ReflectWall lets
 * collision code turn the bullet around a wall normal.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField] private WEAPON_TYPE m_Type;

    [SerializeField] private Transform m_Transf;

    private float m_MoveSpeed;

    /// <summary>
    /// Bounces left. AddMoveSpeedBouncy deactivates the bullet when the count drops below zero, so
    /// a count of 2 allows two bounces and the third ends the bullet.
    /// </summary>
    private int m_RicochetCount = 2;

    private void Start()
    {
        m_MoveSpeed = MainManager.I.GetWeaponsBulletMoveSpeed(m_Type);
    }

    /// <summary>
    /// Runs on every enable, so a BouncyShot bullet taken up again starts over with the base speed
    /// and the full ricochet count. Other types keep the speed read once in Start.
    /// </summary>
    private void OnEnable()
    {
        if (m_Type == WEAPON_TYPE.BouncyShot)
        {
            m_MoveSpeed = MainManager.I.GetWeaponsBulletMoveSpeed(m_Type);
            m_RicochetCount = (int)MainManager.I.GetValue02(WEAPON_TYPE.BouncyShot);
        }
    }


    private void LateUpdate()
    {
        // The direction is the local up axis scaled by the speed, and each frame's step is scaled
        // by the world speed.
        Vector3 direction = m_Transf.rotation * new Vector3(0f, m_MoveSpeed, 0f);
        m_Transf.position += direction * SelnobexTime.GetWorldSpeed();

        //向いている方向に跳ね返る弾だったら
        if (m_Type == WEAPON_TYPE.BouncyShot)
        {
            // Checking the direction sign as well as the position keeps a bullet that has already
            // turned back, but is still outside the bounds, from flipping again on the next frame.
            // The else-if chain handles one axis per frame.
            if (direction.x > 0f && m_Transf.position.x > StageMgr.I.StageMaxPos.x)
            {
                AddMoveSpeedBouncy();
                direction.x *= -1;
                // The rotation is rebuilt from the flipped vector, so the next frame moves the
                // bullet along the new direction.
                transform.rotation = Quaternion.FromToRotation(Vector3.up, direction);
            }
            else if (direction.x < 0f && m_Transf.position.x < StageMgr.I.StageMinPos.x)
            {
                AddMoveSpeedBouncy();
                direction.x *= -1;
                transform.rotation = Quaternion.FromToRotation(Vector3.up, direction);
            }
            else if (direction.y > 0f && m_Transf.position.y > StageMgr.I.StageMaxPos.y)
            {
                AddMoveSpeedBouncy();
                direction.y *= -1;
                transform.rotation = Quaternion.FromToRotation(Vector3.up, direction);
            }
            else if (direction.y < 0f && m_Transf.position.y < StageMgr.I.StageMinPos.y)
            {
                AddMoveSpeedBouncy();
                direction.y *= -1;
                transform.rotation = Quaternion.FromToRotation(Vector3.up, direction);
            }
        }
        else
        {
            //一定距離プレイヤーと離れたら消す
            float dist = Vector2.Distance(m_Transf.position, PlayerControler.I.GetPlayerTransf.position);
            // Non-bouncing bullets are switched off by distance from the player rather than by the
            // stage edges.
            if (dist > CommonDefine.BULLET_KILL_DISTANCE)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void ReflectWall(Vector3 _wallNormal)
    {
        Vector3 direction = m_Transf.rotation * new Vector3(0f, m_MoveSpeed, 0f);
        // Mirrors the current velocity across the wall normal and turns the bullet to face the
        // result; the speed stays unchanged.
        Vector3 reflectVec = Vector3.Reflect(direction, _wallNormal);
        transform.rotation = Quaternion.FromToRotation(Vector3.up, reflectVec);
    }

    private void AddMoveSpeedBouncy()
    {
        m_RicochetCount--;
        if (m_RicochetCount < 0)
        {
            EffectMgr.I.PlayEffect(MAIN_EFFECT.HitSingleShot, m_Transf.position, m_Transf.rotation.eulerAngles.z);
            gameObject.SetActive(false);
            return;
        }
        // Each bounce that does not end the bullet makes it 5 units faster: speed s becomes s+5
        // after one bounce and s+10 after two.
        m_MoveSpeed += 5f;
    }
}
