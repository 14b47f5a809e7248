/*
 * Gathers the game's tuning numbers, display names and lookup tables into one static class that
 * holds no state of its own. Most members return fixed literals. Several read shared state on
 * every access: difficulty, Terra distance, active support, region and mode from GameArchive.I,
 * and palette, gift and unlock counts from LocalDataMgr.I. Their results therefore follow that
 * state, and those singletons must exist before they are called. Every switch here has a default
 * branch, so an enum value it does not list gets a fallback result instead of an exception. A few
 * methods draw from UnityEngine.Random or load sprites, so repeated calls can differ.
 */
using UnityEngine;
using System.Collections.Generic;


public static class CommonDefine
{
    /// <summary>
    /// Store page addresses are returned as fixed literals on each read, with no platform check
    /// inside; picking the Android or iOS one is left to the caller.
    /// </summary>
    public static string STORE_URL_ANDROID
    {
        get
        {
            return "https://play.google.com/store/apps/details?id=com.SyreNex.Deeple";
        }
    }

    public static string STORE_URL_IOS
    {
        get
        {
            return @"https://itunes.apple.com/us/app/deeple-abyss-rogue-like/id1385725809?l=ja&ls=1&mt=8";
        }
    }



    //==============GameFlow非依存()===================

    public static string GetSceneString(SCENE _scene)
    {
        // Maps a SCENE value to the scene name used for loading. NONE and any unlisted value log
        // an error and then return the same name as GameStart, so callers never get null or an
        // empty name back.
        switch (_scene)
        {
            case SCENE.NONE:
            default:
                Debug.LogError("存在しないシーンが渡されました");
                return "Scene_GameStart";

            case SCENE.GameStart:
                return "Scene_GameStart";

            case SCENE.Dock:
                return "Scene_Dock";

            case SCENE.Main:
                return "Scene_Main";
        }
    }

    /// <summary>
    /// グレーゾーン用係数
    /// </summary>
    public static float WHOLE_SCORE_RATE
    {
        get
        {
            return 1.0f;
        }
    }

    /// <summary>
    /// The stage limits are plain constants with no difficulty lookup: 15 for easy and 25 for
    /// normal. Unlike the Terra and fade values further down, they do not change with the current
    /// mode or difficulty.
    /// </summary>
    public static int EASY_END_STAGE
    {
        get
        {
            return 15;
        }
    }

    public static int UNLOCK_STARFIGHTER_NUM
    {
        get
        {
            return 8;
        }
    }

    public static int UNLOCK_GALACTICACE_NUM
    {
        get
        {
            return 15;
        }
    }

    public static int NORMAL_END_STAGE
    {
        get
        {
            return 25;
        }
    }

    ///チュートリアルモード終了段階
    public static int END_NEWBIE_UPGRADE
    {
        get
        {
            return 10;
        }
    }

    ///パレットの値段
    public static int GetCostBuyPalette()
    {
        // The price rises by 1000 for each palette already owned, from a base of 3000. For
        // example, 5 owned gives 3000 + 5 * 1000 = 8000. It reads the owned list's Count on every
        // call, so that list must not be null.
        int retNum = 3000 + LocalDataMgr.I.m_HavePaletteData.m_HavePalette.Count * 1000;
        // The cap holds the price flat once the owned count reaches 27 (3000 + 27 * 1000 = 30000).
        // Every later purchase costs the same 30000.
        if (retNum > 30000)
        {
            retNum = 30000;
        }
        return retNum;
    }

    ///モジュールカードを売ると増えるお金
    ///例として二つの効果を持っていたなら二倍になる
    public static int MODULE_CARD_SELL_VALUE
    {
        // This is the base amount for one effect. The comment above says a card with more effects
        // sells for proportionally more, so multiplying happens at the caller, not here.
        get
        {
            return 800;
        }
    }

    ///最大所有数
    public static int HAVE_MODULE_CARD_MAX
    {
        get
        {
            return 50;
        }
    }

    ///カード製造価格
    public static int MODULE_CARD_COST
    {
        // A new card costs 8000, ten times the single-effect sell value of 800. A make-then-sell
        // cycle with a one-effect card therefore loses 7200.
        get
        {
            return 8000;
        }
    }

    //装備可能枚数
    public static int CAN_EQUIP_MODULE_CARD
    {
        get
        {
            return 3;
        }
    }

    //カードの効果量を作るための配列
    public static int[] ModuleCardValueFromSeparateNum(int _num)
    {
        //総数を10等分にしてそれをランダムに足した値群にする
        switch (_num)
        {
            // Returns shares that add up to 100 for a card with _num effects. 2 gives 3 + 97, 3
            // gives 3 + 17 + 80, and 4 gives 3 + 7 + 20 + 70. 0 and 1 both get the single share
            // 100. The array length equals _num only for 1 through 5.
            case 0://本来ありえない
            case 1://本来ありえない
                return new int[] { 100 };
            case 2:
                return new int[] { 3, 97 };

            case 3:
                return new int[] { 3, 17, 80 };

            case 4://あるとしても
                return new int[] { 3, 7, 20, 70 };

            // Default sits with case 5. Any count above 5, and any negative count, therefore gets
            // the five shares 3 + 7 + 10 + 20 + 60, and the returned array never holds more than
            // five entries.
            case 5://あるとしても
            default:
                return new int[] { 3, 7, 10, 20, 60 };
        }
    }


    //============GameFlow対応=======================

