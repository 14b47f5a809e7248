/*
 * Builds the play scene in code under a parentless Main root that stays inactive until every field
 * is set. The player, a camera and background that follow it, the stage and wall objects, and a UI
 * canvas are created first, then handed to MainManager, MainBinder, StageMgr, BuffMgr and the
 * other managers through public fields or Set. Enemy sprites and effect particles are generated
 * per enum value, Stages builds the two stage lists, and FillResult assembles the result screen
 * before MainFlow is added.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static SceneList;

/// <summary>
/// Fills Scene_Main: the managers, the stage and player, the play-scene managers and panels, the
/// result, then MainFlow, whose start begins the stage intro.
/// </summary>
public static class SceneMain
{
    public static void Fill()
    {
        // Shared managers are built and awake before the Main root exists.
        AddManagers();

        GameObject root = Obj("Main", null);
        Transform world = root.transform;

        // The shield starts inactive under the player and is passed to MainManager.
        PlayerControler player = Add<PlayerControler>("Player", world);
        GameObject playerSprite = Obj("PlayerSprite", player.transform);
        GameObject shield = Obj("Shield", player.transform, false);

        Camera camera = Add<Camera>("MainCamera", world);
        // The camera starts at the same offset its FollowPos is given, z -10 from a player at the
        // origin.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        FollowPos cameraFollow = camera.gameObject.AddComponent<FollowPos>();
        Set(cameraFollow, "m_Target", player.transform);
        Set(cameraFollow, "m_Offset", new Vector3(0f, 0f, -10f));

        Image stageImage = Img("Stage", world);
        // The weapon template starts inactive under a Weapons object on the stage image; stage
        // bombs are parented to the stage too.
        GameObject weaponBase = Obj("WeaponBase", Obj("Weapons", stageImage.transform).transform, false);
        Transform stageBombs = Obj("StageBombs", stageImage.transform).transform;
        Transform wall = Obj("Wall", world).transform;
        ParticleSystem warpEffect = Add<ParticleSystem>("WarpEffect", world);
        Transform warpMask = Obj("WarpGroundMask", world, false).transform;

        BackGroundEffect backGround = Add<BackGroundEffect>("BackGroundEffect", world);
        // Image, particle system and FollowPos share the background object; the FollowPos gets a
        // target but no offset here.
        Set(backGround, "m_Image", backGround.gameObject.AddComponent<Image>());
        Set(backGround, "m_Particle", backGround.gameObject.AddComponent<ParticleSystem>());
        // Sprites load from BackGround/BackGround01 to 03 in that order.
        Set(backGround, "m_SpriteArray", new Sprite[] { Resources.Load<Sprite>("BackGround/BackGround01"), Resources.Load<Sprite>("BackGround/BackGround02"), Resources.Load<Sprite>("BackGround/BackGround03") });
        FollowPos backGroundFollow = backGround.gameObject.AddComponent<FollowPos>();
        Set(backGroundFollow, "m_Target", player.transform);

        // 画面のUI
        Transform canvas = Obj("Canvas", world).transform;
        Text zoneText = Txt("ZoneText", canvas);
        Text scoreText = Txt("ScoreText", canvas);
        Text bombText = Txt("BombText", canvas);
        // The money template is inactive and sits under a Money object in the world, not on the
        // canvas.
        GameObject moneyBase = Obj("MoneyBase", Obj("Money", world).transform, false);
        // The Text is added to the counter's own object and not assigned through Set.
        Add<TimeScaleCounter>("TimeScaleCounter", canvas).gameObject.AddComponent<Text>();
        Image bombSealed = Img("BombButtonSealed", canvas);
        // The sealed-bomb image starts disabled and is handed to BuffMgr below.
        bombSealed.enabled = false;
        TouchController leftStick = AddStick("LeftStick", canvas);
        TouchController rightStick = AddStick("RightStick", canvas);

        UiMainPlayerLog log = Add<UiMainPlayerLog>("UiMainPlayerLog", canvas);
        Set(log, "m_LogText", log.gameObject.AddComponent<Text>());

        MainManager manager = Add<MainManager>("MainManager", world);
        // m_SieldTranf is public and set directly; the text fields and money template go through
        // Set.
        manager.m_SieldTranf = shield.transform;
        Set(manager, "m_ScoreText", scoreText);
        Set(manager, "m_BombText", bombText);
        Set(manager, "m_MoneyBase", moneyBase);

        MainBinder binder = Add<MainBinder>("MainBinder", world);
        // MainBinder's fields are all public, so each reference is assigned directly.
        binder.m_ZoneText = zoneText;
        binder.m_MainCameraTransf = camera.transform;
        binder.m_PlayerTransf = player.transform;
        binder.m_PlayerSpriteObj = playerSprite;
        binder.m_StageObj = stageImage.gameObject;
        binder.m_WallObj = wall;
        binder.m_WarpEffect = warpEffect;
        binder.m_WarpGroundMaskTransf = warpMask;
        binder.m_BackGroundEffect = backGround;
        binder.m_BackGroundEffectFollow = backGroundFollow;

        StageMgr stage = Add<StageMgr>("StageMgr", world);
        Set(stage, "m_StageImage", stageImage);
        Set(stage, "m_WeaponBase", weaponBase);
        Set(stage, "m_StageBombParent", stageBombs);
        // Stages(0) uses palette numbers 0 to 3 and Stages(4) uses 4 to 7.
        Set(stage, "m_MaqulaStageArray", Stages(0));
        Set(stage, "m_FottunStageArray", Stages(4));

        EnemyMgr enemy = Add<EnemyMgr>("EnemyMgr", world);
        Set(enemy, "m_EnemyParent", Obj("Enemies", world).transform);
        // One entry per enemy value from 1 up to just below RandomEnemy, so value 0 and
        // RandomEnemy itself get none; if RandomEnemy were 6, five entries would cover values 1 to
        // 5.
        EnemySpriteData[] enemyData = new EnemySpriteData[(int)EnemyNo.RandomEnemy - 1];
        for (int i = 0; i < enemyData.Length; i++)
        {
            EnemyNo no = (EnemyNo)(i + 1);
            // Sprites load from Enemy/ by enum name; MaxNum is 1 for bosses and 10 for the rest.
            enemyData[i] = new EnemySpriteData { Type = no, Sprite = Resources.Load<Sprite>("Enemy/" + no), MaxNum = CommonDefine.IsBoss(no) ? 1 : 10 };
        }
        Set(enemy, "m_EnemySpriteDataArray", enemyData);

        EffectMgr effect = Add<EffectMgr>("EffectMgr", world);
        Array effects = Enum.GetValues(typeof(MAIN_EFFECT));
        ParticleSystem[] effectArray = new ParticleSystem[effects.Length];
        foreach (MAIN_EFFECT type in effects)
        {
            // Each effect is a particle object named after its enum value and stored at its
            // integer, which needs values running from zero without gaps.
            effectArray[(int)type] = Add<ParticleSystem>(type.ToString(), effect.transform);
        }
        Set(effect, "m_EffectArray", effectArray);

        BuffMgr buff = Add<BuffMgr>("BuffMgr", world);
        Set(buff, "m_BombButtonSealedImage", bombSealed);
        Add<MultiBattleMgr>("MultiBattleMgr", world);

        UiPause pause = Add<UiPause>("UiPause", canvas);
        // Pause, resurrection and tutorial each start with their panel inactive.
        Set(pause, "m_PanelObj", Obj("Panel", pause.transform, false));
        UiResurrection resurrection = Add<UiResurrection>("UiResurrection", canvas);
        Set(resurrection, "m_PanelObj", Obj("Panel", resurrection.transform, false));
        UiMainTutorial tutorial = Add<UiMainTutorial>("UiMainTutorial", canvas);
        Set(tutorial, "m_MainTutoObj", Obj("MainTuto", tutorial.transform, false));

        // The result screen gets the camera follower and both sticks.
        FillResult(canvas, cameraFollow, leftStick, rightStick);

        Add<MainFlow>("MainFlow", world);

        // Switching the root on wakes every component below at once, with all fields already set.
        root.SetActive(true);
    }

    //星系のステージ一覧（パレット番号をずらして色を変える）
    private static StageData[] Stages(int _paletteStart)
    {
        // Four stages per list, each taking the next palette number from the start.
        StageData[] stages = new StageData[4];
        for (int i = 0; i < stages.Length; i++)
        {
            // Player color hue is palette number over eight: with start 4, i 1 gives palette 5 and
            // hue 0.625, at saturation 0.6 and full value.
            stages[i] = new StageData { m_PaletteNo = _paletteStart + i, m_PlayerColor = Color.HSVToRGB((_paletteStart + i) / 8f, 0.6f, 1f) };
        }
        return stages;
    }

    private static TouchController AddStick(string _name, Transform _parent)
    {
        TouchController stick = Add<TouchController>(_name, _parent);
        // Each stick gets a CanvasGroup on its own object as m_CanvasGroup.
        Set(stick, "m_CanvasGroup", stick.gameObject.AddComponent<CanvasGroup>());
        return stick;
    }

    private static void FillResult(Transform _parent, FollowPos _cameraFollow, TouchController _left, TouchController _right)
    {
        UiResult ui = Add<UiResult>("UiResult", _parent);
        // The result panel starts inactive; its title, score and cash texts are handed over both
        // as transforms and as Text.
        GameObject panel = Obj("MainPanel", ui.transform, false);
        Set(ui, "m_MainPanel", panel);
        Set(ui, "m_Filter", Img("Filter", panel.transform));
        Text title = Txt("Title", panel.transform);
        Text score = Txt("Score", panel.transform);
        Text cash = Txt("Cash", panel.transform);
        Set(ui, "m_TitleTranf", title.transform);
        Set(ui, "m_ScoreTranf", score.transform);
        Set(ui, "m_CashTranf", cash.transform);
        Set(ui, "m_TitleText", title);
        Set(ui, "m_ScoreResultText", score);
        Set(ui, "m_MoneyResultText", cash);
        CanvasGroup buttons = Add<CanvasGroup>("Buttons", panel.transform);
        Set(ui, "m_ButtonCanvasGroup", buttons);
        GameObject ranking = Obj("RankingButton", buttons.transform);
        GameObject share = Obj("ShareButton", buttons.transform);
        Set(ui, "m_DeleteInBattleObjArray", new GameObject[] { ranking, share });
        Set(ui, "m_HighScoreTextTransf", Obj("HighScore", panel.transform, false).transform);
        Set(ui, "m_LetsUpgradeImageObj", Obj("LetsUpgrade", panel.transform, false));
        Set(ui, "m_CameraFollow", _cameraFollow);

        CanvasGroup expBar = Add<CanvasGroup>("ExpBar", panel.transform);
        // The exp bar starts invisible at alpha 0 with an empty fill.
        expBar.alpha = 0f;
        Set(ui, "m_ExpBarCanvasG", expBar);
        Image fill = Img("Fill", expBar.transform);
        fill.fillAmount = 0f;
        Set(ui, "m_ExpBarImage", fill);

        Transform unlock = Obj("UnlockNewShipPanel", panel.transform, false).transform;
        // The unlock panel is both inactive and at scale zero.
        unlock.localScale = Vector3.zero;
        Set(ui, "m_UnlockNewShipPanel", unlock);
        Set(ui, "m_ShipsBody", Resources.Load<Sprite>("Icon/ShipBody"));
        // Builds three rows of three ship images; row 1 creates Ship10, Ship11 and Ship12 and sets
        // m_NewShipImageArray01.
        for (int row = 0; row < 3; row++)
        {
            Image[] images = new Image[3];
            for (int col = 0; col < 3; col++)
            {
                images[col] = Img("Ship" + row + col, unlock);
            }
            Set(ui, "m_NewShipImageArray0" + row, images);
        }
        Set(ui, "m_NewShipsNameText", Txt("ShipName", unlock));

        GameObject winnerObj = Obj("WinnerExpRate", panel.transform, false);
        Set(ui, "m_WinnerExpRateObj", winnerObj);
        RainbowText rainbow = Add<RainbowText>("WinnerRating", panel.transform);
        // Disabled, so the score text keeps its color until RainbowText is enabled; then its hue
        // cycles.
        rainbow.enabled = false;
        Set(rainbow, "m_Text", score);
        Set(ui, "m_WinnerRainbowRating", rainbow);
        Set(ui, "m_LeftControler", _left);
        Set(ui, "m_RightControler", _right);
        Set(ui, "m_ChangeToPlayerColorImageArray", new Image[] { Img("PlayerColor", panel.transform) });
        // The title appears in both the title field and the player-color text list.
        Set(ui, "m_ChangeToPlayerColorTextArray", new Text[] { title });
    }
}
