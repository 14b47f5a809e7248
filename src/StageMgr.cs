using System;
using UnityEngine;
using UnityEngine.UI;

//一つのステージの見た目
[Serializable]
public class StageData
{
    public Color m_PlayerColor = Color.white;
    public int m_PaletteNo = 0;
}

/// <summary>
/// The stage: its bounds, its star system's stage list, weapons and stage bombs placed on it.
/// </summary>
public class StageMgr : MonoBehaviour
{
    public static StageMgr I { get; private set; }

    [SerializeField]
    private Vector2 m_StageMinPos = new Vector2(-20f, -20f);
    [SerializeField]
    private Vector2 m_StageMaxPos = new Vector2(20f, 20f);
    [SerializeField]
    private StageData[] m_MaqulaStageArray;
    [SerializeField]
    private StageData[] m_FottunStageArray;
    [SerializeField]
    private Image m_StageImage;
    [SerializeField]
    private GameObject m_WeaponBase;
    [SerializeField]
    private Transform m_StageBombParent;

    /// <summary>
    /// Refers to one of the two serialized arrays, not a copy of it.
    /// </summary>
    private StageData[] m_StageArray;
    private StageData m_CurrentStageData;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
        // GameArchive must already exist, and the chosen array must hold at least one entry.
        SetSystem();
        m_CurrentStageData = m_StageArray[0];
    }

    public Vector2 StageMinPos { get { return m_StageMinPos; } }
    public Vector2 StageMaxPos { get { return m_StageMaxPos; } }

    public Vector2 GetRandomStagePos
    {
        // Float Range includes both ends, so with the defaults x and y each fall between -20 and
        // 20.
        get { return new Vector2(UnityEngine.Random.Range(m_StageMinPos.x, m_StageMaxPos.x), UnityEngine.Random.Range(m_StageMinPos.y, m_StageMaxPos.y)); }
    }

    public StageData GetCurrentStageData { get { return m_CurrentStageData; } }

    //兵器を置く（拾うのはプレイ側）
    public void SpawnWeapon(Vector2 _pos)
    {
        // The clone shares the template's parent. The template stays inactive and only the clone
        // is switched on.
        GameObject weapon = Instantiate(m_WeaponBase, m_WeaponBase.transform.parent, false);
        weapon.transform.position = _pos;
        weapon.SetActive(true);
    }

    public void SpawnEnemyButtonEnemy(int _enemyNo, int _num = 1)
    {
        for (int i = 0; i < _num; i++)
        {
            // Each enemy gets its own random position; a _num of 0 or less spawns none.
            EnemyMgr.I.SpawnEnemy((EnemyNo)_enemyNo, GetRandomStagePos);
        }
    }

    //ステージ上のボム（置くのはプレイ側）を消す
    public void DisableStageBomb()
    {
        // Only direct children are switched off, and they are disabled, not destroyed.
        foreach (Transform bomb in m_StageBombParent)
        {
            bomb.gameObject.SetActive(false);
        }
    }

    //星系のステージ一覧
    public void SetSystem()
    {
        // Any system other than Maqula uses the Fottun list.
        if (GameArchive.I.CurrentStarSystem == STAR_SYSTEM.Maqula)
        {
            m_StageArray = m_MaqulaStageArray;
        }
        else
        {
            m_StageArray = m_FottunStageArray;
        }
    }

    //ステージ番号のステージへ
    public void ChangeStageObj()
    {
        // Stage numbers start at 1 and wrap: with four entries, stage 5 maps to index 0. Stage 0
        // gives -1 and throws.
        int index = (MainManager.I.CurrentStageNo - 1) % m_StageArray.Length;
        m_CurrentStageData = m_StageArray[index];
    }

    public void SetStage()
    {
        // Uses the stage ChangeStageObj last chose, or the first one after Awake. Its m_PaletteNo
        // must index the palette array.
        m_StageImage.color = GameArchive.I.m_PaletteArray[m_CurrentStageData.m_PaletteNo].m_MainColor;
    }
}