    public static string GetWeaponName(WEAPON_TYPE _weaponType)
    {
        // The region check picks the Japanese or the English label table, and both switches list
        // the same WEAPON_TYPE cases. None or any unlisted type gets the armor label in either
        // language. Some English labels differ from a plain reading of the enum: Mine shows as
        // Timer Bomb, Spike as Spike Hammer and Way3 as Wide Shot.
        if (GameArchive.I.RegionIsJapan())
        {
            switch (_weaponType)
            {
                case WEAPON_TYPE.None:
                default:
                    return "アーマー";

                case WEAPON_TYPE.BouncyShot:
                    return "バウンスショット";

                case WEAPON_TYPE.Cannon:
                    return "キャノン";

                case WEAPON_TYPE.DubbleShot:
                    return "ダブルショット";

                case WEAPON_TYPE.Engine:
                    return "スラスター";

                case WEAPON_TYPE.Laser:
                    return "レーザー";

                case WEAPON_TYPE.Mine:
                    return "マイン";

                case WEAPON_TYPE.MiniFighter:
                    return "ミニファイター";

                case WEAPON_TYPE.Missile:
                    return "ミサイル";

                case WEAPON_TYPE.Penetrate:
                    return "ビームショット";

                case WEAPON_TYPE.ShotGun:
                    return "ショットガン";

                case WEAPON_TYPE.SingleShot:
                    return "シングルショット";

                case WEAPON_TYPE.Spike:
                    return "スパイク";

                case WEAPON_TYPE.Way3:
                    return "ワイドショット";
            }
        }
        else
        {
            switch (_weaponType)
            {
                case WEAPON_TYPE.None:
                default:
                    return "Armor";

                case WEAPON_TYPE.BouncyShot:
                    return "Bouncy Shot";

                case WEAPON_TYPE.Cannon:
                    return "Cannon";

                case WEAPON_TYPE.DubbleShot:
                    return "Double Shot";

                case WEAPON_TYPE.Engine:
                    return "Thruster";

                case WEAPON_TYPE.Laser:
                    return "Laser";

                case WEAPON_TYPE.Mine:
                    return "Timer Bomb";

                case WEAPON_TYPE.MiniFighter:
                    return "Mini Fighter";

                case WEAPON_TYPE.Missile:
                    return "Missile";

                case WEAPON_TYPE.Penetrate:
                    return "Beam Shot";

                case WEAPON_TYPE.ShotGun:
                    return "Shot Gun";

                case WEAPON_TYPE.SingleShot:
                    return "Single Shot";

                case WEAPON_TYPE.Spike:
                    return "Spike Hammer";

                case WEAPON_TYPE.Way3:
                    return "Wide Shot";
            }
        }
    }

    public static string GetModuleCardName(int _moduleTypeNo, int _weaponTypeNo = 0)
    {

        // Both arguments arrive as raw ints and are cast to the enums. A number outside
        // MODULE_CARD_EFFECT lands in default and gets the same code as None and
        // AllWeaponDamageRate. _weaponTypeNo is read only for OneWeaponDamageRate; for every other
        // effect the default of 0 is ignored.
        switch ((MODULE_CARD_EFFECT)_moduleTypeNo)
        {
            case MODULE_CARD_EFFECT.None:
            default:
                return "AWP";

            case MODULE_CARD_EFFECT.AllWeaponDamageRate:
                return "AWP";

            case MODULE_CARD_EFFECT.WeaponScanerAddRate:
                return "+WS";

            case MODULE_CARD_EFFECT.BombAdd:
                return "+BM";

            case MODULE_CARD_EFFECT.BombRangeAddRate:
                return "+BR";

            case MODULE_CARD_EFFECT.BombTimeAddRate:
                return "+BT";

            case MODULE_CARD_EFFECT.DropCashAddRate:
                return "+CS";

            case MODULE_CARD_EFFECT.ExpGetAddRate:
                return "EXP";

            case MODULE_CARD_EFFECT.OneWeaponDamageRate:
                // Every branch of this nested switch returns, default included. Control therefore
                // cannot fall through into the next outer case, which C# would reject anyway.
                switch ((WEAPON_TYPE)_weaponTypeNo)
                {
                    case WEAPON_TYPE.None:
                    default:
                        return "WAM";

                    case WEAPON_TYPE.BouncyShot:
                        return "WBS";

                    case WEAPON_TYPE.Cannon:
                        return "WCN";

                    case WEAPON_TYPE.DubbleShot:
                        return "WDS";

                    case WEAPON_TYPE.Engine:
                        return "WTR";

                    case WEAPON_TYPE.Laser:
                        return "WLA";

                    case WEAPON_TYPE.Mine:
                        return "WMN";

                    case WEAPON_TYPE.MiniFighter:
                        return "WMF";

                    case WEAPON_TYPE.Missile:
                        return "WMS";

                    case WEAPON_TYPE.Penetrate:
                        return "WBS";

                    case WEAPON_TYPE.ShotGun:
                        return "WSG";

                    case WEAPON_TYPE.SingleShot:
                        return "WSS";

                    case WEAPON_TYPE.Spike:
                        return "WSH";

                    case WEAPON_TYPE.Way3:
                        return "WWS";
                }

            case MODULE_CARD_EFFECT.WeaponAddSlot:
                return "+SL";

            case MODULE_CARD_EFFECT.WeaponHpAdd:
                return "+WH";

            case MODULE_CARD_EFFECT.AddDrone:
                return "+DR";

            case MODULE_CARD_EFFECT.AddStockRate:
                return "+ES";

            case MODULE_CARD_EFFECT.CounterEnemy:
                return "CEM";

            case MODULE_CARD_EFFECT.DamageOrBomb:
                return "AOB";

            case MODULE_CARD_EFFECT.DamageOrHp:
                return "AOD";

            case MODULE_CARD_EFFECT.LifeOrBomb:
                return "DOA";

            case MODULE_CARD_EFFECT.LowEnemy:
                return "EM-";

            case MODULE_CARD_EFFECT.RaiseEnemy:
                return "EM+";

            case MODULE_CARD_EFFECT.SpeedUpRate:
                return "+SP";

            case MODULE_CARD_EFFECT.NoBlind:
                return "NBL";

            case MODULE_CARD_EFFECT.SealBomb:
                return "SBM";

            case MODULE_CARD_EFFECT.SealEnemy:
                return "SEM";

            case MODULE_CARD_EFFECT.SendBackEnemy:
                return "SBE";

            case MODULE_CARD_EFFECT.SendBoss:
                return "TPB";

            case MODULE_CARD_EFFECT.StockEnemy:
                return "SEM";

            case MODULE_CARD_EFFECT.SpeedDown:
                return "DSP";

            case MODULE_CARD_EFFECT.SpeedUp:
                return "USP";

            case MODULE_CARD_EFFECT.BreakWeapon:
                return "DWP";

            case MODULE_CARD_EFFECT.RepairWeapon:
                return "RWP";

            case MODULE_CARD_EFFECT.SpawnWeapon:
                return "SWP";

            case MODULE_CARD_EFFECT.Muteki:
                return "MTK";

            case MODULE_CARD_EFFECT.HeavyWeapon:
                return "HWP";

            case MODULE_CARD_EFFECT.WeakWeapon:
                return "WWP";

            case MODULE_CARD_EFFECT.GiftCash:
                return "GFC";

            case MODULE_CARD_EFFECT.StealBomb:
                return "STB";

            case MODULE_CARD_EFFECT.SendRotater:
                return "TPE";

            case MODULE_CARD_EFFECT.SendMesRival:
                return "MS1";

            case MODULE_CARD_EFFECT.SendMesNice:
                return "MS2";
        }
    }

