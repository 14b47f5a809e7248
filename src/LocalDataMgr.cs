/*
 * Reads all six records once, in the first instance's Awake, and keeps that instance across
 * scenes; later copies are destroyed before they load anything. Other code edits the public record
 * objects in place, then calls Save with the matching LOCAL_DATA value to write that one record
 * back.
 */
using UnityEngine;

/// <summary>
/// Holds the saved records; each is kept in PlayerPrefs as JSON under its LOCAL_DATA name.
/// </summary>
public class LocalDataMgr : MonoBehaviour
{
    public static LocalDataMgr I { get; private set; }

    public GameData m_GameData;
    public TutorialData m_TutorialData;
    public HavePaletteData m_HavePaletteData;
    public ModuleCardData m_ModuleCardData;
    public RankingData m_RankingData;
    public UpgradeData m_UpgradeData;

    private void Awake()
    {
        //多重起動の禁止
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
        DontDestroyOnLoad(gameObject);

        m_GameData = Load<GameData>(LOCAL_DATA.GameData);
        m_TutorialData = Load<TutorialData>(LOCAL_DATA.TutorialData);
        m_HavePaletteData = Load<HavePaletteData>(LOCAL_DATA.HavePaletteData);
        m_ModuleCardData = Load<ModuleCardData>(LOCAL_DATA.ModuleCardData);
        m_RankingData = Load<RankingData>(LOCAL_DATA.RankingData);
        m_UpgradeData = Load<UpgradeData>(LOCAL_DATA.UpgradeData);
    }

    //保存がなければ新規
    private T Load<T>(LOCAL_DATA _type) where T : new()
    {
        // The key is the enum name, so LOCAL_DATA.RankingData reads the string stored under
        // "RankingData". A missing or empty string yields a fresh object with its field defaults.
        string json = PlayerPrefs.GetString(_type.ToString(), string.Empty);
        if (string.IsNullOrEmpty(json))
        {
            return new T();
        }
        return JsonUtility.FromJson<T>(json);
    }

    public void Save(LOCAL_DATA _type)
    {
        object data = null;
        switch (_type)
        {
            case LOCAL_DATA.GameData:
                data = m_GameData;
                break;
            case LOCAL_DATA.TutorialData:
                data = m_TutorialData;
                break;
            case LOCAL_DATA.HavePaletteData:
                data = m_HavePaletteData;
                break;
            case LOCAL_DATA.ModuleCardData:
                data = m_ModuleCardData;
                break;
            case LOCAL_DATA.RankingData:
                data = m_RankingData;
                break;
            case LOCAL_DATA.UpgradeData:
                data = m_UpgradeData;
                break;
        }
        // Only sets the PlayerPrefs string. PlayerPrefs.Save is not called here, so the data
        // reaches disk when Unity flushes PlayerPrefs, such as on a normal quit.
        PlayerPrefs.SetString(_type.ToString(), JsonUtility.ToJson(data));
    }
}
