/*
 * Applies the effects of active module cards and keeps the timed buffs and debuffs that act on the
 * local player. UseActiveCard handles a card the local player plays. It runs the local part of the
 * effect and, in battle, forwards the card id and value through MultiBattleMgr.
 * OtherPlayerUseCardModule handles a card that arrives from a rival. Timed effects pass through
 * GetBuff, which records a BuffData entry and sets the public rate and flag fields that other code
 * reads. Update counts each entry down, and TimeOutBuffDebuff undoes the effect and removes the
 * entry.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One active timed effect. The type and the buff/debuff kind together decide what
/// TimeOutBuffDebuff undoes when the entry ends.
/// </summary>
public class BuffData
{
    public BUFF_TYPE BuffType;
    public BUFF_DEBUFF BuffDebuff;

    /// <summary>
    /// Remaining duration. GetBuff overwrites it when the same effect is applied again, and Update
    /// removes the entry once it falls to zero or below.
    /// </summary>
    public float Timer;

    public BuffData(BUFF_TYPE _type, BUFF_DEBUFF _buffDebuff, float _timer)
    {
        BuffType = _type;
        BuffDebuff = _buffDebuff;
        Timer = _timer;
    }
}

public class BuffMgr : MonoBehaviour
{
    public static BuffMgr I { get; private set; }

    /// <summary>
    /// Overlay on the bomb button. It is enabled while a SealedUseBomb debuff is active and
    /// disabled when that debuff times out.
    /// </summary>
    [SerializeField] private Image m_BombButtonSealedImage;

    /// <summary>
    /// Holds at most one entry per BUFF_TYPE. GetBuff either refreshes an entry of the same kind or
    /// times out one of the opposite kind before adding, so a type never appears twice.
    /// </summary>
    private List<BuffData> m_BuffList = new List<BuffData>();

    /// <summary>
    /// Effect values read by other code. The two rates are multipliers with 1 as neutral: a buff
    /// adds value/100 and a debuff subtracts it, so a value of 25 gives 1.25 or 0.75.
    /// </summary>
    public bool m_BuffSealedUseBomb = false;
    public float m_BuffAllWeaponAttackRate = 1f;
    public float m_BuffMoveSpeed = 1f;
    public bool m_BuffMuteki = false;
    public bool m_BuffCounterEnemy = false;


    private void Awake()
    {
        //多重起動の禁止
        if (I != null)
        {
            Destroy(this);
            return;
        }

        I = this;
    }

    //アクティブカードモジュールを使った
    public void UseActiveCard(MODULE_CARD_EFFECT _moduleType, int _value)
    {

        //アクティブカードじゃない時は無視
        if (ModuleCardMaster.I.GetModuleParam((int)_moduleType).isActiveCard == false)
        {
            return;
        }

        // The sound and DoMinSound run for every active card before the switch, including cases
        // that return later because no battle is running.
        SoundMgr.I.PlaySe(SeType.SetWeaponMech);
        MainManager.I.DoMinSound(1f);

        switch (_moduleType)
        {
            // Here _value is the number of weapons spawned, each at its own random stage position.
            case MODULE_CARD_EFFECT.SpawnWeapon:
                for (int i = 0; i < _value; i++)
                {
                    Vector2 stagePos = StageMgr.I.GetRandomStagePos;
                    StageMgr.I.SpawnWeapon(stagePos);
                }

                if (GameArchive.I.RegionIsJapan() == true)
                {
                    UiMainPlayerLog.I.SetLog("兵器 ヲ 発見シタ！");
                }
                else
                {
                    UiMainPlayerLog.I.SetLog("Found Weapon!");

                }
                break;

            case MODULE_CARD_EFFECT.RepairWeapon:
                //演出ない
                MainManager.I.RepairWeapon(_value);
                break;

            case MODULE_CARD_EFFECT.StockEnemy:
                // Rival-targeting cards return outside battle. The return also skips the
                // forwarding step at the end of the method.
                if (GameArchive.I.IsBattle == false)
                {
                    return;
                }

                MainManager.I.GetRandomEnemyStock(_value);

                if (GameArchive.I.RegionIsJapan() == true)
                {
                    UiMainPlayerLog.I.SetLog("敵機 ヲ 格納！");
                }
                else
                {
                    UiMainPlayerLog.I.SetLog("Stored Enemies!");
                }
                break;

            case MODULE_CARD_EFFECT.Muteki:
                // For Muteki and CounterEnemy the card value becomes the duration and the effect
                // value is 0. For HeavyWeapon and SpeedUp the card value is a percentage and the
                // duration is fixed at 15.
                GetBuff(BUFF_TYPE.Muteki, BUFF_DEBUFF.Buff, 0, _value);
                break;

            case MODULE_CARD_EFFECT.SendBackEnemy:
                if (GameArchive.I.IsBattle == false)
                {
                    return;
                }

                GetBuff(BUFF_TYPE.CounterEnemy, BUFF_DEBUFF.Buff, 0, _value);
                break;

            case MODULE_CARD_EFFECT.HeavyWeapon:
                GetBuff(BUFF_TYPE.AllWeaponAttack, BUFF_DEBUFF.Buff, _value, 15f);
                break;

            case MODULE_CARD_EFFECT.SpeedUp:
                GetBuff(BUFF_TYPE.MoveSpeed, BUFF_DEBUFF.Buff, _value, 15f);
                break;

            case MODULE_CARD_EFFECT.StealBomb:
                if (GameArchive.I.IsBattle == false)
                {
                    return;
                }

                // Only bombs the rival has are taken, so nothing happens when the rival has none.
                if (MultiBattleMgr.I.m_OtherBombNum > 0)
                {
                    if (GameArchive.I.RegionIsJapan() == true)
                    {
                        UiMainPlayerLog.I.SetLog("相手 ノ カーゴ ヲ Hack!\nボム ヲ 奪ッタ！");
                    }
                    else
                    {
                        UiMainPlayerLog.I.SetLog("Hacked rival's Cargo!\nStole a bomb!");
                    }

                    // Takes no more than the rival holds: a value of 3 with the rival holding 1
                    // adds 1 bomb.
                    MainManager.I.AddBomb(Mathf.Min(_value, MultiBattleMgr.I.m_OtherBombNum));
                }
                break;

            case MODULE_CARD_EFFECT.SendBoss:
                if (GameArchive.I.IsBattle == false)
                {
                    return;
                }

                // SendBoss, SendRotater and the message cards only write a log line here. The
                // spawn or message itself happens in OtherPlayerUseCardModule when the card is
                // received.
                if (GameArchive.I.RegionIsJapan() == true)
                {
                    UiMainPlayerLog.I.SetLog("ボス艦 ヲ 転送シタ！");
                }
                else
                {
                    UiMainPlayerLog.I.SetLog("Sent a Boss Ship!");
                }

                break;

            case MODULE_CARD_EFFECT.SendRotater:
                if (GameArchive.I.IsBattle == false)
                {
                    return;
                }

                if (GameArchive.I.RegionIsJapan() == true)
                {
                    UiMainPlayerLog.I.SetLog("大型敵機ヲ 転送シタ！");
                }
                else
                {
                    UiMainPlayerLog.I.SetLog("Sent a Big Enmey!");
                }

                break;

            case MODULE_CARD_EFFECT.SendMesRival:
            case MODULE_CARD_EFFECT.SendMesNice:
                if (GameArchive.I.IsBattle == false)
                {
                    return;
                }

                if (GameArchive.I.RegionIsJapan() == true)
                {
                    UiMainPlayerLog.I.SetLog("メッセージ ヲ 送信");
                }
                else
                {
                    UiMainPlayerLog.I.SetLog("Sent a Message");
                }

                break;
            default:
                break;
        }

        if (GameArchive.I.IsBattle == true)
        {
            // Sends the raw card id and value, which the receiving side casts back to
            // MODULE_CARD_EFFECT in OtherPlayerUseCardModule.
            MultiBattleMgr.I.SendUseActiveCardModule((int)_moduleType, _value);
        }
    }

    //他プレイヤーからのカードモジュールの使用を受け取る
    public void OtherPlayerUseCardModule(int _moduleType, int _value)
    {
        //アクティブカードじゃない時は無視
        if (ModuleCardMaster.I.GetModuleParam(_moduleType).isActiveCard == false)
        {
            return;
        }

        // Cards aimed at the rival act here. The cases for cards that only affect their user are
        // empty, so receiving them does nothing.
        switch ((MODULE_CARD_EFFECT)_moduleType)
        {
            case MODULE_CARD_EFFECT.SealEnemy:
                SoundMgr.I.PlaySe(SeType.Alarm);
                // For both seal cards, _value is the duration of the debuff.
                GetBuff(BUFF_TYPE.SealedUseEnemyButton, BUFF_DEBUFF.Debuff, 0, _value);
                break;

            case MODULE_CARD_EFFECT.SealBomb:
                SoundMgr.I.PlaySe(SeType.Alarm);
                GetBuff(BUFF_TYPE.SealedUseBomb, BUFF_DEBUFF.Debuff, 0, _value);
                break;

            case MODULE_CARD_EFFECT.SpeedDown:
                SoundMgr.I.PlaySe(SeType.Alarm);
                GetBuff(BUFF_TYPE.MoveSpeed, BUFF_DEBUFF.Debuff, _value, 15f);
                break;

            case MODULE_CARD_EFFECT.BreakWeapon:
                SoundMgr.I.PlaySe(SeType.Alarm);
                // Here _value is passed on as the count of weapons to destroy.
                MainManager.I.DestroyRandomWeapon(_value);

                if (GameArchive.I.RegionIsJapan() == true)
                {
                    UiMainPlayerLog.I.SetLog("兵器 ヲ ヤラレタ！");
                }
                else
                {
                    UiMainPlayerLog.I.SetLog("Weapons were destroyed!");
                }

                break;

            case MODULE_CARD_EFFECT.SpawnWeapon:
                break;

            case MODULE_CARD_EFFECT.RepairWeapon:
                break;

            case MODULE_CARD_EFFECT.StockEnemy:
                break;

            case MODULE_CARD_EFFECT.Muteki:
                break;

            case MODULE_CARD_EFFECT.SendBoss:
                SoundMgr.I.PlaySe(SeType.AlarmDanger);
                if (GameArchive.I.RegionIsJapan() == true)
                {
                    UiMainPlayerLog.I.SetLog("デカイノ ガ 転送サレタ！\nキヲツケロ！");
                }
                else
                {
                    UiMainPlayerLog.I.SetLog("A Huge One was Teleported!\nWatch out!");
                }

                EnemyNo no = CommonDefine.GetRandomBoss();
                // Spawns one randomly chosen boss through the enemy-button spawn path.
                StageMgr.I.SpawnEnemyButtonEnemy((int)no, 1);
                break;

            case MODULE_CARD_EFFECT.SendBackEnemy:
                break;

            case MODULE_CARD_EFFECT.HeavyWeapon:
                break;

            case MODULE_CARD_EFFECT.WeakWeapon:
                SoundMgr.I.PlaySe(SeType.Alarm);
                GetBuff(BUFF_TYPE.AllWeaponAttack, BUFF_DEBUFF.Debuff, _value, 15f);
                break;

            case MODULE_CARD_EFFECT.GiftCash:
                SoundMgr.I.PlaySe(SeType.Rescue);

                if (GameArchive.I.RegionIsJapan() == true)
                {
                    UiMainPlayerLog.I.SetLog("ライバル カラ オ届ケ物ダ");
                }
                else
                {
                    UiMainPlayerLog.I.SetLog("Gift from a rival");
                }

                // The cash is split into 20 drops with integer division, so any remainder is
                // dropped: 1000 gives 50 per drop, and 30 gives 1 per drop, 20 in all.
                int cash = _value;
                int num = 20;
                for (int i = 0; i < num; i++)
                {
                    Vector2 randVec = new Vector2(Random.Range(-5f, 5f), Random.Range(-5f, 5f));
                    MainManager.I.SpawnMoney(EnemyNo.None, randVec, cash / num);
                }
                break;

            case MODULE_CARD_EFFECT.SpeedUp:
                break;

            case MODULE_CARD_EFFECT.StealBomb:
                // Nothing happens, not even the alarm, when the player holds no bombs. Otherwise
                // the full _value is subtracted through AddBomb.
                if (MainManager.I.BombNum <= 0)
                {
                    return;
                }

                SoundMgr.I.PlaySe(SeType.Alarm);

                if (GameArchive.I.RegionIsJapan() == true)
                {
                    UiMainPlayerLog.I.SetLog("カーゴ ヲ Hackサレタゾ!\nボム ヲ 奪ワレタ！");
                }
                else
                {
                    UiMainPlayerLog.I.SetLog("Was Hacked Cargo!\nWad Stolen a bomb!");
                }


                MainManager.I.AddBomb(-_value);
                break;

            case MODULE_CARD_EFFECT.SendRotater:
                SoundMgr.I.PlaySe(SeType.Alarm);

                if (GameArchive.I.RegionIsJapan() == true)
                {
                    UiMainPlayerLog.I.SetLog("相手 カラ 転送ダ！");
                }
                else
                {
                    UiMainPlayerLog.I.SetLog("Big Enemy was Teleported!");
                }

                StageMgr.I.SpawnEnemyButtonEnemy((int)EnemyNo.Rotater);
                break;

            case MODULE_CARD_EFFECT.SendMesRival:
                if (GameArchive.I.IsBattle == false)
                {
                    return;
                }

                SoundMgr.I.PlaySe(SeType.AlarmSignal);
                if (GameArchive.I.RegionIsJapan() == true)
                {
                    UiMainPlayerLog.I.SetLog("メッセージ ヲ 受信\n「オ前 ハ ライバル ダ」");
                }
                else
                {
                    UiMainPlayerLog.I.SetLog("Recieve a Message\n' You're a Rival '");
                }
                break;

            case MODULE_CARD_EFFECT.SendMesNice:
                if (GameArchive.I.IsBattle == false)
                {
                    return;
                }

                SoundMgr.I.PlaySe(SeType.AlarmSignal);
                if (GameArchive.I.RegionIsJapan() == true)
                {
                    UiMainPlayerLog.I.SetLog("メッセージ ヲ 受信\n「ヨク耐エタナ。　次 ハ ドウダ？」");
                }
                else
                {
                    UiMainPlayerLog.I.SetLog("Recieve a Message\n' Well It Endured. What About Next? '");
                }

                break;

            default:
                Debug.LogError("効果がまだ出来ていません");
                break;
        }
    }

    //バフを得る
    public void GetBuff(BUFF_TYPE _type, BUFF_DEBUFF _buffDebuff, int _value, float _time)
    {
        //すでに同じバフがリスト内にあったら先にそのバフの効果を削除しておく
        bool addList = false;
        // The loop walks backward because TimeOutBuffDebuff removes the entry at i. Example: a
        // MoveSpeed buff at 1.2 is active and a SpeedDown of 20 arrives. The buff times out and
        // the rate resets to 1, a new debuff entry is added, and the rate becomes 0.8.
        for (int i = m_BuffList.Count - 1; i >= 0; i--)
        {
            //同じタイプ発見
            if (m_BuffList[i].BuffType == _type)
            {
                //デバフバフが違う時は先に削除
                if (m_BuffList[i].BuffDebuff != _buffDebuff)
                {
                    TimeOutBuffDebuff(i);
                }
                else
                {
                    //デバフバフが同じなら時間更新
                    addList = true;
                    // The timer is refreshed and the entry keeps its place in the list. The rate
                    // goes back to neutral, so the new value replaces the old one instead of adding.
                    m_BuffList[i].Timer = _time;
                    // Resetting to 1 before the new value is applied means a repeat replaces the
                    // old value: an active buff at 1.2 hit again with 30 becomes 1.3, not 1.5.
                    if (_type == BUFF_TYPE.AllWeaponAttack) { m_BuffAllWeaponAttackRate = 1f; }
                    if (_type == BUFF_TYPE.MoveSpeed) { m_BuffMoveSpeed = 1f; }
                }
            }
        }

        //新規追加
        if (addList == false)
        {
            // Reached when no entry of this type and kind existed, including after an opposite
            // entry was just timed out.
            m_BuffList.Add(new BuffData(_type, _buffDebuff, _time));
        }

        //バフ効果の更新
        if (_buffDebuff == BUFF_DEBUFF.Buff)
        {
            // Each switch applies the effect even on a timer refresh. The flag cases simply set
            // their flag again, and the rate cases build on the reset to 1.
            switch (_type)
            {
                case BUFF_TYPE.AllWeaponAttack:
                    m_BuffAllWeaponAttackRate += _value / 100f;

                    if (GameArchive.I.RegionIsJapan() == true)
                    {
                        UiMainPlayerLog.I.SetLog("ヘビーアタック！");
                    }
                    else
                    {
                        UiMainPlayerLog.I.SetLog("Heavy Attack!");
                    }
                    break;

                case BUFF_TYPE.CounterEnemy:
                    m_BuffCounterEnemy = true;

                    if (GameArchive.I.RegionIsJapan() == true)
                    {
                        UiMainPlayerLog.I.SetLog("エネミーシールド起動");
                    }
                    else
                    {
                        UiMainPlayerLog.I.SetLog("Send Back Enemy is Ready!");
                    }
                    break;

                case BUFF_TYPE.MoveSpeed:
                    m_BuffMoveSpeed += _value / 100f;

                    if (GameArchive.I.RegionIsJapan() == true)
                    {
                        UiMainPlayerLog.I.SetLog("スピードアップ！");
                    }
                    else
                    {
                        UiMainPlayerLog.I.SetLog("Speed Up!");
                    }
                    break;

                case BUFF_TYPE.Muteki:
                    // Invincibility also shows the shield object, and TimeOutBuffDebuff turns both
                    // off together.
                    MainManager.I.m_PlayerMuteki = true;
                    MainManager.I.m_SieldTranf.gameObject.SetActive(true);
                    break;

                default:
                    Debug.LogError("効果がまだ出来ていません");
                    break;
            }
        }
        else
        {
            switch (_type)
            {
                case BUFF_TYPE.AllWeaponAttack:
                    m_BuffAllWeaponAttackRate -= _value / 100f;

                    if (GameArchive.I.RegionIsJapan() == true)
                    {
                        UiMainPlayerLog.I.SetLog("...兵器ヲ Hack サレタ！\nノウリョク低下！");
                    }
                    else
                    {
                        UiMainPlayerLog.I.SetLog("...Weapon was Hacked!\nLowering Power!");
                    }
                    break;

                case BUFF_TYPE.MoveSpeed:
                    m_BuffMoveSpeed -= _value / 100f;

                    if (GameArchive.I.RegionIsJapan() == true)
                    {
                        UiMainPlayerLog.I.SetLog("...エンジンヲ Hack サレタ！\nノウリョク低下！");
                    }
                    else
                    {
                        UiMainPlayerLog.I.SetLog("Engine was Hacked!\nLowering Power!");
                    }
                    break;

                case BUFF_TYPE.SealedUseBomb:
                    m_BuffSealedUseBomb = true;
                    m_BombButtonSealedImage.enabled = true;

                    if (GameArchive.I.RegionIsJapan() == true)
                    {
                        UiMainPlayerLog.I.SetLog("ボムヲ Hack サレタ！\nツカエナイ！");
                    }
                    else
                    {
                        UiMainPlayerLog.I.SetLog("...Bom was Hacked!\nCan't Use It!");
                    }
                    break;

                case BUFF_TYPE.SealedUseEnemyButton:
                    // The seal duration is handed to MultiBattleMgr, so this manager has nothing
                    // to undo for this type when its entry times out.
                    MultiBattleMgr.I.CantEnemyButton(_time);

                    if (GameArchive.I.RegionIsJapan() == true)
                    {
                        UiMainPlayerLog.I.SetLog("エネミーヲ Hack サレタ！\nツカエナイ！");
                    }
                    else
                    {
                        UiMainPlayerLog.I.SetLog("...Enemy was Hacked!\nCan't Use It!");
                    }
                    break;

                default:
                    Debug.LogError("効果がまだ出来ていません");
                    break;
            }
        }
    }

    private void Update()
    {
        if (m_BuffList.Count > 0)
        {
            // Iterates backward so that removing an entry does not skip the next one. Entries
            // whose Timer is already zero or below are left alone rather than removed.
            for (int i = m_BuffList.Count - 1; i >= 0; i--)
            {
                if (m_BuffList[i].Timer > 0f)
                {
                    // Each frame, the timer drops by SelnobexTime.GetWorldSpeed().
                    m_BuffList[i].Timer -= SelnobexTime.GetWorldSpeed();

                    if (m_BuffList[i].Timer <= 0f)
                    {
                        TimeOutBuffDebuff(i);
                    }
                }
            }
        }
    }


    //ヘビーアタックなどの時間経過した効果解除
    public void TimeOutBuffDebuff(int _listIndex)
    {
        // Rates are reset to 1 instead of having the value subtracted back out. With at most one
        // entry per type, that always returns them to neutral.
        switch (m_BuffList[_listIndex].BuffType)
        {
            case BUFF_TYPE.AllWeaponAttack:
                m_BuffAllWeaponAttackRate = 1f;
                break;

            case BUFF_TYPE.CounterEnemy:
                m_BuffCounterEnemy = false;
                break;

            case BUFF_TYPE.MoveSpeed:
                m_BuffMoveSpeed = 1f;
                break;

            case BUFF_TYPE.Muteki:
                MainManager.I.m_PlayerMuteki = false;
                MainManager.I.m_SieldTranf.gameObject.SetActive(false);
                break;

            case BUFF_TYPE.SealedUseBomb:
                m_BuffSealedUseBomb = false;
                m_BombButtonSealedImage.enabled = false;
                break;


            case BUFF_TYPE.SealedUseEnemyButton:
                break;


            default:
                Debug.LogError("効果がまだ出来ていません");
                break;
        }

        // The entry is removed after its type has been read, because the switch above needs the
        // entry.
        m_BuffList.RemoveAt(_listIndex);
    }

    //デバフを回復する
    public void CureDebuff()
    {
        //バフとデバフを合わせてリスト内に同じカードはないはずなので上から処理
        for (int i = m_BuffList.Count - 1; i >= 0; i--)
        {
            // Only debuffs are cleared; buffs keep running until their own timers end.
            if (m_BuffList[i].BuffDebuff == BUFF_DEBUFF.Debuff)
            {
                TimeOutBuffDebuff(i);
            }
        }
    }
}