    /// <summary>
    /// メインモードの海賊出現確率の補正
    /// </summary>
    public static float RATE_SPAWN_PIRATE_IN_MAIN_MODE
    {
        get
        {
            // Read from the current difficulty on every access rather than cached. SpaceTrucker
            // and any unlisted difficulty get 0.7, StarFighter gets 1.0 and GaracticAce gets 1.3.
            switch (GameArchive.I.CurrentDifficulty)
            {
                case DIFFICULTY.SpaceTrucker:
                default:
                    return 0.7f;

                case DIFFICULTY.StarFighter:
                    return 1.0f;

                case DIFFICULTY.GaracticAce:
                    return 1.3f;
            }
        }
    }

    /// <summary>
    /// 敵のGetValueが同じもの同士で比較したとき、キラー系の方が少し低いデメリットがあることに注意
    /// </summary>
    public static int GetEnemyValue(EnemyNo _enemyNo)
    {
        // Enemies with no case of their own, RandomEnemy among them, fall to default and are worth
        // 100, the same as Zako. The two boss numbers are the only entries whose value depends on
        // game state.
        switch (_enemyNo)
        {
            default:
                return 100;

            case EnemyNo.Zako:
                return 100;

            case EnemyNo.ZakoMove:
                return 150;

            case EnemyNo.ZakoMoveHard:
                return 200;

            case EnemyNo.ZakoMoveFast:
                return 175;

            case EnemyNo.Warm:
                return 225;

            case EnemyNo.Rotater:
                return 1000;

            case EnemyNo.Rocket:
                return 225;

            case EnemyNo.ZakoMoveAndStop:
                return 200;

            case EnemyNo.ZakoFreeMove:
                return 125;

            case EnemyNo.ComeEscape:
                return 175;

            case EnemyNo.LineMove:
                return 150;

            case EnemyNo.MiniRotater:
                return 350;

            case EnemyNo.BounceSpeeder:
                return 190;

            case EnemyNo.ZakoAround:
                return 125;

            case EnemyNo.RocketTargetCenter:
                return 225;

            case EnemyNo.BossCircle:
            case EnemyNo.BossSquare:
                // The mode is read at call time, so in voyage mode a boss is worth double, 40000
                // instead of 20000.
                if (GameArchive.I.IsModeVoyage)
                {
                    return 40000;
                }
                else
                {
                    return 20000;
                }

            case EnemyNo.CoverKiller:
                return 300;

            case EnemyNo.Pirate:
                return 10000;

            case EnemyNo.BugSpawner:
                return 400;

            //例外的にTsundere退避初めてだしとりあえず
            case EnemyNo.Tsundere:
                return 200;
        }
    }

