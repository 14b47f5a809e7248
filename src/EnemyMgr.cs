/*
 * Builds every pool once in Awake. For each configured enemy type it creates MaxNum inactive UI
 * Image objects under m_EnemyParent, keyed by that type. SpawnEnemy hands out the first inactive
 * object of a type, and DisableAllEnemy returns all of them at once, so an object's active state
 * is the only record of whether it is in use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Enemy pools, MaxNum objects per enemy type; moving and hitting them is play outside this code.
/// </summary>
public class EnemyMgr : MonoBehaviour
{
    public static EnemyMgr I { get; private set; }

    [SerializeField]
    private EnemySpriteData[] m_EnemySpriteDataArray;
    [SerializeField]
    private Transform m_EnemyParent;

    private Dictionary<EnemyNo, List<GameObject>> m_PoolDict = new Dictionary<EnemyNo, List<GameObject>>();

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;

        foreach (EnemySpriteData data in m_EnemySpriteDataArray)
        {
            List<GameObject> pool = new List<GameObject>();
            for (int i = 0; i < data.MaxNum; i++)
            {
                GameObject enemy = new GameObject(data.Type.ToString());
                enemy.SetActive(false);
                enemy.transform.SetParent(m_EnemyParent, false);
                enemy.AddComponent<Image>().sprite = data.Sprite;
                pool.Add(enemy);
            }
            // A second entry with the same Type replaces the earlier list here, so only the last
            // entry's objects are handed out.
            m_PoolDict[data.Type] = pool;
        }
    }

    //空いている敵を出す（いっぱいなら出さない）
    public GameObject SpawnEnemy(EnemyNo _no, Vector2 _pos)
    {
        List<GameObject> pool;
        if (!m_PoolDict.TryGetValue(_no, out pool))
        {
            return null;
        }
        // Scans in creation order. Returns null when every object of the type is active, for
        // example a MaxNum of 5 with 5 already on screen.
        GameObject enemy = pool.Find(e => !e.activeSelf);
        if (enemy == null)
        {
            return null;
        }
        enemy.transform.position = _pos;
        enemy.SetActive(true);
        return enemy;
    }

    public void DisableAllEnemy()
    {
        foreach (List<GameObject> pool in m_PoolDict.Values)
        {
            foreach (GameObject enemy in pool)
            {
                enemy.SetActive(false);
            }
        }
    }
}
