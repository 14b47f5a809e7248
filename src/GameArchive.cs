using DG.Tweening;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class GameArchive : MonoBehaviour
{
    /// <summary>
    /// SetResolution overwrites this with 1920 for High quality or 1280 otherwise, so the
    /// serialized value only stands until that first call.
    /// </summary>
    [SerializeField] private int m_Width = 720;
    private REGION m_Region;
    /// <summary>
    /// Screen height divided by width, captured in Start. SetResolution multiplies the chosen width
    /// by it, so it depends on Start having set it first.
    /// </summary>
    private float m_Rate;
    public bool m_IsPleaseReview = false;
    public bool m_IsLogin = false;
    private REVIEW_STATE m_ReviewPanelState = REVIEW_STATE.Later;
    /// <summary>
    /// PlayerPrefs keys for the persisted settings. LoadPrefs reads each one and the matching
    /// change method writes it, so renaming a key leaves previously stored values unread.
    /// </summary>
    private string REVIEW_STATE_KEY = "NOW_REVIEW_STATE";
    private string TARGET_FPS_KEY = "TARGET_FPS";
    private string QUALITY_KEY = "QUALITY";
    private string m_PrefsKeyLanguageSetting = "LANGUAGE_KEY";
    private string RANDOM_SUPPORT_KEY = "RANDOM_SUPPORT";
    private string SHIP_TYPE_KEY = "SHIP_TYPE";
    private string EFFECT_SETTING = "EFFECT_SETTING";
    private string GAME_SPEED_KEY = "GAME_SPEED";
    private string PLAYER_NAME_KEY = "PLAYER_NAME_KEY";
    private string FIXTY_STICK = "FIXTY_STICK_KEY";
    private string SELECT_PALETTE_KEY = "SELECT_PALETTE";
    private string LOCK_ROOM_KEY = "LOCKED_ROOM";
    private string LEFT_STICK_X_KEY = " LEFT_STICK_X";
    private string LEFT_STICK_Y_KEY = " LEFT_STICK_Y";
    private string RIGHT_STICK_X_KEY = " RIGHT_STICK_X";
    private string RIGHT_STICK_Y_KEY = " RIGHT_STICK_Y";
    private string NO_ADS_KEY = "NO_ADS";
    private string DOUBLE_CASH = "DOUBLE_CASH";
    /// <summary>
    /// In-memory copies of persisted settings. These initializers only hold until LoadPrefs
    /// replaces them with the stored values or its own defaults.
    /// </summary>
    private FRAMERATE m_CurrentTargetFps = FRAMERATE.FPS_60;
    private QUALITY m_CurrentQuality = QUALITY.High;
    private RANDOM_SUPPORT m_CurrentSupport = RANDOM_SUPPORT.None;
    private SHIP_TYPE m_CurrentShipType = SHIP_TYPE.None;
    private float m_CurrentGameSpeed = 1.0f;

    [SerializeField] private string m_PlayerName;
    [SerializeField] private bool m_FixityStick = false;
    [SerializeField] private bool m_LockedRoom = false;
    private float m_LeftStickXPos;
    private float m_LeftStickYPos;
    private float m_RightStickXPos;
    private float m_RightStickYPos;
    /// <summary>
    /// Stick anchors are rebuilt by LoadPrefs from the four stick keys and replaced by
    /// ChangeStickPos.
    /// </summary>
    public Vector2 m_LeftStickAnchor = new Vector2(300, 350);
    public Vector2 m_RigntStickAnchor = new Vector2(-300, 350);
    private bool m_NoAds = false;
    private bool m_DoubleCash = false;

    /// <summary>
    /// -1 is the default both here and in LoadPrefs when no palette has been chosen.
    /// </summary>
    private int m_SelectPaletteNo = -1;
    public Sprite[] m_WeaponSprite;
    public Color[] m_CardModuleColorArray;

    /// <summary>
    /// Session choices set by the Set methods below. They are not written to PlayerPrefs, so each
    /// launch starts from their serialized values.
    /// </summary>
    [SerializeField]
    private MODE m_CurrentMode;
    [SerializeField]
    private TERRA_DISTANCE m_CurrentTerraDistance = TERRA_DISTANCE.Far;
    [SerializeField]
    private STAR_SYSTEM m_CurrentStarSystem = STAR_SYSTEM.Maqula;
    [SerializeField]
    private DIFFICULTY m_CurrentDifficulty = DIFFICULTY.StarFighter;
    [SerializeField]
    private bool m_IsBattle = false;

    /// <summary>
    /// Singleton instance, assigned once in Awake; the private setter means only this class can
    /// change it.
    /// </summary>
    public static GameArchive I
    {
        get; private set;
    }

    void Awake()
    {
        // A second copy, such as one in a scene loaded later, destroys its own GameObject and
        // returns, so the first instance and its loaded state stay in use.
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
        // Keeps the instance alive across scene loads, so its cached fields persist between
        // scenes.
        DontDestroyOnLoad(gameObject);
    }

    public REGION RegionCode
    {
        get
        {
            // Region is resolved lazily on first read and cached until ResetDontDestroyManager or
            // ChangeLanguageSetting changes m_Region.
            if (m_Region == REGION.NONE)
            {
                int getSetting = PlayerPrefs.GetInt(m_PrefsKeyLanguageSetting, -1);
                // The -1 default and any stored value of 0 or below count as no saved choice. The
                // system language then picks JAPANESE or OTHER, and the result is saved so later
                // launches read it back.
                if (getSetting <= 0)
                {
                    var isJapanese = Application.systemLanguage == SystemLanguage.Japanese;
                    if (isJapanese)
                        m_Region = REGION.JAPANESE;
                    else
                        m_Region = REGION.OTHER;

                    SaveLanguageSetting();
                }
                else
                {
                    // A saved positive value is cast straight to REGION without a range check.
                    m_Region = (REGION)getSetting;
                }
            }
            return m_Region;
        }
    }

    public DIFFICULTY CurrentDifficulty { get { return m_CurrentDifficulty; } }
    public SHIP_TYPE CurrentShipType { get { return m_CurrentShipType; } }

    /// <summary>
    /// The setter persists immediately; LoadPrefs reads the same key back with a default of 1.
    /// </summary>
    public REVIEW_STATE NowReviewState { get { return m_ReviewPanelState; } set { m_ReviewPanelState = value; PlayerPrefs.SetInt(REVIEW_STATE_KEY, (int)value); } }

    /// <summary>
    /// The two speeds that ChangeGameSpeed cycles through, together with 1.0.
    /// </summary>
    private float _slow = 0.9f;
    private float _fast = 1.2f;

    public bool VisibleEffect { get { return m_VisibleEffect; } }
    private bool m_VisibleEffect = true;
    public PaletteData[] m_PaletteArray = new PaletteData[0];
    public string m_OnlineVersion = string.Empty;
    public string PlayerName { get { return m_PlayerName; } }
    /// <summary>
    /// Reads RegionCode rather than m_Region, so the lazy load and the first-run save happen if
    /// needed.
    /// </summary>
    public bool RegionIsJapan()
    {
        if (RegionCode == REGION.JAPANESE)
            return true;

        return false;
    }

    // Use this for initialization
    void Start()
    {
        // Must run before LoadPrefs, because LoadPrefs calls SetResolution, which multiplies the
        // width by this ratio. For example, a screen 1080 wide and 2400 tall gives about 2.222,
        // and High quality then requests 1920 x 4266.
        m_Rate = (float)Screen.height / (float)Screen.width;
        DOTween.Init();
        LoadPrefs();
        RankingUtility.Auth();
    }

    public void LoadPrefs()
    {
        // The default of 1 is cast to FRAMERATE. Any stored value other than FPS_60 falls into the
        // 30 fps branch.
        m_CurrentTargetFps = (FRAMERATE)PlayerPrefs.GetInt(TARGET_FPS_KEY, 1);
        if (m_CurrentTargetFps == FRAMERATE.FPS_60)
        {
            Application.targetFrameRate = 60;
        }
        else
        {
            Application.targetFrameRate = 30;
        }

        // SetResolution reads QUALITY_KEY itself, so quality is loaded there rather than in the
        // list below.
        SetResolution();
        m_ReviewPanelState = (REVIEW_STATE)PlayerPrefs.GetInt(REVIEW_STATE_KEY, 1);
        m_CurrentSupport = (RANDOM_SUPPORT)PlayerPrefs.GetInt(RANDOM_SUPPORT_KEY, 0);
        m_CurrentShipType = (SHIP_TYPE)PlayerPrefs.GetInt(SHIP_TYPE_KEY, 0);
        // Booleans are stored as ints with 1 meaning true, so any other stored number reads as
        // false. Effects default to visible because their fallback is 1.
        m_LockedRoom = (PlayerPrefs.GetInt(LOCK_ROOM_KEY, 0) == 1);
        m_VisibleEffect = (PlayerPrefs.GetInt(EFFECT_SETTING, 1) == 1);
        m_CurrentGameSpeed = PlayerPrefs.GetFloat(GAME_SPEED_KEY, 1.0f);
        m_PlayerName = PlayerPrefs.GetString(PLAYER_NAME_KEY, "Player");
        m_FixityStick = (PlayerPrefs.GetInt(FIXTY_STICK, 0) == 1);
        m_SelectPaletteNo = PlayerPrefs.GetInt(SELECT_PALETTE_KEY, -1);
        // Stick positions fall back to the same numbers as the field initializers before both
        // anchors are rebuilt. A player who never moved the sticks therefore gets 300,350 and
        // -300,350.
        m_LeftStickXPos = PlayerPrefs.GetFloat(LEFT_STICK_X_KEY, 300);
        m_LeftStickYPos = PlayerPrefs.GetFloat(LEFT_STICK_Y_KEY, 350);
        m_RightStickXPos = PlayerPrefs.GetFloat(RIGHT_STICK_X_KEY, -300);
        m_RightStickYPos = PlayerPrefs.GetFloat(RIGHT_STICK_Y_KEY, 350);
        m_LeftStickAnchor = new Vector2(m_LeftStickXPos, m_LeftStickYPos);
        m_RigntStickAnchor = new Vector2(m_RightStickXPos, m_RightStickYPos);
        m_NoAds = (PlayerPrefs.GetInt(NO_ADS_KEY, 0) == 1);
        m_DoubleCash = (PlayerPrefs.GetInt(DOUBLE_CASH, 0) == 1);
    }

    /// <summary>
    /// Applies the saved quality as a fixed width and derives the height from m_Rate. It always
    /// requests full screen at 60 Hz.
    /// </summary>
    public void SetResolution()
    {
        var isFullScreen = true;
        var refreshRate = 60;
        // Quality is reloaded from PlayerPrefs on every call, so a ChangeQuality only resizes the
        // screen once this runs again.
        m_CurrentQuality = (QUALITY)PlayerPrefs.GetInt(QUALITY_KEY, 0);
        if (m_CurrentQuality == QUALITY.High)
        {
            m_Width = 1920;
        }
        else
        {
            m_Width = 1280;
        }
        var width = m_Width;
        // The height is truncated to int. With m_Rate 0.5625 (a 1920 x 1080 landscape screen) and
        // Low quality, 1280 gives 720.
        var height = (int)(m_Width * m_Rate);

        Screen.SetResolution(width, height, isFullScreen, refreshRate);
    }

    /// <summary>
    /// Clears only the cached region, so the next RegionCode read reloads it from PlayerPrefs; the
    /// other cached settings stay as they are.
    /// </summary>
    public void ResetDontDestroyManager() 
    {
        m_Region = REGION.NONE;
    }
    public void SetStarSystem(STAR_SYSTEM _system)
    {
        m_CurrentStarSystem = _system;
    }
    public void SetDifficulty(DIFFICULTY _diff)
    {
        m_CurrentDifficulty = _diff;
    }
    /// <summary>
    /// Unlike the other session setters, ship type is persisted, and LoadPrefs restores it.
    /// </summary>
    public void SetShipType(SHIP_TYPE _type)
    {
        m_CurrentShipType = _type;
        PlayerPrefs.SetInt(SHIP_TYPE_KEY, (int)m_CurrentShipType);
    }
   

    public void SetMode(MODE _mode)
    {
        m_CurrentMode = _mode;
    }

    public void SetTerraDistance(TERRA_DISTANCE _type)
    {
        m_CurrentTerraDistance = _type;
    }
    public void SetBattle(bool _battle)
    {
        m_IsBattle = _battle;
    }

    /// <summary>
    /// Toggles the flag and persists it as 1 or 0; FixedStick returns the new state afterwards.
    /// </summary>
    public void ChangeFixityStick()
    {
        m_FixityStick = !m_FixityStick;
        if (m_FixityStick)
        {
            PlayerPrefs.SetInt(FIXTY_STICK, 1);
        }
        else
        {
            PlayerPrefs.SetInt(FIXTY_STICK, 0);
        }
    }

    /// <summary>
    /// Updates both anchors at once and saves the four coordinates for LoadPrefs on the next
    /// launch. The values are stored as given, with no limits applied.
    /// </summary>
    public void ChangeStickPos(float _leftX, float _leftY, float _rightX, float _rightY)
    {
        m_LeftStickAnchor = new Vector2(_leftX, _leftY);
        m_RigntStickAnchor = new Vector2(_rightX, _rightY);
        PlayerPrefs.SetFloat(LEFT_STICK_X_KEY, _leftX);
        PlayerPrefs.SetFloat(LEFT_STICK_Y_KEY, _leftY);
        PlayerPrefs.SetFloat(RIGHT_STICK_X_KEY, _rightX);
        PlayerPrefs.SetFloat(RIGHT_STICK_Y_KEY, _rightY);

    }

    /// <summary>
    /// Stores the flag as 1 or 0 because LoadPrefs treats only 1 as locked.
    /// </summary>
    public void ChangeLockRoom(bool _lock)
    {
        int _lockNo = 0;
        if (_lock)
            _lockNo = 1;
        else
            _lockNo = 0;
        m_LockedRoom = _lock;
        PlayerPrefs.SetInt(LOCK_ROOM_KEY, _lockNo);
    }

    /// <summary>
    /// Any integer, including -1, is accepted and saved as is; CurrentSelectPalatte returns it.
    /// </summary>
    public void SetSelectPalette(int _paletteNo)
    {
        m_SelectPaletteNo = _paletteNo;
        PlayerPrefs.SetInt(SELECT_PALETTE_KEY, m_SelectPaletteNo);
    }
    /// <summary>
    /// Goes through RegionCode first so an unresolved region is loaded before toggling. JAPANESE
    /// becomes OTHER, anything else becomes JAPANESE, and the result is saved.
    /// </summary>
    public void ChangeLanguageSetting()
    {
        if (RegionCode == REGION.JAPANESE)
        {
            m_Region = REGION.OTHER;
        }
        else
        {
            m_Region = REGION.JAPANESE;
        }
        SaveLanguageSetting();
    }

    /// <summary>
    /// Cycles 1.0 to 1.2 to 0.9 and back to 1.0. A speed at or below 0.9 resets to 1.0, one at or
    /// above 1.2 drops to 0.9, and anything in between, such as 1.0 or a stored 1.1, jumps to 1.2.
    /// The new speed is saved at once.
    /// </summary>
    public void ChangeGameSpeed()
    {
        if (m_CurrentGameSpeed <= _slow)
        {
            m_CurrentGameSpeed = 1.0f;
        }
        else if (m_CurrentGameSpeed >= _fast)
        {
            m_CurrentGameSpeed = _slow;
        }
        else
        {
            m_CurrentGameSpeed = _fast;
        }
        PlayerPrefs.SetFloat(GAME_SPEED_KEY, m_CurrentGameSpeed);
    }

    /// <summary>
    /// Writes whatever m_Region currently holds, so callers must set it first.
    /// </summary>
    public void SaveLanguageSetting()
    {
        PlayerPrefs.SetInt(m_PrefsKeyLanguageSetting, (int)m_Region);
    }


    /// <summary>
    /// Adds _value, which may be negative, and clamps the total to [0, CASH_MAX] before saving.
    /// </summary>
    public void GetLostCash(int _value)
    {
        LocalDataMgr.I.m_GameData.m_Cash += _value;
        LocalDataMgr.I.m_GameData.m_Cash = Mathf.Clamp(LocalDataMgr.I.m_GameData.m_Cash, 0, CommonDefine.CASH_MAX);
        // Saves the GameData section here, so callers such as SellCard do not need to save cash
        // themselves.
        LocalDataMgr.I.Save(LOCAL_DATA.GameData);
    }

    /// <summary>
    /// Toggles between 60 and 30 and applies the frame rate immediately, then saves the new choice.
    /// </summary>
    public void ChangeFPS()
    {
        if (m_CurrentTargetFps == FRAMERATE.FPS_60)
        {
            Application.targetFrameRate = 30;
            m_CurrentTargetFps = FRAMERATE.FPS_30;
        }
        else
        {
            Application.targetFrameRate = 60;
            m_CurrentTargetFps = FRAMERATE.FPS_60;
        }
        PlayerPrefs.SetInt(TARGET_FPS_KEY, (int)m_CurrentTargetFps);
    }


    /// <summary>
    /// Only flips and saves the value. The screen is not resized until SetResolution runs and
    /// rereads QUALITY_KEY.
    /// </summary>
    public void ChangeQuality()
    {
        if (m_CurrentQuality == QUALITY.High)
        {
            m_CurrentQuality = QUALITY.Low;
        }
        else
        {
            m_CurrentQuality = QUALITY.High;
        }
        PlayerPrefs.SetInt(QUALITY_KEY, (int)m_CurrentQuality);

    }

    /// <summary>
    /// Persists the flag as 1 or 0; LoadPrefs defaults to visible when nothing is stored.
    /// </summary>
    public void ChangeEffectSetting()
    {
        m_VisibleEffect = !m_VisibleEffect;

        if (m_VisibleEffect)
        {
            PlayerPrefs.SetInt(EFFECT_SETTING, 1);
        }
        else
        {
            PlayerPrefs.SetInt(EFFECT_SETTING, 0);
        }
    }

    /// <summary>
    /// The name is stored without validation. LoadPrefs only falls back to Player when the key is
    /// absent, so an empty name stays empty.
    /// </summary>
    public void ChangedPlayerName(string _name)
    {
        m_PlayerName = _name;
        PlayerPrefs.SetString(PLAYER_NAME_KEY, _name);
    }

    /// <summary>
    /// The int is cast to RANDOM_SUPPORT without checking that it names a member, and the raw int
    /// is what gets saved.
    /// </summary>
    public void SetRandomSupport(int _no)
    {
        m_CurrentSupport = (RANDOM_SUPPORT)_no;
        PlayerPrefs.SetInt(RANDOM_SUPPORT_KEY, _no);
    }

    public FRAMERATE CurrentTargetFps { get { return m_CurrentTargetFps; } }
    public QUALITY CurrentQuality { get { return m_CurrentQuality; } }
    public bool IsBattle { get { return m_IsBattle; } }
    public STAR_SYSTEM CurrentStarSystem { get { return m_CurrentStarSystem; } }
    public RANDOM_SUPPORT CurrentSupport { get { return m_CurrentSupport; } }
    public MODE CurrentMode { get { return m_CurrentMode; } }
    /// <summary>
    /// Convenience checks on the session mode set by SetMode.
    /// </summary>
    public bool IsModeMain
    {
        get
        {
            return m_CurrentMode == MODE.Main;
        }
    }
    public bool IsModeVoyage
    {
        get
        {

            return m_CurrentMode == MODE.Voyage;
        }
    }

    public int CurrentSelectPalatte { get { return m_SelectPaletteNo; } }
    public bool IsModeTowardsTerra
    {
        get
        {
            return m_CurrentMode == MODE.TowardsTerra;
        }
    }
    public TERRA_DISTANCE CurrentTerraDistance { get { return m_CurrentTerraDistance; } }
    public float CurrentGameSpeedSetting { get { return m_CurrentGameSpeed; } }
    public bool FixedStick { get { return m_FixityStick; } }
    public bool LockRoom { get { return m_LockedRoom; } }
    public bool IsNoAds { get { return m_NoAds; } }
    public bool IsDoubleCash { get { return m_DoubleCash; } }

    /// <summary>
    /// Reads one upgrade level from LocalDataMgr.I.m_UpgradeData. _upgradeType picks the branch:
    /// Ship uses _upgradeShipType, Bomb uses _upgradeBombType, Weapon uses _weaponType plus
    /// _weaponElementNo, and Drone uses only _weaponElementNo. Parameters a branch does not use are
    /// ignored, and an unknown selector logs an error and leaves the result at 0. For example,
    /// (UPGRADE.Weapon, WEAPON_TYPE.Laser, 1) returns the laser's Value01Lv.
    /// </summary>
    public int GetUpgradeLv(UPGRADE _upgradeType, WEAPON_TYPE _weaponType, int _weaponElementNo, UPGRADE_SHIP _upgradeShipType = UPGRADE_SHIP.None, UPGRADE_BOMB _upgradeBombType = UPGRADE_BOMB.None)
    {
        //_weaponElementNo = 0:アピランス,1:value01,2:value02
        int _value = 0;
        switch (_upgradeType)
        {
            case UPGRADE.Ship:
                switch (_upgradeShipType)
                {
                    case UPGRADE_SHIP.Remain:
                        _value = LocalDataMgr.I.m_UpgradeData.RemainLv;
                        break;
                    case UPGRADE_SHIP.WeaponScaner:
                        _value = LocalDataMgr.I.m_UpgradeData.WeaponScanerLv;
                        break;
                    case UPGRADE_SHIP.Size:
                        _value = LocalDataMgr.I.m_UpgradeData.ShipSizeLv;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                break;
            case UPGRADE.Weapon:
                // Starts as a new UpgradeWeaponData, so an unlisted weapon type still has an
                // object to read after the error log.
                var _data = new UpgradeWeaponData();
                switch (_weaponType)
                {
                    case WEAPON_TYPE.SingleShot:
                        _data = LocalDataMgr.I.m_UpgradeData.m_SingleShotData;
                        break;
                    case WEAPON_TYPE.DubbleShot:
                        _data = LocalDataMgr.I.m_UpgradeData.m_DoubleShotData;
                        break;
                    case WEAPON_TYPE.Way3:
                        _data = LocalDataMgr.I.m_UpgradeData.m_Way3Data;
                        break;
                    case WEAPON_TYPE.Penetrate:
                        _data = LocalDataMgr.I.m_UpgradeData.m_PenetrateData;
                        break;
                    case WEAPON_TYPE.Laser:
                        _data = LocalDataMgr.I.m_UpgradeData.m_LaserData;
                        break;
                    case WEAPON_TYPE.ShotGun:
                        _data = LocalDataMgr.I.m_UpgradeData.m_ShotGunData;
                        break;
                    case WEAPON_TYPE.Mine:
                        _data = LocalDataMgr.I.m_UpgradeData.m_MineData;
                        break;
                    case WEAPON_TYPE.Spike:
                        _data = LocalDataMgr.I.m_UpgradeData.m_SpikeData;
                        break;
                    case WEAPON_TYPE.Engine:
                        // Engine reads the thruster data.
                        _data = LocalDataMgr.I.m_UpgradeData.m_ThrusterData;
                        break;
                    case WEAPON_TYPE.Missile:
                        _data = LocalDataMgr.I.m_UpgradeData.m_MissileData;
                        break;
                    case WEAPON_TYPE.BouncyShot:
                        _data = LocalDataMgr.I.m_UpgradeData.m_BouncyShotData;
                        break;
                    case WEAPON_TYPE.Armor:
                        _data = LocalDataMgr.I.m_UpgradeData.m_ArmorData;
                        break;
                    case WEAPON_TYPE.MiniFighter:
                        _data = LocalDataMgr.I.m_UpgradeData.m_MiniFighter;
                        break;
                    case WEAPON_TYPE.Cannon:
                        _data = LocalDataMgr.I.m_UpgradeData.m_Cannon;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                // Element 0 is the appearance-rate level; 1 and 2 are the two value levels.
                switch (_weaponElementNo)
                {
                    case 0:
                        _value = _data.AppearanceRateLv;
                        break;
                    case 1:
                        _value = _data.Value01Lv;
                        break;
                    case 2:
                        _value = _data.Value02Lv;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                break;
            case UPGRADE.Bomb:
                switch (_upgradeBombType)
                {
                    case UPGRADE_BOMB.Num:
                        _value = LocalDataMgr.I.m_UpgradeData.BombDamageLv;
                        break;
                    case UPGRADE_BOMB.Range:
                        _value = LocalDataMgr.I.m_UpgradeData.BombRangeLv;
                        break;
                    case UPGRADE_BOMB.Time:
                        _value = LocalDataMgr.I.m_UpgradeData.BombTimeLv;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                break;
            case UPGRADE.Drone:
                // Drone reuses _weaponElementNo: 0 is type, 1 effect and 2 slot.
                switch (_weaponElementNo)
                {
                    case 0:
                        _value = LocalDataMgr.I.m_UpgradeData.DroneType;
                        break;
                    case 1:
                        _value = LocalDataMgr.I.m_UpgradeData.DroneEffect;
                        break;
                    case 2:
                        _value = LocalDataMgr.I.m_UpgradeData.DroneSlot;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                break;
        }

        return _value;
    }


    /// <summary>
    /// Raises by one the level picked under the same selector rules as GetUpgradeLv, with no
    /// maximum checked here, then saves the whole UpgradeData section. An unknown selector logs an
    /// error and leaves stored levels unchanged, but the save still runs.
    /// </summary>
    public void UpgradeLv(UPGRADE _upgradeType, WEAPON_TYPE _weaponType, int _weaponElementNo, UPGRADE_SHIP _upgradeShipType = UPGRADE_SHIP.None, UPGRADE_BOMB _upgradeBombType = UPGRADE_BOMB.None)
    {
        switch (_upgradeType)
        {

            case UPGRADE.Ship:
                switch (_upgradeShipType)
                {
                    case UPGRADE_SHIP.Remain:
                        LocalDataMgr.I.m_UpgradeData.RemainLv++;
                        break;
                    case UPGRADE_SHIP.WeaponScaner:
                        LocalDataMgr.I.m_UpgradeData.WeaponScanerLv++;
                        break;
                    case UPGRADE_SHIP.Size:
                        LocalDataMgr.I.m_UpgradeData.ShipSizeLv++;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                break;
            case UPGRADE.Weapon:
                var _data = new UpgradeWeaponData();
                switch (_weaponType)
                {
                    case WEAPON_TYPE.SingleShot:
                        _data = LocalDataMgr.I.m_UpgradeData.m_SingleShotData;
                        break;
                    case WEAPON_TYPE.DubbleShot:
                        _data = LocalDataMgr.I.m_UpgradeData.m_DoubleShotData;
                        break;
                    case WEAPON_TYPE.Way3:
                        _data = LocalDataMgr.I.m_UpgradeData.m_Way3Data;
                        break;
                    case WEAPON_TYPE.Penetrate:
                        _data = LocalDataMgr.I.m_UpgradeData.m_PenetrateData;
                        break;
                    case WEAPON_TYPE.Laser:
                        _data = LocalDataMgr.I.m_UpgradeData.m_LaserData;
                        break;
                    case WEAPON_TYPE.ShotGun:
                        _data = LocalDataMgr.I.m_UpgradeData.m_ShotGunData;
                        break;
                    case WEAPON_TYPE.Mine:
                        _data = LocalDataMgr.I.m_UpgradeData.m_MineData;
                        break;
                    case WEAPON_TYPE.Spike:
                        _data = LocalDataMgr.I.m_UpgradeData.m_SpikeData;
                        break;
                    case WEAPON_TYPE.Engine:
                        _data = LocalDataMgr.I.m_UpgradeData.m_ThrusterData;
                        break;
                    case WEAPON_TYPE.Missile:
                        _data = LocalDataMgr.I.m_UpgradeData.m_MissileData;
                        break;
                    case WEAPON_TYPE.BouncyShot:
                        _data = LocalDataMgr.I.m_UpgradeData.m_BouncyShotData;
                        break;
                    case WEAPON_TYPE.Armor:
                        _data = LocalDataMgr.I.m_UpgradeData.m_ArmorData;
                        break;
                    case WEAPON_TYPE.MiniFighter:
                        _data = LocalDataMgr.I.m_UpgradeData.m_MiniFighter;
                        break;
                    case WEAPON_TYPE.Cannon:
                        _data = LocalDataMgr.I.m_UpgradeData.m_Cannon;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                switch (_weaponElementNo)
                {
                    case 0:
                        _data.AppearanceRateLv++;
                        break;
                    case 1:
                        _data.Value01Lv++;
                        break;
                    case 2:
                        _data.Value02Lv++;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                break;
            case UPGRADE.Bomb:
                switch (_upgradeBombType)
                {
                    case UPGRADE_BOMB.Num:
                        LocalDataMgr.I.m_UpgradeData.BombDamageLv++;
                        break;
                    case UPGRADE_BOMB.Range:
                        LocalDataMgr.I.m_UpgradeData.BombRangeLv++;
                        break;
                    case UPGRADE_BOMB.Time:
                        LocalDataMgr.I.m_UpgradeData.BombTimeLv++;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                break;
            case UPGRADE.Drone:
                switch (_weaponElementNo)
                {
                    case 0:
                        LocalDataMgr.I.m_UpgradeData.DroneType++;
                        break;
                    case 1:
                        LocalDataMgr.I.m_UpgradeData.DroneEffect++;
                        break;
                    case 2:
                        LocalDataMgr.I.m_UpgradeData.DroneSlot++;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                break;
        }
        LocalDataMgr.I.Save(LOCAL_DATA.UpgradeData);
    }


    /// <summary>
    /// Sets all three levels of one weapon back to 0 and saves. An unlisted weapon type logs an
    /// error, and only the local new object is zeroed before the save.
    /// </summary>
    public void ResetWedaponLv(WEAPON_TYPE _weaponType)
    {
        var _data = new UpgradeWeaponData();
        switch (_weaponType)
        {
            case WEAPON_TYPE.SingleShot:
                _data = LocalDataMgr.I.m_UpgradeData.m_SingleShotData;
                break;
            case WEAPON_TYPE.DubbleShot:
                _data = LocalDataMgr.I.m_UpgradeData.m_DoubleShotData;
                break;
            case WEAPON_TYPE.Way3:
                _data = LocalDataMgr.I.m_UpgradeData.m_Way3Data;
                break;
            case WEAPON_TYPE.Penetrate:
                _data = LocalDataMgr.I.m_UpgradeData.m_PenetrateData;
                break;
            case WEAPON_TYPE.Laser:
                _data = LocalDataMgr.I.m_UpgradeData.m_LaserData;
                break;
            case WEAPON_TYPE.ShotGun:
                _data = LocalDataMgr.I.m_UpgradeData.m_ShotGunData;
                break;
            case WEAPON_TYPE.Mine:
                _data = LocalDataMgr.I.m_UpgradeData.m_MineData;
                break;
            case WEAPON_TYPE.Spike:
                _data = LocalDataMgr.I.m_UpgradeData.m_SpikeData;
                break;
            case WEAPON_TYPE.Engine:
                _data = LocalDataMgr.I.m_UpgradeData.m_ThrusterData;
                break;
            case WEAPON_TYPE.Missile:
                _data = LocalDataMgr.I.m_UpgradeData.m_MissileData;
                break;
            case WEAPON_TYPE.BouncyShot:
                _data = LocalDataMgr.I.m_UpgradeData.m_BouncyShotData;
                break;
            case WEAPON_TYPE.Armor:
                _data = LocalDataMgr.I.m_UpgradeData.m_ArmorData;
                break;
            case WEAPON_TYPE.MiniFighter:
                _data = LocalDataMgr.I.m_UpgradeData.m_MiniFighter;
                break;
            case WEAPON_TYPE.Cannon:
                _data = LocalDataMgr.I.m_UpgradeData.m_Cannon;
                break;
            default:
                Debug.LogError("存在しないLvです");
                break;
        }
        _data.AppearanceRateLv = 0;
        _data.Value01Lv = 0;
        _data.Value02Lv = 0;

        LocalDataMgr.I.Save(LOCAL_DATA.UpgradeData);

    }

    /// <summary>
    /// Ad and play-time counters kept in memory only; ResetGameTimer moves m_GamingTimer into
    /// m_InterAdTimer.
    /// </summary>
    public int m_InterAdCount = 0;
    public float m_GamingTimer = 0.0f;
    public float m_InterAdTimer = 0.0f;


    /// <summary>
    /// Sets the flag and persists 1. No method in this class clears it, and LoadPrefs restores it
    /// on each launch.
    /// </summary>
    public void PurchaseNoAds()
    {
        m_NoAds = true;
        PlayerPrefs.SetInt(NO_ADS_KEY, 1);
    }

    public void PurchaseDoubleCash()
    {
        m_DoubleCash = true;
        PlayerPrefs.SetInt(DOUBLE_CASH, 1);
    }


    /// <summary>
    /// Converts the accumulated m_GamingTimer into speed-adjusted time by dividing it by the game
    /// speed: 60 at speed 1.2 gives 50, and at 0.9 about 66.7. That amount is added to
    /// m_InterAdTimer, and while no gift is held its whole-number part is added to the saved gift
    /// timer. m_GamingTimer is then zeroed, so each call consumes only the time since the last
    /// call.
    /// </summary>
    public void ResetGameTimer()
    {
        // Reads through I, which is this object on the instance that survived Awake.
        var _value = I.m_GamingTimer/m_CurrentGameSpeed;
        m_InterAdTimer += _value;

        if (!LocalDataMgr.I.m_GameData.m_HaveGift)
        {
            LocalDataMgr.I.m_GameData.m_GiftTimer += (int)_value;
            // The gift is earned only when the timer is strictly greater than NEED_GIFT_TIME. The
            // timer then restarts at 0, dropping any excess, and stops growing while m_HaveGift
            // stays true.
            if (LocalDataMgr.I.m_GameData.m_GiftTimer > CommonDefine.NEED_GIFT_TIME)
            {
                LocalDataMgr.I.m_GameData.m_HaveGift = true;
                LocalDataMgr.I.m_GameData.m_GiftTimer = 0;
            }
            // GameData is saved only in this branch; the inter-ad timer is never persisted.
            LocalDataMgr.I.Save(LOCAL_DATA.GameData);
        }

        m_GamingTimer = 0.0f;
    }

    //カード関係//
    private float m_CardRateSum;
    /// <summary>
    /// Per-effect weights from ModuleCardMaster, indexed by MODULE_CARD_EFFECT value, with
    /// m_CardRateSum as their total. Both are filled on the first GenerateModuleCard call and
    /// reused afterwards.
    /// </summary>
    private float[] m_CardRateArray;
    /// <summary>
    /// Linear search of owned cards by ListId; returns the first match, or null when no card has
    /// that id.
    /// </summary>
    public ModuleCard GetModuleCard(int _listNo)
    {
        for(int i = 0; i < LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard.Count; i++)
        {
            if (LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard[i].ListId == _listNo)
            {
                return LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard[i];
            }
        }

        return null;
    }
    /// <summary>
    /// Creates one random module card, adds it to the owned list and saves. It assigns the next
    /// ListId, picks an effect type by weight, picks a weapon for type 1, rolls an effect value
    /// inside the type's range using rarity bands, then marks the card new, inserts it, sorts the
    /// list and saves.
    /// </summary>
    public ModuleCard GenerateModuleCard()
    {
        // The weight table is built lazily and is rebuilt only while the running total is still 0.
        if (m_CardRateSum ==0)
        {
            int _typeLength = Enum.GetValues(typeof(MODULE_CARD_EFFECT)).Length;
            m_CardRateArray = new float[_typeLength];
            for (int i = 0; i < _typeLength; i++)
            {
                float _ratePoint = ModuleCardMaster.I.GetModuleParam(i).FindRatePoint;
                m_CardRateSum += _ratePoint;
                m_CardRateArray[i] = _ratePoint;
            }
        }


        ModuleCard _data = new ModuleCard();
        //リストNoを加算
        LocalDataMgr.I.m_ModuleCardData.LastListId++;
        // LastListId is incremented before use and nothing here decrements it, so ids stay
        // distinct even after cards are sold.
        _data.ListId = LocalDataMgr.I.m_ModuleCardData.LastListId;
        //サイコロを振う
        //カードの種類決定
        int _typeNo = 1;
        // Weighted pick: a float in [0, m_CardRateSum] is compared with running totals that start
        // at index 1, so index 0 is never chosen directly. For weights [2, 5, 3] the total is 10:
        // a roll of 4 is within 5 at index 1, a roll of 7 is within 8 at index 2, and a roll above
        // 8 matches nothing and keeps the default type 1.
        var _typeSum = UnityEngine.Random.Range(0.0f, m_CardRateSum);
        var _typeRate = 0.0f;
        for (int i = 1; i < m_CardRateArray.Length; i++)
        {
            _typeRate += m_CardRateArray[i];
            if (_typeSum <= _typeRate)
            {
                _typeNo = i;
                break;
            }
        }

        _data.ModuleCardTypeNo = _typeNo;

        int _weaponNo = 0;
        // Only effect type 1 carries a weapon. Random.Range with ints excludes its upper bound, so
        // the weapon number runs from 1 to the enum count minus 1, re-rolled while it lands on
        // Engine or BouncyShot. Every other type keeps WeaponNo 0.
        if (_typeNo == 1)
        {
            var _weaponLength = Enum.GetValues(typeof(WEAPON_TYPE)).Length;
            do
            {
                _weaponNo = UnityEngine.Random.Range(1, _weaponLength);
            } while(_weaponNo == (int)WEAPON_TYPE.Engine|| _weaponNo == (int)WEAPON_TYPE.BouncyShot);
        }
        _data.WeaponNo = _weaponNo;

        //効果
        ModuleParam _param = ModuleCardMaster.I.GetModuleParam(_data.ModuleCardTypeNo);
       var _minValue = _param.MinEffectValue;
       var _maxValue = _param.MaxEffectValue;
      // Count of values from min to max inclusive; for example, 1 to 12 gives 12. A count of 1 or
      // less skips the rarity roll and uses the maximum.
      var _length = (_maxValue - _minValue + 1);//ランク数発生に必要な最大値
       if (_length<=1)
        {
            _data.ModuleCardEffectValue = _maxValue;
        }
        else
        {

            //レア度六分割（ドロップ確率に反映）値をここで出しちゃう
            var _rateList = CommonDefine.ModuleCardValueFromSeparateNum(_length);
            var _sum = 0;
            var _rare = 0;
            // A float in [0, 100] walks the cumulative rate list to pick a band index _rare. A
            // roll beyond the list's total keeps band 0.
            var _dice = UnityEngine.Random.Range(0.0f, 100.0f);
            for (int i = 0; i < _rateList.Length; i++)
            {
                _sum += _rateList[i];
                if (_dice <= _sum)
                {
                    _rare = i;
                    break;
                }
            }
            // Band width: with min 1, max 12 and six rate entries it is 2. Band 0 then yields 12
            // minus a roll in [0, 2), band 2 yields 8 minus such a roll, and the last band (5)
            // draws between 1 and 12 − 2 × 5 = 2. Band 0 holds the largest values, and the last
            // band covers everything down to the minimum.
            var _interval = (_maxValue - _minValue + 1) / _rateList.Length;

            if (_rare >= _rateList.Length - 1)
            {
                _data.ModuleCardEffectValue = UnityEngine.Random.Range(_minValue, _maxValue - _interval * (_rare));
            }
            else
            {
                _data.ModuleCardEffectValue = (_maxValue - _interval * (_rare)) - UnityEngine.Random.Range(0, _interval);
            }


            // The clamp keeps the result inside the type's range whatever the band arithmetic
            // produced.
            _data.ModuleCardEffectValue = Mathf.Clamp(_data.ModuleCardEffectValue, _minValue, _maxValue);
        }


        _data.IsNew = true;
        LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard.Add(_data);

        // The owned list is re-sorted with ModuleCard.CompareAsc after each insert, so a card's
        // position is not its insertion order; look cards up by ListId.
        LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard.Sort(ModuleCard.CompareAsc);

        LocalDataMgr.I.Save(LOCAL_DATA.ModuleCardData);

        return _data;
    }


    /// <summary>
    /// Clears the new flag on every card with the given ListId and saves after each match. An
    /// unknown id changes nothing and saves nothing.
    /// </summary>
    public void DelNewCard(int _listNo)
    {
        for (int i = 0; i < LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard.Count; i++)
        {
            if (_listNo == LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard[i].ListId)
            {
                LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard[i].IsNew = false;
                LocalDataMgr.I.Save(LOCAL_DATA.ModuleCardData);
            }
        }
    }

    /// <summary>
    /// Adds or removes a ListId in the equipped list and saves. Adding is refused with an error log
    /// once the list holds CAN_EQUIP_MODULE_CARD entries, and nothing is saved in that case; an id
    /// already present is not checked for. Removing takes out one occurrence and does nothing when
    /// the id is absent.
    /// </summary>
    public void SetModuleCard(int _listNo, bool _set = true)
    {
        if (_set)
        {
            if (LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList.Count >= CommonDefine.CAN_EQUIP_MODULE_CARD)
            {
                Debug.LogError("装備枠が足りません");
                return;
            }
            LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList.Add(_listNo);
        }
        else
        {

            LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList.Remove(_listNo);
        }
        LocalDataMgr.I.Save(LOCAL_DATA.ModuleCardData);

    }


    /// <summary>
    /// Follows the same rules as SetModuleCard, applied to the separate active list, which has its
    /// own capacity of CAN_EQUIP_MODULE_CARD.
    /// </summary>
    public void SetActiveModuleCard(int _listNo, bool _set = true)
    {
        if (_set)
        {
            if (LocalDataMgr.I.m_ModuleCardData.m_SettingActiveModuleList.Count >= CommonDefine.CAN_EQUIP_MODULE_CARD)
            {
                Debug.LogError("装備枠が足りません");
                return;
            }
            LocalDataMgr.I.m_ModuleCardData.m_SettingActiveModuleList.Add(_listNo);
        }
        else
        {

            LocalDataMgr.I.m_ModuleCardData.m_SettingActiveModuleList.Remove(_listNo);
        }
        LocalDataMgr.I.Save(LOCAL_DATA.ModuleCardData);
    }

    /// <summary>
    /// Removes the card from the owned list and unequips it from both the equipped and active
    /// lists. It credits MODULE_CARD_SELL_VALUE through GetLostCash, which saves GameData, and then
    /// saves ModuleCardData. Cash is credited even when no owned card has that id.
    /// </summary>
    public void SellCard(int _listNo)
    {
        for (int i = 0; i < LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard.Count; i++)
        {
            if (_listNo == LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard[i].ListId)
            {
                LocalDataMgr.I.m_ModuleCardData.m_HaveModuleCard.RemoveAt(i);
            }
        }

        if (LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList.Contains(_listNo))
        {
            LocalDataMgr.I.m_ModuleCardData.m_SettingModuleList.Remove(_listNo);
        }
        
        if (LocalDataMgr.I.m_ModuleCardData.m_SettingActiveModuleList.Contains(_listNo))
        {
            LocalDataMgr.I.m_ModuleCardData.m_SettingActiveModuleList.Remove(_listNo);
        }

        GameArchive.I.GetLostCash(CommonDefine.MODULE_CARD_SELL_VALUE);
        LocalDataMgr.I.Save(LOCAL_DATA.ModuleCardData);

    }
    /// <summary>
    /// Maps a type's FindRatePoint to one of four colours: up to 1 uses entry 0, up to 3 entry 1,
    /// up to 10 entry 2, and anything above 10 entry 3. For example, a weight of 5 gives entry 2,
    /// so m_CardModuleColorArray needs at least four entries.
    /// </summary>
    public Color GetRareColor(int _moduleCardTypeNo)
    {
        Color _color = Color.white;
        var _module = ModuleCardMaster.I.GetModuleParam(_moduleCardTypeNo);
        if (_module.FindRatePoint <= 1)
        {
            _color = m_CardModuleColorArray[0];
        }
        else if (_module.FindRatePoint <= 3)
        {
            _color = m_CardModuleColorArray[1];
        }
        else if (_module.FindRatePoint <= 10)
        {
            _color = m_CardModuleColorArray[2];
        }
        else
        {
            _color = m_CardModuleColorArray[3];
        }
        return _color;
    }
}