    public static bool IsBoss(EnemyNo _no)
    {
        // Only these two enemy numbers count as bosses. GetEnemyValue's boss branch and
        // CanBecomeButton's first check use the same pair, so a boss number added to EnemyNo is
        // treated as an ordinary enemy until it is listed here.
        if (_no == EnemyNo.BossCircle || _no == EnemyNo.BossSquare)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Entityにしないオブジェクトかどうか
    /// </summary>
    public static bool CanBecomeButton(EnemyNo _enemyNo)
    {
        // Bosses are rejected through IsBoss first; Pirate, Rotater, MiniRotater and RandomEnemy
        // are rejected next. Every other EnemyNo returns true, including any value added to the
        // enum later.
        if (IsBoss(_enemyNo))
        {
            return false;
        }

        if (_enemyNo == EnemyNo.Pirate || _enemyNo == EnemyNo.Rotater || _enemyNo == EnemyNo.MiniRotater || _enemyNo == EnemyNo.RandomEnemy)
        {
            return false;
        }

        return true;
    }

    public static float INTERVAL_BATTLE_ENMEY_ITEM
    {
        get
        {
            return 17.0f;
        }
    }

    public static float GetEnemyItemNumRate(int _ratingSa)
    {
        // The tests run from the highest threshold down, and the first match wins. Each full 100
        // of _ratingSa lowers the rate by 0.1, from 0.5 below 100 to a floor of 0.1 at 400 or
        // more. For example, 250 fails >= 300, passes >= 200 and gets 0.3. Zero or negative values
        // keep the starting 0.5.
        float rate = 0.50f;

        if (_ratingSa >= 400)
        {
            rate = 0.1f;
        }
        else if (_ratingSa >= 300)
        {
            rate = 0.2f;
        }
        else if (_ratingSa >= 200)
        {
            rate = 0.3f;
        }
        else if (_ratingSa >= 100)
        {
            rate = 0.4f;
        }

        return rate;
    }

    /// <summary>
    /// バトルの未知のランダム選択ボタンの数
    /// </summary>
    public static int RANDOM_ENEMY_BUTTON_NUM
    {
        get
        {
            //================　クアスタ用　============
            return 2;
        }
    }

    /// <summary>
    /// １位の上下配分率
    /// </summary>
    public static float RATE_WINER
    {
        get
        {
            return 0.25f;
        }
    }

    public static int GetWinnerAddRate(int _myRate, int _otherRate)
    {
        // A base gain of 16 is adjusted by 4% of how far the opponent's rating sits above this
        // player's. For example, 1500 beating 1700 gives 16 + 200 * 0.04 = 24, and 1700 beating
        // 1500 gives 16 - 8 = 8. The int cast truncates, and the clamp keeps the gain between 1
        // and 200. A winner 400 above the opponent computes 0 and is raised to 1.
        int retValue = Mathf.Clamp((int)(16.0f + (_otherRate - _myRate) * 0.04f), 1, 200);
        return retValue;
    }

    public static int GetLoserAddRate(int _myRate, int _otherRate)
    {
        // Mirrors the winner formula as a loss: -16, made larger by 4% of how far this player's
        // rating exceeds the opponent's. For example, 1700 losing to 1500 gives -16 - 8 = -24, and
        // 1500 losing to 1700 gives -8. The clamp keeps the change between -50 and -1, so a loss
        // never raises a rating. Unlike the winner's cap of 200, a loss is capped at 50.
        int retValue = Mathf.Clamp((int)(-16.0f - (_myRate - _otherRate) * 0.04f), -50, -1);
        return retValue;
    }

    public static int WINNER_REWARD_CASH
    {
        get
        {
            return 800;
        }
    }


    /// <summary>
    /// テラモードの、一周辺りの距離
    /// </summary>
    public static float GOAL_DISTANCE_TERRA
    {
        get
        {
            // Near is the shorter course. The same check picks the bonus cash count,
            // the cash total and the enemy interval below, so these four must agree.
            if(GameArchive.I.CurrentTerraDistance == TERRA_DISTANCE.Near)//短い方が短いで合ってんだけど名前で惑わされないぞこれは
            {
                return 1000.0f;
            }
            else
            {
                return 1500.0f;
            }
        }
    }

    /// <summary>
    /// 5 bonus pickups on the Near course and 7 on the other. Paired with TERRA_BONUS_CASH_SUM,
    /// both courses work out to 300 cash per pickup (1500 / 5 and 2100 / 7).
    /// </summary>
    public static int SPAWN_TERRA_BONUS_CASH_NUM
    {
        get
        {
            if (GameArchive.I.CurrentTerraDistance == TERRA_DISTANCE.Near)
            {
                return 5;
            }
            else
            {
                return 7;
            }
        }
    }

    public static int TERRA_BONUS_CASH_SUM
    {
        get
        {
            if (GameArchive.I.CurrentTerraDistance == TERRA_DISTANCE.Near)
            {
                return 1500;
            }
            else
            {
                // Integer arithmetic runs left to right: 1500 * 7 = 10500, then 10500 / 5 = 2100
                // with no remainder lost. The total scales exactly with the 7-to-5 pickup ratio.
                return 1500 * 7 / 5;
            }
        }
    }

    //1000スピ1.2なら１２で
    public static float SPAWN_WEAPON_DISTANCE_TERRA
    {
        // Per the comment above, 1000 at speed 1.2 corresponds to 12. The value is a flat constant
        // and does not follow the Near or far course choice.
        get
        {
            return 12.0f;
        }
    }

    public static float INTERVAL_SPAWN_ASTEROID_TERRA
    {
        get
        {
            return 4.5f;
        }
    }


    public static float INTERVAL_TERRA_SP_ENEMY
    {
        get
        {
            return 15.0f;
        }
    }

    public static float INTERVAL_TERRA_ENEMY
    {
        get
        {
            // Uses the same Near check as the distance, pickup count and cash total above. The
            // longer 1500 course gets the shorter interval, 0.35 against 0.45.
            if (GameArchive.I.CurrentTerraDistance == TERRA_DISTANCE.Near)
            {
                return 0.45f;
            }
            else
            {
                return 0.35f;
            }
        }
    }

    public static EnemyNo GetRandomBoss()
    {
        // With int arguments, UnityEngine.Random.Range excludes the upper bound, so it yields 0 or
        // 1 with equal chance. The default branch only covers values that call cannot produce.
        switch (Random.Range(0, 2))
        {
            case 0:
            default:
                return EnemyNo.BossCircle;

            case 1:
                return EnemyNo.BossSquare;
        }
    }

    /// <summary>
    /// Wallの耐久を返す
    /// </summary>
    public static int GetWallDurability(WALL_DURABILITY _type)
    {
        // Any WALL_DURABILITY value not named here gets the default of 500, which is lower than
        // Soft's 1500.
        switch (_type)
        {
            case WALL_DURABILITY.Soft:
                return 1500;

            case WALL_DURABILITY.Middle:
                return 2500;

            case WALL_DURABILITY.MostHard:
                return 5000;

            default:

                return 500;


        }
    }

    public static float ENEMY_SPAWN_FADE_TIME
    {
        get
        {
            // Default sits between the listed cases, so StarFighter and any unlisted difficulty
            // get 1.25. SpaceTrucker gets the longest fade at 1.5 and GaracticAce the shortest at
            // 1.15.
            switch (GameArchive.I.CurrentDifficulty)
            {
                case DIFFICULTY.SpaceTrucker:
                    return 1.5f;

                default:
                    return 1.25f;

                case DIFFICULTY.GaracticAce:
                    return 1.15f;
            }
        }
    }

    /// <summary>
    /// Unlike the getters around it, this is a writable static field. Any code can change it, and
    /// the new value persists while the class stays loaded.
    /// </summary>
    public static float TIME_LONG_TAP_TRIGGER = 0.5f;

    /// <summary>
    /// エンジン１つ当たり何パーセント速度あげるか
    /// </summary>
    public static float RATE_SPEED_PER_ENGINE
    {
        get
        {
            return 0.1f;
        }
    }

    /// <summary>
    /// バトル時以外の討伐による入手金額補正
    /// </summary>
    public static float RATE_DROP_MONEY
    {
        get
        {
            return 33.0f;
        }
    }

    /// <summary>
    /// バトルはちょっと弱め
    /// </summary>
    public static float RATE_DROP_MONEY_BATTLE
    {
        get
        {
            return 25.0f;
        }
    }

    public static int CASH_MAX
    {
        get
        {
            return 999999;
        }
    }

    //========================報酬設定========================

    /// <summary>
    /// 次のステージ区切りで出現する、ランダム兵器の最低種類
    /// </summary>
    public static float RateSpawnWeaponKindMin
    {
        get
        {
            // This is a kind count held as a float (3.0); callers comparing it with an int count
            // get an implicit conversion.
            return 3.0f;
        }
    }

    /// <summary>
    /// ステージモードの兵器保持数最大
    /// </summary>
    public static int STAGE_WEAPON_MAX
    {
        get
        {
            return 4;
        }
    }

    /// <summary>
    /// その武器の何回使うとなくなるのか
    /// </summary>
    public static int WeaponsDurability
    {
        get
        {
            return 3;
        }
    }

    public static Color DefaultTextColor
    {
        get
        {
            // A Vector4 is returned where a Color is declared. Unity's implicit conversion maps x,
            // y, z and w to r, g, b and a, giving an opaque dark grey.
            return new Vector4(0.2f, 0.2f, 0.2f, 1.0f);
        }
    }
    public static Color DefaultTextColorRed
    {
        get
        {
            // Same Vector4-to-Color conversion as above, giving an opaque light red with full
            // alpha.
            return new Vector4(1.0f, 0.375f , 0.375f, 1.0f);
        }
    }

    public static float BOMB_DEFAULT_RANGE
    {
        get
        {
            // The default range is 10, and STAGE_BOMB_MAX_RANGE below is 15. Both bomb time
            // defaults are 1.0, kept as separate properties so stage mode can be tuned apart from
            // the rest.
            return 10.0f;
        }
    }

    public static float BOMB_DEFAULT_TIME
    {
        get
        {
            return 1.0f;
        }
    }

    public static float STAGE_BOMB_DEFAULT_TIME
    {
        get
        {
            return 1.0f;
        }
    }

    public static float STAGE_BOMB_MAX_RANGE
    {
        get
        {
            return 15.0f;
        }
    }

    public static float TIME_NODAMAGE_WEAPON
    {
        get
        {
            return 0.5f;
        }
    }

    public static float RATE_GET_NO_UNLOCK_SHIP
    {
        get
        {
            return 5.0f;
        }
    }

    //========= Voyage ============

    public static float INTERVAL_VOYAGE_WEAPON
    {
        get
        {
            return 10.0f;
        }
    }

    public static float INTERVAL_VOYAGE_ITEM
    {
        get
        {
            return 40.0f;
        }
    }

    public static float INTERVAL_VOYAGE_EVENT
    {
        get
        {
            return 45.0f;
        }
    }

    public static float INTERVAL_VOYAGE_ENEMY
    {
        get
        {
            // The voyage enemy interval, 0.55, is longer than either Terra enemy interval (0.45 or
            // 0.35). Unlike those, it does not depend on the course.
            return 0.55f;
        }
    }

    public static float INTERVAL_SPAWN_ASTEROID_VOYAGE
    {
        get
        {
            return 20.0f;
        }
    }

    public static float TIME_DELETE_VOYAGE_WEAPON
    {
        get
        {
            return 60.0f;
        }
    }

    public static int HUMAN_VALUE
    {
        get
        {
            // This is a separate constant from HUMAN_SCORE_VALUE below (6000). Neither is derived
            // from the other, so changing one leaves the other as it is.
            return 300;
        }
    }

    /// <summary>
    /// 人間の内包スコア
    /// </summary>
    public static int HUMAN_SCORE_VALUE
    {
        get
        {
            return 6000;
        }
    }

    /// <summary>
    /// 宝の内包スコア
    /// </summary>
    public static int VOYAGE_TREASURE_SCORE
    {
        get
        {
            return 10000;
        }
    }

    /// <summary>
    /// 宝のの内包賞金
    /// </summary>
    public static int VOYAGE_TREASURE_REWARD
    {
        get
        {
            return 1000;
        }
    }

    /// <summary>
    /// 海賊の内包賞金
    /// </summary>
    public static int VOYAGE_BOUNTY_REWARD
    {
        get
        {
            return 800;
        }
    }

    /// <summary>
    /// 海賊が逃げるまでの時間
    /// </summary>
    public static float VOYAGE_PIRATE_ESCAPE_TIME
    {
        get
        {
            return 25.0f;
        }
    }
    /// <summary>
    /// The MIN and MAX pair gives a 60 to 360 window. Keep MIN at or below MAX if either changes.
    /// </summary>
    public static float VOYAGE_NOVA_TIME_MIN
    {
        get
        {
            return 60.0f;
        }
    }
    public static float VOYAGE_NOVA_TIME_MAX
    {
        get
        {
            return 360.0f;
        }
    }

    public static float TIME_NO_DAMAGE
    {
        get
        {
            return 2.0f;
        }
    }

    public static int TriggerCountShowAd
    {
        get
        {
            return 4;
        }
    }

    public static float TriggerTimerShowAd
    {
        get
        {
            return 600.0f;
        }
    }

    public static float BULLET_KILL_DISTANCE
    {
        get
        {
            return 40.0f;
        }
    }

    public static float ASTEROID_KILL_DISTANCE
    {
        // Twice BULLET_KILL_DISTANCE above (80 against 40). The two are independent literals, so
        // doubling one does not move the other.
        get
        {
            return 80.0f;
        }
    }

    public static int GetAdBonus(int _cashScore = 0)
    {
        // Gives a third of the cash score, with integer division dropping the remainder, clamped
        // to 300 to 1500. For example, 2000 gives 666. Any score below 903, including the default
        // 0 and negatives, gives 300. Anything from 4500 up gives 1500.
        var value = _cashScore / 3;
        value = Mathf.Clamp(value, 300, 1500);
        return value;          
    }

    //前段の兵器がたまにピヨる用
    public static int SINGLE_PENETRATE_RATE
    {
        get
        {
            return 50;
        }

    }

    public static float RATE_APPEAR_STAGE_ITEM
    {
        get
        {
            return 33.0f;
        }
    }

    /// <summary>
    /// 救援物資　素材
    /// </summary>
    public static int GIFT_VALUE
    {
        get
        {
            // Starts at 3000 and rises by 25 for each recorded gift, capped at 10000. For example,
            // 40 gifts give 4000, and the cap is reached at 280 gifts (3000 + 280 * 25 = 10000).
            // The 3000 floor only matters for a negative count. The count is read fresh on every
            // access.
            return Mathf.Clamp(3000 + LocalDataMgr.I.m_GameData.m_CountGift * 25, 3000, 10000);
        }
    }

    //次に読み込むレンタル船の選択肢数
    public static int SELECT_RENTAL_NUM
    {
        get
        {
            // This is the number of rental ship choices offered at one time.
            return 3;
        }
    }

    //救援物資でレンタル船がもらえるまでにいる秒数
    public static int NEED_GIFT_TIME
    {
        get
        {
            return 600;
        }
    }

    ///<summary>
    ///船の解放の基礎経験値
    ///</summary>
    public static int GetNextUnlockExp(bool _preExp = false)
    {
        // The saved ship unlock level is used directly as the index into the table below. For
        // example, level 3 returns 900. Passing true steps the index back one to give the current
        // level's threshold instead: level 3 then returns 400.
        int index = LocalDataMgr.I.m_GameData.m_ShipUnlockLv;

        //現状維持
        if (_preExp)
        {
            index -= 1;
        }


        //0は使われないが、indexを合わせるためにつける
        int[] array = new int[]
        {
        0,
        100,
        400,
        900,
        1428,
        2125,
        3045,
        4259,
        5862,
        7978,
        10771,
        14458,
        19325,
        25749,
        34228,
        45421,
        60196,
        79699,
        105442,
        139424,
        184279,
        243489,
        321645,
        424812,
        560991,
        740749,
        -1
        };

        // The clamp keeps the lookup in bounds. Level 0 with _preExp computes index -1 and reads
        // the placeholder 0, and any level above 26 reads the final -1.
        index = Mathf.Clamp(index, 0, array.Length - 1);

        // The check expects one table entry per SHIP_TYPE member, so adding a ship type without
        // extending the table logs this error. The lookup still goes ahead with the clamped index
        // either way.
        if (System.Enum.GetValues(typeof(SHIP_TYPE)).Length != array.Length)
        {
            Debug.LogError("UnlockLvUpに必要なCashの配列の定義が足りません");
        }

        int retValue = array[index];
        return retValue;
    }

    public static int[,] GetWeaponArray(SHIP_TYPE _type)
    {

        // A fresh 3 by 3 grid is allocated on every call, so a caller may change the returned
        // array without affecting later calls. This first allocation is always replaced, because
        // every branch, default included, assigns its own grid. Rows are read as written, top to
        // bottom. Every grid listed here has 1 in the center cell [1, 1].
        int[,] returnValue = new int[3, 3];

        switch (_type)
        {
            case SHIP_TYPE.None:
            default:
                // None and any ship type without its own case get a grid whose only non-zero cell
                // is the center.
                returnValue = new int[,]
                {
                {0,0,0},
                {0,1,0},
                {0,0,0}
                };
                break;

            case SHIP_TYPE.Single:
                returnValue = new int[,]
                {
                {1,0,1},
                {0,1,0},
                {0,0,0}
                };
                break;

            case SHIP_TYPE.SingleVirtical:
                returnValue = new int[,]
                {
                {0,1,0},
                {0,1,0},
                {0,2,0}
                };
                break;

            case SHIP_TYPE.SingleHorizon:
                returnValue = new int[,]
                {
                {0,4,0},
                {1,1,1},
                {0,0,0}
                };
                break;

            case SHIP_TYPE.Double:
                returnValue = new int[,]
                {
                {0,1,0},
                {0,1,0},
                {2,0,2}
                };
                break;

            case SHIP_TYPE.Bomber:
                returnValue = new int[,]
                {
                {0,0,0},
                {0,1,0},
                {9,0,9}
                };
                break;

            case SHIP_TYPE.Defender:
                returnValue = new int[,]
                {
                {0,12,0},
                {12,1,12},
                {0,12,0}
                };
                break;

            case SHIP_TYPE.God:
                returnValue = new int[,]
                {
                {5,4,5},
                {12,1,12},
                {10,3,10}
                };
                break;

            case SHIP_TYPE.Laser:
                returnValue = new int[,]
                {
                {3,0,3},
                {0,1,0},
                {0,0,0}
                };
                break;

            case SHIP_TYPE.Penetrate:
                returnValue = new int[,]
                {
                {5,0,5},
                {0,1,0},
                {0,1,0}
                };
                break;

            case SHIP_TYPE.PingPong:
                returnValue = new int[,]
                {
                {0,0,0},
                {11,1,11},
                {0,1,0}
                };
                break;


            case SHIP_TYPE.Rapid:
                returnValue = new int[,]
                {
                {4,0,4},
                {0,1,0},
                {0,1,0}
                };
                break;

            case SHIP_TYPE.Rocketer:
                returnValue = new int[,]
                {
                {0,1,0},
                {0,1,0},
                {10,0,10}
                };
                break;

            case SHIP_TYPE.ShotGuner:
                returnValue = new int[,]
                {
                {0,0,0},
                {0,1,0},
                {6,12,6}
                };
                break;

            case SHIP_TYPE.Spiker:
                returnValue = new int[,]
                {
                {8,0,0},
                {0,1,0},
                {0,0,8}
                };
                break;

            case SHIP_TYPE.Wider:
                returnValue = new int[,]
                {
                {0,0,0},
                {7,1,7},
                {0,0,0}
                };
                break;

            case SHIP_TYPE.HappyTrigger:
                returnValue = new int[,]
                {
                {1,0,1},
                {1,1,1},
                {0,1,0}
                };
                break;

            case SHIP_TYPE.Ace:
                returnValue = new int[,]
                {
                {10,0,10},
                {5,1,5},
                {0,3,0}
                };
                break;
            case SHIP_TYPE.Gatekeeper:
                returnValue = new int[,]
                {
                {0,12,0},
                {8,1,8},
                {0,12,0}
                };
                break;
            case SHIP_TYPE.Killer:
                returnValue = new int[,]
                {
                {0,8,0},
                {9,1,9},
                {6,0,6}
                };
                break;

            case SHIP_TYPE.Dice:
                returnValue = new int[,]
                {
                {2,0,2},
                {0,1,0},
                {1,0,1}
                };
                break;

            case SHIP_TYPE.Senpai:
                returnValue = new int[,]
                {
                {3,5,0},
                {0,1,0},
                {0,12,3}
                };
                break;

            case SHIP_TYPE.Hurricane:
                returnValue = new int[,]
                {
                {8,0,0},
                {0,1,8},
                {8,0,0}
                };
                break;

            case SHIP_TYPE.Phalanx:
                returnValue = new int[,]
                {
                {12,5,12},
                {0,1,0},
                {12,5,12}
                };
                break;

            case SHIP_TYPE.Bullet:
                returnValue = new int[,]
                {
                {9,9,9},
                {9,1,9},
                {9,9,9}
                };
                break;

            case SHIP_TYPE.BullHorn:
                returnValue = new int[,]
                {
                {1,2,1},
                {12,1,12},
                {6,0,6}
                };
                break;

            case SHIP_TYPE.BearClaw:
                returnValue = new int[,]
                {
                {7,0,7},
                {3,1,3},
                {12,3,12}
                };
                break;
        }

        return returnValue;
    }


    public static string GetShipTypeName(SHIP_TYPE _type)
    {
        // The display names are fixed English strings with no region check, unlike GetWeaponName.
        // None and unlisted types return string.Empty rather than null, so callers can concatenate
        // the result without a null check.
        string retValue = string.Empty;
        switch (_type)
        {
            case SHIP_TYPE.None:
            default:
                retValue = string.Empty;
                break;

            case SHIP_TYPE.Single:
                retValue =　"Puppy";
                break;

            case SHIP_TYPE.SingleVirtical:
                retValue =　"Snake";
                break;

            case SHIP_TYPE.SingleHorizon:
                retValue =　"Viper";
                break;

            case SHIP_TYPE.Bomber:
                retValue =　"Demolit";
                break;

            case SHIP_TYPE.Defender:
                retValue =　"Knight's Shiled";
                break;

            case SHIP_TYPE.God:
                retValue =　"Jorker";
                break;

            case SHIP_TYPE.HappyTrigger:
                retValue =　"Trigger";
                break;

            case SHIP_TYPE.Laser:
                retValue =　"The.Line";
                break;

            case SHIP_TYPE.Penetrate:
                retValue =　"Ripping Nuck";
                break;

            case SHIP_TYPE.PingPong:
                retValue =　"PingPong";
                break;

            case SHIP_TYPE.Rapid:
                retValue =　"Falco";
                break;

            case SHIP_TYPE.Rocketer:
                retValue =　"Ranvo";
                break;

            case SHIP_TYPE.ShotGuner:
                retValue =　"Mr.Gang";
                break;

            case SHIP_TYPE.Spiker:
                retValue =　"Hard Puncher";
                break;

            case SHIP_TYPE.Wider:
                retValue =　"Crying Kid";
                break;

            case SHIP_TYPE.Double:
                retValue =　"Path Finder";
                break;

            case SHIP_TYPE.Ace:
                retValue =　"Ace";
                break;

            case SHIP_TYPE.Gatekeeper:
                retValue =　"Gate Keeper";
                break;

            case SHIP_TYPE.Killer:
                retValue =　"Killer.10";
                break;

            case SHIP_TYPE.Dice:
                retValue =　"Dice";
                break;

            case SHIP_TYPE.Senpai:
                retValue =　"Senpai";
                break;

            case SHIP_TYPE.Hurricane:
                retValue =　"Hurricane";
                break;

            case SHIP_TYPE.Phalanx:
                retValue =　"Phalanx";
                break;

            case SHIP_TYPE.Bullet:
                retValue =　"Bullet";
                break;

            case SHIP_TYPE.BullHorn:
                retValue =　"Bull Horn";
                break;

            case SHIP_TYPE.BearClaw:
                retValue =　"Bear Claw";
                break;
        }

        return retValue;
    }


    public static string GetRandomSupportLog()
    {
        // Reads the active support from GameArchive on each call and returns its title. The title
        // is English in every region; only the detail text below is localized. None or an unlisted
        // support gives an empty string.
        RANDOM_SUPPORT support = GameArchive.I.CurrentSupport;
            
        string retValue = string.Empty;
        switch (support)
        {
            case RANDOM_SUPPORT.None:
            default:
                retValue = string.Empty;
                break;


            case RANDOM_SUPPORT.AddRateCash:
                retValue = "Cash Rush";
                break;

            case RANDOM_SUPPORT.AddWeaponPower:
                retValue = "Deadly Weapon";
                break;

            case RANDOM_SUPPORT.AddNumWeapon:
                retValue = "Trigger Happy";
                break;

            case RANDOM_SUPPORT.AddNumBomb:
                retValue = "Bomber";
                break;

            case RANDOM_SUPPORT.AddShipRemain:
                retValue = "Add Ship";
                break;

            case RANDOM_SUPPORT.LongShield:
                retValue = "Long Shield";
                break;

            case RANDOM_SUPPORT.Penetrate:
                retValue = "Penetrate";
                break;

            case RANDOM_SUPPORT.SameWeapon:
                retValue = "Love One Weapon";
                break;

            case RANDOM_SUPPORT.OverDrive:
                retValue = "Over Drive";
                break;

            case RANDOM_SUPPORT.SuperDrone:
                retValue = "Super Drone";
                break;
        }

        return retValue;
    }

    public static string GetRandomSupportDetailLog()
    {
        // Uses the same support lookup as the title method but adds a region check to choose
        // Japanese or English detail text. Both switches list the same cases, and None or an
        // unlisted support returns empty text in either language. The strings only describe the
        // effects and apply nothing themselves.
        RANDOM_SUPPORT support = GameArchive.I.CurrentSupport;
        string retValue = string.Empty;
        if (GameArchive.I.RegionIsJapan())
        {
            switch (support)
            {
                case RANDOM_SUPPORT.None:
                default:
                    retValue = string.Empty;
                    break;


                case RANDOM_SUPPORT.AddRateCash:
                    retValue = "キャッシュを落とす確率が1.5倍";
                    break;

                case RANDOM_SUPPORT.AddWeaponPower:
                    retValue = "全ての兵器の攻撃力が125%";
                    break;

                case RANDOM_SUPPORT.AddNumWeapon:
                    retValue = "兵器発見率に20%加算";
                    break;

                case RANDOM_SUPPORT.AddNumBomb:
                    retValue = "ボム追加+1";
                    break;

                case RANDOM_SUPPORT.AddShipRemain:
                    retValue = "残機追加+1";
                    break;

                case RANDOM_SUPPORT.LongShield:
                    retValue = "復活後のシールドを延長";
                    break;

                case RANDOM_SUPPORT.Penetrate:
                    retValue = "シングルショットがたまに貫通";
                    break;

                case RANDOM_SUPPORT.SameWeapon:
                    retValue = "同時に同じ兵器を発見";
                    break;

                case RANDOM_SUPPORT.OverDrive:
                    retValue = "移動速度が15%Up";
                    break;
                case RANDOM_SUPPORT.SuperDrone:
                    retValue = "ドローンの能力150%";
                    break;

            }
        }
        else
        {
            switch (support)
            {
                case RANDOM_SUPPORT.None:
                default:
                    retValue = string.Empty;
                    break;


                case RANDOM_SUPPORT.AddRateCash:
                    retValue = "1.5 times the rate of dropping the cache";
                    break;

                case RANDOM_SUPPORT.AddWeaponPower:
                    retValue = "The attack power of all weapons is 125%";
                    break;

                case RANDOM_SUPPORT.AddNumWeapon:
                    retValue = "Add 20% to weapons discovery rate";
                    break;

                case RANDOM_SUPPORT.AddNumBomb:
                    retValue = "Add bomb +1";
                    break;

                case RANDOM_SUPPORT.AddShipRemain:
                    retValue = "Add Ship's life +1";
                    break;

                case RANDOM_SUPPORT.LongShield:
                    retValue = "Extended shield time after resurrection";
                    break;

                case RANDOM_SUPPORT.Penetrate:
                    retValue = "Single Shot penetrate sometimes";
                    break;

                case RANDOM_SUPPORT.SameWeapon:
                    retValue = "Find the same weapon at the same time";
                    break;

                case RANDOM_SUPPORT.OverDrive:
                    retValue = "Movement speed is 115%";
                    break;

                case RANDOM_SUPPORT.SuperDrone:
                    retValue = "Drone's ability is 150%";
                    break;
            }
        }


        return retValue;
    }

    public static int GetShipValue(SHIP_TYPE _type)
    {
        // The value grows with the square of the ship's enum number. n * n / 2 is integer
        // division, then the result is multiplied by 30 and 200 is added. For example, n = 5 gives
        // 25 / 2 = 12, so 200 + 360 = 560, while n = 0 gives 200. Reordering SHIP_TYPE changes
        // every ship's value.
        int num = (int)_type;
        num = num * num / 2;
        int retValue = 200 + num * 30;
        return retValue;
    }

    //=============Resorce=============
    public static Sprite LoadWeaponSprite(WEAPON_TYPE _type)
    {
        // Indexes GameArchive's sprite array by the enum's numeric value, so that array's order
        // must follow WEAPON_TYPE's order. A negative value is raised to index 0 by the clamp.
        int num = (int)_type;
        num = Mathf.Clamp(num, 0, GameArchive.I.m_WeaponSprite.Length);

        Sprite retValue = GameArchive.I.m_WeaponSprite[num];
        return retValue;
    }

    public static Sprite LoadDroneSprite(DRONE_TYPE _type)
    {
        Sprite sprite = null;
        // The path is the drone icon folder path with the enum member's name, from ToString,
        // appended. Each icon asset must therefore be named exactly like its DRONE_TYPE member,
        // and renaming a member changes the path that is looked up.
        string path = ResourcePath.GetPath(ResourcePath.RESOURCE_TYPE.IconDrone) + _type.ToString();
        sprite = LoadResource.LoadAt<Sprite>(path);

        return sprite;
    }

    public static List<int> GetDroneTypeArray(int _listNo)
    {
        // Tiers are cumulative: the tests are independent ifs with rising thresholds, so each
        // _listNo adds its own drones to all lower tiers. For example, 2 gives six: ShotGun,
        // Laser, Orbit, Spoke, Sonic and Stallion. A negative value returns an empty list, and 5
        // or more returns all ten. Entries are enum values stored as ints.
        List<int> retValue = new List<int>();

        if (_listNo >= 0)
        {
            retValue.Add((int)DRONE_TYPE.ShotGun);
            retValue.Add((int)DRONE_TYPE.Laser);
        }
        if (_listNo >= 1)
        {
            retValue.Add((int)DRONE_TYPE.Orbit);
            retValue.Add((int)DRONE_TYPE.Spoke);
        }
        if (_listNo >= 2)
        {
            retValue.Add((int)DRONE_TYPE.Sonic);
            retValue.Add((int)DRONE_TYPE.Stallion);
        }
        if (_listNo >= 3)
        {
            retValue.Add((int)DRONE_TYPE.Broad);
            retValue.Add((int)DRONE_TYPE.Triple);
        }
        if (_listNo >= 4)
        {
            retValue.Add((int)DRONE_TYPE.Rocket);
        }
        if (_listNo >= 5)
        {
            retValue.Add((int)DRONE_TYPE.NO5_PENETRATE);
        }

        return retValue;
    }

    public static ENEMY_SPAWN_AREA GetRandomSpawnArea(EnemyNo _enemyNo)
    {
        // Each enemy gets an array of candidate areas. Unlisted enemies share the default single
        // Free area, and every branch assigns a non-empty array, so the pick below never sees null
        // or an empty array.
        ENEMY_SPAWN_AREA[] spawnAreaArray = null;

        switch (_enemyNo)
        {
            case EnemyNo.Zako:
            default:
                spawnAreaArray = new ENEMY_SPAWN_AREA[]
                {
                ENEMY_SPAWN_AREA.Free,
                };


                break;

            case EnemyNo.ZakoMove:
                spawnAreaArray = new ENEMY_SPAWN_AREA[]
                {
                    ENEMY_SPAWN_AREA.Free,
                };
                break;

            case EnemyNo.ZakoMoveHard:
                spawnAreaArray = new ENEMY_SPAWN_AREA[]
                {
                    ENEMY_SPAWN_AREA.Free,
                    ENEMY_SPAWN_AREA.PlayerPos
                };
                break;

            case EnemyNo.ZakoMoveFast:
                spawnAreaArray = new ENEMY_SPAWN_AREA[]
                {
                    ENEMY_SPAWN_AREA.Free,
                    ENEMY_SPAWN_AREA.RandomCorner,
                };
                break;

            case EnemyNo.Warm:
                spawnAreaArray = new ENEMY_SPAWN_AREA[]
                {
                    ENEMY_SPAWN_AREA.Free,
                };
                break;


            case EnemyNo.Rotater:
                spawnAreaArray = new ENEMY_SPAWN_AREA[]
                {
                ENEMY_SPAWN_AREA.Center,
                };


                break;

            case EnemyNo.Rocket:
                spawnAreaArray = new ENEMY_SPAWN_AREA[]
                {
                ENEMY_SPAWN_AREA.Free,
                ENEMY_SPAWN_AREA.RandomLine,
                };


                break;

            case EnemyNo.ZakoMoveAndStop:
                spawnAreaArray = new ENEMY_SPAWN_AREA[]
                {
                ENEMY_SPAWN_AREA.Free,
                ENEMY_SPAWN_AREA.PlayerPos,
                ENEMY_SPAWN_AREA.RandomLine,
                };


                break;

            case EnemyNo.ZakoFreeMove:
                spawnAreaArray = new ENEMY_SPAWN_AREA[]
                {
                ENEMY_SPAWN_AREA.Free,
                };


                break;

            case EnemyNo.LineMove:
                spawnAreaArray = new ENEMY_SPAWN_AREA[]
                {
                    ENEMY_SPAWN_AREA.LoopLine,
                };
                break;

            case EnemyNo.ComeEscape:
                spawnAreaArray = new ENEMY_SPAWN_AREA[]
                {
                    ENEMY_SPAWN_AREA.Free,
                    ENEMY_SPAWN_AREA.RandomLine,
                };
                break;

            case EnemyNo.RandomEnemy:
                spawnAreaArray = new ENEMY_SPAWN_AREA[]
                {
                ENEMY_SPAWN_AREA.Free,
                };


                break;
        }

        // Random.Range with ints excludes the upper bound, so each entry is equally likely.
        // ZakoMoveAndStop, for instance, picks each of its three areas a third of the time.
        // Listing an area twice would double its chance.
        ENEMY_SPAWN_AREA retValue = spawnAreaArray[Random.Range(0, spawnAreaArray.Length)];

        return retValue;
    }

}
