// 共通の列挙型

public enum SCENE { NONE, GameStart, Dock, Main }

public enum MODE { Main, Voyage, TowardsTerra }

public enum STAR_SYSTEM { Maqula, Fottun }

public enum DIFFICULTY { SpaceTrucker, StarFighter, GaracticAce }

// 0 が短い方
public enum TERRA_DISTANCE { Near, Far }

// 保存値 0 以下は未設定
public enum REGION { NONE, JAPANESE, OTHER }

public enum FRAMERATE { FPS_30, FPS_60 }

public enum QUALITY { High, Low }

public enum REVIEW_STATE { Later = 1 }

/// <summary>
/// Compared against GameArchive.I.CurrentSupport in MainManager. AddNumBomb adds one starting bomb,
/// and AddShipRemain adds one extra life for each new pilot.
/// </summary>
public enum RANDOM_SUPPORT
{
    None,
    AddRateCash,
    AddWeaponPower,
    AddNumWeapon,
    AddNumBomb,
    AddShipRemain,
    LongShield,
    Penetrate,
    SameWeapon,
    OverDrive,
    SuperDrone,
}

// 自機の種類
public enum SHIP_TYPE
{
    None,
    Single,
    SingleVirtical,
    SingleHorizon,
    Double,
    Bomber,
    Defender,
    God,
    Laser,
    Penetrate,
    PingPong,
    Rapid,
    Rocketer,
    ShotGuner,
    Spiker,
    Wider,
    HappyTrigger,
    Ace,
    Gatekeeper,
    Killer,
    Dice,
    Senpai,
    Hurricane,
    Phalanx,
    Bullet,
    BullHorn,
    BearClaw,
}

// 艦の兵器配置の数値
public enum WEAPON_TYPE
{
    /// <summary>
    /// These values are the cell numbers in the ship grids from CommonDefine.GetWeaponArray. They
    /// are also the indexes into MainManager's bullet tables, which hold one entry for each value
    /// from 0 to 14.
    /// </summary>
    None = 0,
    SingleShot = 1,
    DubbleShot = 2,
    Laser = 3,
    Engine = 4,
    Penetrate = 5,
    ShotGun = 6,
    Way3 = 7,
    Spike = 8,
    Mine = 9,
    Missile = 10,
    BouncyShot = 11,
    Armor = 12,
    MiniFighter = 13,
    Cannon = 14,
}

// モジュールカードの効果（パッシブの後にアクティブ）
public enum MODULE_CARD_EFFECT
{
    /// <summary>
    /// Values run without gaps from 0, because ModuleCardMaster sizes its array by the member count
    /// and indexes it by value. ModuleCard.ModuleCardTypeNo stores these values as plain ints.
    /// </summary>
    None = 0,
    OneWeaponDamageRate = 1,
    AllWeaponDamageRate,
    WeaponScanerAddRate,
    BombAdd,
    BombRangeAddRate,
    BombTimeAddRate,
    DropCashAddRate,
    ExpGetAddRate,
    WeaponAddSlot,
    WeaponHpAdd,
    AddDrone,
    AddStockRate,
    CounterEnemy,
    DamageOrBomb,
    DamageOrHp,
    LifeOrBomb,
    LowEnemy,
    RaiseEnemy,
    SpeedUpRate,
    NoBlind,
    SealBomb,
    SealEnemy,
    SendBackEnemy,
    SendBoss,
    StockEnemy,
    SpeedDown,
    SpeedUp,
    BreakWeapon,
    RepairWeapon,
    SpawnWeapon,
    Muteki,
    HeavyWeapon,
    WeakWeapon,
    GiftCash,
    StealBomb,
    SendRotater,
    SendMesRival,
    SendMesNice,
}

// 敵機の種類
public enum EnemyNo
{
    /// <summary>
    /// Also keys EnemyMgr's pools. A type with no configured pool spawns nothing.
    /// </summary>
    None,
    Zako,
    ZakoMove,
    ZakoMoveHard,
    ZakoMoveFast,
    Warm,
    Rotater,
    Rocket,
    ZakoMoveAndStop,
    ZakoFreeMove,
    ComeEscape,
    LineMove,
    MiniRotater,
    BounceSpeeder,
    ZakoAround,
    RocketTargetCenter,
    BossCircle,
    BossSquare,
    CoverKiller,
    Pirate,
    BugSpawner,
    Tsundere,
    /// <summary>
    /// MainManager.GetRandomEnemyStock draws from Zako up to, but not including, this member, so
    /// any member after it is never drawn.
    /// </summary>
    RandomEnemy,
}

public enum DRONE_TYPE { ShotGun, Laser, Orbit, Spoke, Sonic, Stallion, Broad, Triple, Rocket, NO5_PENETRATE }

public enum ENEMY_SPAWN_AREA { Free, PlayerPos, RandomCorner, Center, RandomLine, LoopLine }

public enum WALL_DURABILITY { Soft, Middle, MostHard }

public enum SeType
{
    None,
    ActivateBomb,
    Alarm,
    AlarmDanger,
    AlarmSignal,
    Button_Act,
    Button_Cancel,
    Button_NoAct,
    BuyUpgrade,
    HitCannon,
    OpenPanel,
    PrepareWarp,
    Rescue,
    Result01,
    Result02,
    Result03,
    SetBomb,
    SetWeaponMech,
    SetWeaponPowerUp,
    Warp,
    Warp2,
}

// Stage 系は PlayRandomMusic の選曲
public enum BgmType { Result, Stage01, Stage02, Stage03 }

/// <summary>
/// Each value indexes EffectMgr's particle array.
/// </summary>
public enum MAIN_EFFECT { HitSingleShot }

public enum ACHIEVEMENT
{
    VoyageScore300000,
    VoyageScore500000,
    Rescue100Human,
    SurviveScore500000,
    SurviveScore1000000,
    SurviveScore2000000,
    SurvivePlanet15,
    SurvivePlanet20,
    SurvivePlanet25,
    Hunt25BigWarship,
}

public enum BUFF_TYPE { AllWeaponAttack, CounterEnemy, MoveSpeed, Muteki, SealedUseBomb, SealedUseEnemyButton }

public enum BUFF_DEBUFF { Buff, Debuff }

/// <summary>
/// Lose is 0, the field default, and InitMain resets each run to Lose.
/// </summary>
public enum BATTLE_RESULT { Lose, Win }

/// <summary>
/// Member names are the PlayerPrefs keys, so renaming one makes that record load as new.
/// </summary>
public enum LOCAL_DATA { GameData, TutorialData, HavePaletteData, ModuleCardData, RankingData, UpgradeData }

/// <summary>
/// UPGRADE, UPGRADE_SHIP and UPGRADE_BOMB are passed together to GameArchive.I.GetUpgradeLv to pick
/// one upgrade level. None fills the slots that do not apply.
/// </summary>
public enum UPGRADE { Ship, Weapon, Bomb, Drone }

public enum UPGRADE_SHIP { None, Remain, WeaponScaner, Size }

public enum UPGRADE_BOMB { None, Num, Range, Time }

public enum PLAYER_BULLET { }
