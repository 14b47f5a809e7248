/*
 * Registers each scene name with Engine along with the method that builds it, and supplies the
 * building helpers SceneDock and SceneMain use through using static. Obj and Add make objects and
 * components, Txt and Img are Add shortcuts, Panel makes a closed panel, and Set fills a
 * serialized field by name. AddManagers builds the shared singletons every scene starts with.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene list: each scene's name and the code that fills it, as the editor's scenes would. A
/// scene's objects are made inactive, given their inspector values, then switched on together.
/// </summary>
public static class SceneList
{
    public static void Register()
    {
        Engine.RegisterScene("Scene_GameStart", FillGameStart);
        Engine.RegisterScene("Scene_Dock", SceneDock.Fill);
        Engine.RegisterScene("Scene_Main", SceneMain.Fill);
    }

    private static void FillGameStart()
    {
        // Managers come before GameStart, which Add switches on as soon as its component exists.
        AddManagers();
        Add<GameStart>("GameStart", null);
    }

    public static GameObject Obj(string _name, Transform _parent, bool _active = true)
    {
        // 親のないオブジェクトは中身を作り終えてから有効にする
        GameObject go = new GameObject(_name);
        // Obj("Dock", null) starts inactive, Obj("X", parent) active, and Obj("X", parent, false)
        // inactive.
        go.SetActive(_parent != null && _active);
        // Passing false keeps the new object's local position, rotation and scale as set rather
        // than adjusting them for the parent.
        go.transform.SetParent(_parent, false);
        return go;
    }

    public static T Add<T>(string _name, Transform _parent, bool _active = true) where T : Component
    {
        GameObject go = Obj(_name, _parent, _active);
        T component = go.AddComponent<T>();
        // A parentless active object wakes right here, before any later Set call, so managers
        // needing inspector values use Obj, AddComponent, Set, then SetActive by hand.
        if (_parent == null && _active)
        {
            go.SetActive(true);
        }
        return component;
    }

    public static Text Txt(string _name, Transform _parent)
    {
        return Add<Text>(_name, _parent);
    }

    public static Image Img(string _name, Transform _parent)
    {
        return Add<Image>(_name, _parent);
    }

    //インスペクタの値
    public static void Set(object _target, string _field, object _value)
    {
        // Fields are named by string, so each name must match the target's field exactly.
        Engine.SetField(_target, _field, _value);
    }

    //閉じた状態のパネル（拡大率0）
    public static Transform Panel(string _name, Transform _parent)
    {
        Transform panel = Obj(_name, _parent).transform;
        // Scale zero hides the panel and its children while keeping them active.
        panel.localScale = Vector3.zero;
        return panel;
    }

    /// <summary>
    /// The managers every scene holds; each sits on its own object, and duplicates destroy themselves.
    /// </summary>
    public static void AddManagers()
    {
        GameObject archiveObj = Obj("GameArchive", null);
        GameArchive archive = archiveObj.AddComponent<GameArchive>();
        // Sprites are stored at each enum value's integer, so the values must run from zero with
        // no gaps; each loads from Icon/Weapon/ plus the value's name.
        Array weapons = Enum.GetValues(typeof(WEAPON_TYPE));
        archive.m_WeaponSprite = new Sprite[weapons.Length];
        foreach (WEAPON_TYPE type in weapons)
        {
            archive.m_WeaponSprite[(int)type] = Resources.Load<Sprite>("Icon/Weapon/" + type);
        }
        // レア順
        archive.m_CardModuleColorArray = new Color[]
        {
            new Color(1f, 0.8f, 0.2f),
            new Color(0.7f, 0.4f, 1f),
            new Color(0.3f, 0.6f, 1f),
            new Color(0.8f, 0.8f, 0.8f),
        };
        // Eight palettes; SceneMain's stage palette numbers run 0 to 7, and PaletteButton reads
        // entries by number.
        archive.m_PaletteArray = new PaletteData[]
        {
            new PaletteData { m_MainColor = new Color(0.9f, 0.3f, 0.3f), m_SubColor = new Color(0.3f, 0.1f, 0.1f) },
            new PaletteData { m_MainColor = new Color(0.3f, 0.8f, 0.4f), m_SubColor = new Color(0.1f, 0.3f, 0.1f) },
            new PaletteData { m_MainColor = new Color(0.3f, 0.5f, 0.9f), m_SubColor = new Color(0.1f, 0.1f, 0.3f) },
            new PaletteData { m_MainColor = new Color(0.9f, 0.8f, 0.3f), m_SubColor = new Color(0.3f, 0.3f, 0.1f) },
            new PaletteData { m_MainColor = new Color(0.7f, 0.4f, 0.9f), m_SubColor = new Color(0.2f, 0.1f, 0.3f) },
            new PaletteData { m_MainColor = new Color(0.9f, 0.6f, 0.3f), m_SubColor = new Color(0.3f, 0.2f, 0.1f) },
            new PaletteData { m_MainColor = new Color(0.4f, 0.9f, 0.9f), m_SubColor = new Color(0.1f, 0.3f, 0.3f) },
            new PaletteData { m_MainColor = new Color(0.9f, 0.9f, 0.9f), m_SubColor = new Color(0.2f, 0.2f, 0.2f) },
        };
        // Activated only after its arrays are set, so GameArchive wakes with them in place.
        archiveObj.SetActive(true);

        Add<LocalDataMgr>("LocalDataMgr", null);

        GameObject selecterObj = Obj("SceneSelecter", null);
        SceneSelecter selecter = selecterObj.AddComponent<SceneSelecter>();
        // The fade group is a child of the selecter, so it survives scene loads along with it;
        // alpha 0 starts it clear.
        CanvasGroup fade = Add<CanvasGroup>("Fade", selecterObj.transform);
        fade.alpha = 0f;
        Set(selecter, "m_FadeGroup", fade);
        selecterObj.SetActive(true);

        Add<SoundMgr>("SoundMgr", null);
        Add<ModuleCardMaster>("ModuleCardMaster", null);

        GameObject dialogObj = Obj("CommonDialog", null);
        CommonDialog dialog = dialogObj.AddComponent<CommonDialog>();
        // The dialog panel starts inactive, with its Text inside it.
        GameObject dialogPanel = Obj("Panel", dialogObj.transform, false);
        Set(dialog, "m_PanelObj", dialogPanel);
        Set(dialog, "m_Text", Txt("Text", dialogPanel.transform));
        dialogObj.SetActive(true);
    }
}
