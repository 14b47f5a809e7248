/*
 * Exposes the one player instance through I; any later copy destroys its own object in Awake.
 */
using UnityEngine;

//プレイヤー機
public class PlayerControler : MonoBehaviour
{
    public static PlayerControler I { get; private set; }

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    public Transform GetPlayerTransf { get { return transform; } }
}
