/*
 * Checks solo play: active cards through BuffMgr, buffs and debuffs, and bullets built by hand.
 * Play starts from the dock with the given ship, loads Scene_Main and waits 2.8 s into Gaming.
 * Shot builds a bullet on an inactive GameObject and lets the test fill private fields through
 * Engine.SetField. Only then does it activate the object, so Unity's activation callbacks already
 * see those fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests
{
    /// <summary>A solo run of the given ship, played into Gaming at time scale 1.</summary>
    private static void Play(SHIP_TYPE ship = SHIP_TYPE.None)
    {
        World.StartAtDock();
        GameArchive.I.SetShipType(ship);
        World.Load("Scene_Main");
        World.Seconds(2.8f);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Gaming));
    }

    /// <summary>
    /// Reads the private log text so each card's message can be compared whole.
    /// </summary>
    private static string Log { get { return World.Get<Text>(UiMainPlayerLog.I, "m_LogText").text; } }

    /// <summary>
    /// Counts the direct children whose own activeSelf is true.
    /// </summary>
    private static int Active(Transform parent)
    {
        int count = 0;
        foreach (Transform child in parent)
        {
            if (child.gameObject.activeSelf) count++;
        }
        return count;
    }

    [Fact]
    public void ActiveCardsActInSoloPlay()
    {
        // SpawnWeapon 2 leaves two active children under m_WeaponBase's parent.
        Play(SHIP_TYPE.Double);
        BuffMgr.I.UseActiveCard(MODULE_CARD_EFFECT.SpawnWeapon, 2);
        Assert.Equal(2, Active(World.Get<GameObject>(StageMgr.I, "m_WeaponBase").transform.parent));
        Assert.Equal("Found Weapon!", Log);

        // Two weapons broken to durability 0; RepairWeapon 1 restores one of them.
        MainManager.I.DestroyRandomWeapon(2);
        Assert.Equal(2, MainManager.I.m_WeaponDurabilityList.FindAll(d => d == 0).Count);
        BuffMgr.I.UseActiveCard(MODULE_CARD_EFFECT.RepairWeapon, 1);
        Assert.Single(MainManager.I.m_WeaponDurabilityList.FindAll(d => d == 0));

        // Muteki makes the player invincible and shows the shield.
        BuffMgr.I.UseActiveCard(MODULE_CARD_EFFECT.Muteki, 3);
        Assert.True(MainManager.I.m_PlayerMuteki);
        Assert.True(MainManager.I.m_SieldTranf.gameObject.activeSelf);

        // Two HeavyWeapon 30 cards don't stack: the rate is 1.3, not 1.6.
        BuffMgr.I.UseActiveCard(MODULE_CARD_EFFECT.HeavyWeapon, 30);
        BuffMgr.I.UseActiveCard(MODULE_CARD_EFFECT.HeavyWeapon, 30);
        Assert.Equal(1.3f, BuffMgr.I.m_BuffAllWeaponAttackRate, 3);
        Assert.Equal("Heavy Attack!", Log);
        // After switching the language setting, the SpeedUp message is logged in Japanese; SpeedUp
        // 20 sets move speed to 1.2.
        GameArchive.I.ChangeLanguageSetting();
        BuffMgr.I.UseActiveCard(MODULE_CARD_EFFECT.SpeedUp, 20);
        Assert.Equal(1.2f, BuffMgr.I.m_BuffMoveSpeed, 3);
        Assert.Equal("スピードアップ！", Log);

        // 対戦用やパッシブのカードは何もしない
        BuffMgr.I.UseActiveCard(MODULE_CARD_EFFECT.StockEnemy, 2);
        // The duel-only StockEnemy adds no enemy stock, and the passive AllWeaponDamageRate leaves
        // the attack rate at 1.3.
        BuffMgr.I.UseActiveCard(MODULE_CARD_EFFECT.AllWeaponDamageRate, 50);
        Assert.Empty(MainManager.I.m_EnemyStock);
        Assert.Equal(1.3f, BuffMgr.I.m_BuffAllWeaponAttackRate, 3);

        // After 3.1 s the Muteki of value 3 has ended, while the attack buff still holds.
        World.Seconds(3.1f);
        Assert.False(MainManager.I.m_PlayerMuteki);
        Assert.False(MainManager.I.m_SieldTranf.gameObject.activeSelf);
        Assert.Equal(1.3f, BuffMgr.I.m_BuffAllWeaponAttackRate, 3);

        // 止まっている間は進まない
        MainFlow.I.PushPause();
        // Twenty seconds paused leave the buffs untouched; 12 s of play then return both rates to
        // 1.
        World.Seconds(20f);
        Assert.Equal(1.3f, BuffMgr.I.m_BuffAllWeaponAttackRate, 3);
        UiPause.I.ClosePanel();
        World.Seconds(12f);
        Assert.Equal(1f, BuffMgr.I.m_BuffAllWeaponAttackRate);
        Assert.Equal(1f, BuffMgr.I.m_BuffMoveSpeed);
    }

    [Fact]
    public void ABuffAndADebuffOfOneKindReplaceEachOtherAndCureEndsDebuffs()
    {
        Play();
        // A MoveSpeed debuff of 20 sets speed to 0.8; a SpeedUp 30 replaces it, giving 1.3 rather
        // than a combined value.
        BuffMgr.I.GetBuff(BUFF_TYPE.MoveSpeed, BUFF_DEBUFF.Debuff, 20, 15f);
        Assert.Equal(0.8f, BuffMgr.I.m_BuffMoveSpeed, 3);
        BuffMgr.I.UseActiveCard(MODULE_CARD_EFFECT.SpeedUp, 30);
        Assert.Equal(1.3f, BuffMgr.I.m_BuffMoveSpeed, 3);

        // The attack debuff and the bomb seal are added; the seal also shows the sealed image on
        // the bomb button.
        BuffMgr.I.GetBuff(BUFF_TYPE.AllWeaponAttack, BUFF_DEBUFF.Debuff, 10, 15f);
        BuffMgr.I.GetBuff(BUFF_TYPE.SealedUseBomb, BUFF_DEBUFF.Debuff, 0, 15f);
        Assert.True(BuffMgr.I.m_BuffSealedUseBomb);
        Assert.True(World.Get<Image>(BuffMgr.I, "m_BombButtonSealedImage").enabled);
        // CureDebuff lifts both debuffs and hides the sealed image, but leaves the speed buff at
        // 1.3.
        BuffMgr.I.CureDebuff();
        Assert.Equal(1f, BuffMgr.I.m_BuffAllWeaponAttackRate);
        Assert.False(BuffMgr.I.m_BuffSealedUseBomb);
        Assert.False(World.Get<Image>(BuffMgr.I, "m_BombButtonSealedImage").enabled);
        Assert.Equal(1.3f, BuffMgr.I.m_BuffMoveSpeed, 3);
    }

    /// <summary>
    /// Builds a bullet of type T at the given position, turned angleZ degrees about z.
    /// </summary>
    private static T Shot<T>(string name, Vector3 position, float angleZ, System.Action<T> fill) where T : Component
    {
        GameObject go = new GameObject(name);
        // Kept inactive while position, rotation and fields are set, so the component starts with
        // all of them in place.
        go.SetActive(false);
        go.transform.position = position;
        go.transform.rotation = Quaternion.Euler(0f, 0f, angleZ);
        T bullet = go.AddComponent<T>();
        fill(bullet);
        go.SetActive(true);
        return bullet;
    }

    [Fact]
    public void ABulletFliesUpItsAxisAndVanishesFarFromThePlayer()
    {
        Play();
        Bullet bullet = Shot<Bullet>("Bullet", Vector3.zero, 0f, b =>
        {
            // Sets the private weapon type and transform reference that a hand-built bullet would
            // otherwise lack.
            Engine.SetField(b, "m_Type", WEAPON_TYPE.SingleShot);
            Engine.SetField(b, "m_Transf", b.transform);
        });
        // With rotation 0 it moves up the y axis: about 10 units in 0.5 s, which is 20 per second,
        // with no sideways drift.
        World.Seconds(0.5f);
        Assert.Equal(10f, bullet.transform.position.y, 0);
        Assert.Equal(0f, bullet.transform.position.x, 3);
        // By 2.1 s from the origin the bullet has gone far enough to be deactivated.
        World.Seconds(1.6f);
        Assert.False(bullet.gameObject.activeSelf);
    }

    [Fact]
    public void ABouncyBulletTurnsAtTheStageBoundsUntilItsRicochetsRunOut()
    {
        Play();
        // Rotation -90 turns the up axis to +x, so it starts at x 19 flying right.
        Bullet bullet = Shot<Bullet>("Bouncy", new Vector3(19f, 0f, 0f), -90f, b =>
        {
            Engine.SetField(b, "m_Type", WEAPON_TYPE.BouncyShot);
            Engine.SetField(b, "m_Transf", b.transform);
        });
        // At speed 20 it would pass x 23 in 0.2 s without turning, so being below 20 shows it
        // bounced.
        World.Seconds(0.2f);
        Assert.True(bullet.transform.position.x < 20f);
        Assert.Equal(20f, World.Get<float>(bullet, "m_MoveSpeed"));
        // Speed rises to 25 after more bounces, and the bullet is still alive.
        World.Seconds(2.2f);
        Assert.Equal(25f, World.Get<float>(bullet, "m_MoveSpeed"));
        Assert.True(bullet.gameObject.activeSelf);
        // Once its ricochets run out it is deactivated, and the SingleShot hit effect plays.
        World.Seconds(2f);
        Assert.False(bullet.gameObject.activeSelf);
        Assert.True(World.Get<ParticleSystem[]>(EffectMgr.I, "m_EffectArray")[(int)MAIN_EFFECT.HitSingleShot].isPlaying);
    }

    [Fact]
    public void ACannonShellExplodesOnItsFirstContactAndAMineArmsThenExplodes()
    {
        Play();
        // The cannon gets a Rigidbody2D, sprite, colliders and effect before it is activated.
        BulletCannon cannon = Shot<BulletCannon>("Cannon", Vector3.zero, 0f, c =>
        {
            c.gameObject.AddComponent<Rigidbody2D>();
            Engine.SetField(c, "m_SpriteObj", new GameObject("Sprite"));
            Engine.SetField(c, "m_TriggerColl", c.gameObject.AddComponent<Collider2D>());
            Engine.SetField(c, "m_BombEffect", c.gameObject.AddComponent<ParticleSystem>());
            Engine.SetField(c, "m_AttackColl", c.gameObject.AddComponent<Collider2D>());
        });
        World.Seconds(0.5f);
        float y = cannon.transform.position.y;
        Assert.True(y > 5f);
        // The second contact, with a null collider like the first, changes nothing further.
        cannon.OnTriggerEnter2D(null);
        cannon.OnTriggerEnter2D(null);
        World.Seconds(0.5f);
        // After contact the shell stays put, plays its blast, turns the attack collider on and the
        // trigger off.
        Assert.Equal(y, cannon.transform.position.y, 3);
        Assert.True(World.Get<ParticleSystem>(cannon, "m_BombEffect").isPlaying);
        Assert.True(World.Get<Collider2D>(cannon, "m_AttackColl").enabled);
        Assert.False(World.Get<Collider2D>(cannon, "m_TriggerColl").enabled);
        // It is deactivated by 1.1 s after contact.
        World.Seconds(0.6f);
        Assert.False(cannon.gameObject.activeSelf);

        BulletMine mine = Shot<BulletMine>("Mine", Vector3.zero, 0f, m =>
        {
            Engine.SetField(m, "m_AttackColl", m.gameObject.AddComponent<Collider2D>());
            Engine.SetField(m, "m_PrepareEffect", m.gameObject.AddComponent<ParticleSystem>());
            Engine.SetField(m, "m_BombEffect", new GameObject("Bomb").AddComponent<ParticleSystem>());
            Engine.SetField(m, "m_SpriteObj", new GameObject("Sprite"));
        });
        Collider2D attack = World.Get<Collider2D>(mine, "m_AttackColl");
        // The mine arms at about 1 s: its attack collider is off at 0.9 s and on at 1.1 s,
        // together with the blast.
        World.Seconds(0.9f);
        Assert.False(attack.enabled);
        World.Seconds(0.2f);
        Assert.True(attack.enabled);
        Assert.True(World.Get<ParticleSystem>(mine, "m_BombEffect").isPlaying);
        // One second later the mine is gone and its attack collider is off again.
        World.Seconds(1f);
        Assert.False(mine.gameObject.activeSelf);
        Assert.False(attack.enabled);
    }
}
