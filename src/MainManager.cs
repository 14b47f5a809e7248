/*
 * Keeps one play run's counters as public fields on a scene singleton and keeps the score and bomb
 * texts in step with them. InitMain resets the counters from upgrades, the chosen random support
 * and the equipped module cards. The weapon list and the durability list share indexes and are
 * rebuilt from the ship grid on each InitMain. Repairs and random destruction change only
 * durability. Bullet speed and Value02 for each weapon come from fixed tables indexed by
 * WEAPON_TYPE, plus a step per upgrade level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The run's values and the ship's state in the play scene. Play outside this code also writes the
/// public values.
/// </summary>
public class MainManager : MonoBehaviour
{
    public static MainManager I { get; private set; }

    /// <summary>
    /// The true score. The score text only catches up to it through StartUpdateScore.
    /// </summary>
    public int Score;
    public int Cash;
    public int CurrentStageNo;
    public bool IsPlayerDeath;
    public float TerraTimer;
    public int BombNum;
    public float AddExpRate = 1f;
    public int Remain;
    public float StageRate = 1f;
    public BATTLE_RESULT m_BattleResult = BATTLE_RESULT.Lose;
    public bool m_ShowRewardAd = false;
    public bool m_PlayerMuteki = false;
    public Transform m_SieldTranf;

    [SerializeField]
    private Text m_ScoreText;
    [SerializeField]
    private Text m_BombText;
    [SerializeField]
    private GameObject m_MoneyBase;

    //艦の兵器と耐久
    public List<WEAPON_TYPE> m_WeaponList = new List<WEAPON_TYPE>();
    /// <summary>
    /// Shares indexes with m_WeaponList. A value of 0 means destroyed, and full is
    /// CommonDefine.WeaponsDurability.
    /// </summary>
    public List<int> m_WeaponDurabilityList = new List<int>();
    //対戦で送る敵機の格納
    public List<EnemyNo> m_EnemyStock = new List<EnemyNo>();

    private List<GameObject> m_MoneyList = new List<GameObject>();
    private int m_ViewScore;

    //兵器ごとの弾速と強化一段の上がり幅、Value02の基礎値と上がり幅（WEAPON_TYPE順）
    private static readonly float[] BULLET_SPEED = { 0f, 20f, 20f, 30f, 0f, 25f, 18f, 20f, 0f, 0f, 12f, 15f, 0f, 10f, 14f };
    /// <summary>
    /// Each of the four tables holds 15 entries, one for each WEAPON_TYPE value from 0 to 14, so a
    /// new weapon type needs an entry in every table.
    /// </summary>
    private static readonly float[] BULLET_SPEED_LV = { 0f, 1f, 1f, 1.5f, 0f, 1f, 1f, 1f, 0f, 0f, 1f, 1f, 0f, 0.5f, 1f };
    private static readonly float[] VALUE02 = { 0f, 1f, 1f, 1f, 1f, 1f, 5f, 3f, 1f, 1f, 1f, 2f, 1f, 1f, 1f };
    private static readonly float[] VALUE02_LV = { 0f, 0f, 0f, 0.1f, 0.1f, 0.1f, 1f, 0f, 0.1f, 0.1f, 0.1f, 1f, 0f, 0f, 0.1f };

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    /// <summary>
    /// A new run: stage 1, bombs and the exp rate from upgrades, support and equipped cards.
    /// </summary>
    public void InitMain()
    {
        CurrentStageNo = 1;
        Score = 0;
        Cash = 0;
        TerraTimer = 0f;
        IsPlayerDeath = false;
        m_BattleResult = BATTLE_RESULT.Lose;
        m_ShowRewardAd = false;
        m_PlayerMuteki = false;
        m_EnemyStock.Clear();

        // Example: bomb upgrade level 2, the AddNumBomb support and one BombAdd card of 1 give 1 +
        // 2 + 1 + 1 = 5 bombs.
        int bomb = 1 + GameArchive.I.GetUpgradeLv(UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Num);
        if (GameArchive.I.CurrentSupport == RANDOM_SUPPORT.AddNumBomb)
        {
            bomb++;
        }
        float expRate = 1f;
        foreach (int listId in LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList)
        {
            ModuleCard card = GameArchive.I.GetModuleCard(listId);
            if (card == null)
            {
                continue;
            }
            if (card.ModuleCardTypeNo == (int)MODULE_CARD_EFFECT.BombAdd)
            {
                bomb += card.ModuleCardEffectValue;
            }
            else if (card.ModuleCardTypeNo == (int)MODULE_CARD_EFFECT.ExpGetAddRate)
            {
                // Card values are percentages, so ExpGetAddRate cards of 20 and 10 give a rate of
                // 1.3.
                expRate += card.ModuleCardEffectValue / 100f;
            }
        }
        // Zeroing first makes AddBomb set the total instead of adding to the last run's count, and
        // the call also refreshes the bomb text.
        BombNum = 0;
        AddBomb(bomb);
        AddExpRate = expRate;

        // 艦の兵器配置（中央は本体）
        m_WeaponList.Clear();
        m_WeaponDurabilityList.Clear();
        int[,] grid = CommonDefine.GetWeaponArray(GameArchive.I.CurrentShipType);
        for (int i = 0; i < grid.GetLength(0); i++)
        {
            for (int j = 0; j < grid.GetLength(1); j++)
            {
                // Reads the grid row by row and skips the [1,1] cell even when it is non-zero.
                // Every other non-zero cell adds one weapon at full durability, so a 3x3 grid with
                // four non-zero edge cells gives four weapons.
                if (grid[i, j] != 0 && !(i == 1 && j == 1))
                {
                    m_WeaponList.Add((WEAPON_TYPE)grid[i, j]);
                    m_WeaponDurabilityList.Add(CommonDefine.WeaponsDurability);
                }
            }
        }

        m_ViewScore = 0;
        m_ScoreText.text = "0";
    }

    //プレイ時間（Terraモードはその記録も）
    public void UpdateTimer()
    {
        // Both timers grow by GetWorldSpeed() on each call, not by a fixed step. TerraTimer grows
        // only in Towards Terra mode.
        GameArchive.I.m_GamingTimer += SelnobexTime.GetWorldSpeed();
        if (GameArchive.I.IsModeTowardsTerra)
        {
            TerraTimer += SelnobexTime.GetWorldSpeed();
        }
    }

    //新しいパイロットの残機
    public void AddLifeForNewPilot()
    {
        // Overwrites Remain instead of adding to it, so upgrade level 1 plus the AddShipRemain
        // support gives 3.
        Remain = 1 + GameArchive.I.GetUpgradeLv(UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain);
        if (GameArchive.I.CurrentSupport == RANDOM_SUPPORT.AddShipRemain)
        {
            Remain++;
        }
    }

    public void PlayRandomMusic()
    {
        // Random.Range with ints excludes its maximum, hence the + 1. Only Stage01 to Stage03 are
        // picked, never Result.
        SoundMgr.I.PlayBgm((BgmType)Random.Range((int)BgmType.Stage01, (int)BgmType.Stage03 + 1));
    }

    //ステージが進むほど敵が強くなる
    public void UpdateStageRate()
    {
        // Stage 1 gives 1.0 and stage 5 gives 1.4.
        StageRate = 1f + (CurrentStageNo - 1) * 0.1f;
    }

    //表示スコアをScoreまで数え上げる
    public void StartUpdateScore()
    {
        StartCoroutine(CountUpScore());
    }

    private IEnumerator CountUpScore()
    {
        int from = m_ViewScore;
        float timer = 0f;
        while (timer < 1f)
        {
            yield return null;
            timer += Time.unscaledDeltaTime;
            // Moves linearly over one unscaled second and reads Score on every frame. Counting
            // from 1000 toward 3000, half a second in shows 2000, and the clamp makes the last
            // frame show exactly Score. The format groups thousands, as in 12,345.
            m_ViewScore = from + (int)((Score - from) * Mathf.Clamp01(timer));
            m_ScoreText.text = string.Format("{0:#,0}", m_ViewScore);
        }
    }

    public void DeleteMoney()
    {
        foreach (GameObject money in m_MoneyList)
        {
            Destroy(money);
        }
        m_MoneyList.Clear();
    }

    /// <summary>
    /// A cash pickup worth _value at _pos; collecting it is play outside this code.
    /// </summary>
    public void SpawnMoney(EnemyNo _enemyNo, Vector2 _pos, int _value)
    {
        // The clone shares the template's parent and is switched on, so the template itself can
        // stay inactive. _value appears only in the name, as in "Money50".
        GameObject money = Instantiate(m_MoneyBase, m_MoneyBase.transform.parent, false);
        money.name = "Money" + _value;
        money.transform.position = _pos;
        money.SetActive(true);
        m_MoneyList.Add(money);
    }

    public void AddBomb(int _num)
    {
        // Clamped at 0, so with 1 bomb, AddBomb(-3) leaves 0.
        BombNum = Mathf.Max(0, BombNum + _num);
        m_BombText.text = BombNum.ToString();
    }

    public void DoMinSound(float _time)
    {
        SoundMgr.I.DoMinSound(_time);
    }

    //壊れた・傷んだ兵器を修理
    public void RepairWeapon(int _num)
    {
        // Restores up to _num weapons that are below full, in list order, each to full. With
        // durabilities of 0, half and full and _num 1, only the first weapon is repaired.
        for (int i = 0; i < m_WeaponDurabilityList.Count && _num > 0; i++)
        {
            if (m_WeaponDurabilityList[i] < CommonDefine.WeaponsDurability)
            {
                m_WeaponDurabilityList[i] = CommonDefine.WeaponsDurability;
                _num--;
            }
        }
    }

    public void DestroyRandomWeapon(int _num)
    {
        List<int> alive = new List<int>();
        for (int i = 0; i < m_WeaponDurabilityList.Count; i++)
        {
            if (m_WeaponDurabilityList[i] > 0)
            {
                alive.Add(i);
            }
        }
        // Picks without repeats from the weapons still above 0 and stops early when none are left,
        // so asking for 5 with 2 alive destroys 2.
        for (int n = 0; n < _num && alive.Count > 0; n++)
        {
            int pick = Random.Range(0, alive.Count);
            m_WeaponDurabilityList[alive[pick]] = 0;
            alive.RemoveAt(pick);
        }
    }

    //ボタンにできる敵をランダムに格納
    public void GetRandomEnemyStock(int _num)
    {
        for (int i = 0; i < _num; i++)
        {
            EnemyNo no;
            do
            {
                // The maximum is exclusive, so draws cover Zako through Tsundere. Each draw
                // repeats until CanBecomeButton accepts it, which needs at least one such type for
                // the loop to end. New stock is appended to what is already held.
                no = (EnemyNo)Random.Range(1, (int)EnemyNo.RandomEnemy);
            } while (!CommonDefine.CanBecomeButton(no));
            m_EnemyStock.Add(no);
        }
    }

    private int WeaponLv(WEAPON_TYPE _type, int _element)
    {
        if (_type == WEAPON_TYPE.None)
        {
            return 0;
        }
        return GameArchive.I.GetUpgradeLv(UPGRADE.Weapon, _type, _element);
    }

    public float GetWeaponsBulletMoveSpeed(WEAPON_TYPE _type)
    {
        // Example: Laser (3) at speed-upgrade level 2 gives 30 + 1.5 x 2 = 33.
        return BULLET_SPEED[(int)_type] + BULLET_SPEED_LV[(int)_type] * WeaponLv(_type, 1);
    }

    public float GetValue02(WEAPON_TYPE _type)
    {
        // Example: ShotGun (6) at level 3 gives 5 + 1 x 3 = 8.
        return VALUE02[(int)_type] + VALUE02_LV[(int)_type] * WeaponLv(_type, 2);
    }
}
