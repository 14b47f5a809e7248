/*
 * Each LateUpdate, while m_IsFollow is set and a target exists, puts this object at the target's
 * world position plus a fixed world-space offset.
 */
using UnityEngine;

//対象の位置に追従する
public class FollowPos : MonoBehaviour
{
    public bool m_IsFollow = true;

    [SerializeField]
    private Transform m_Target;
    [SerializeField]
    private Vector3 m_Offset;

    private void LateUpdate()
    {
        if (!m_IsFollow || m_Target == null)
        {
            return;
        }
        transform.position = m_Target.position + m_Offset;
    }
}
