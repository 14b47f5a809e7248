/*
 * Checks the numeric rules directly: clamping, duel rating changes, prices and unlock experience
 * that depend on the save, the ad bonus, and scene names.
 */
using Xunit;

public class RuleTests
{
    [Fact]
    public void ClampPassesCorrectsOrClamps()
    {
        Assert.Equal(5, SelnobexCheck.Clamp(5, 0, 10));
        // With the flag set, an out-of-range 12 is replaced by 3 instead of clamped to 10.
        Assert.Equal(3, SelnobexCheck.Clamp(12, 0, 10, true, 3));
        Assert.Equal(10, SelnobexCheck.Clamp(12, 0, 10));
        Assert.Equal(0, SelnobexCheck.Clamp(-1, 0, 10));
    }

    [Fact]
    public void RatingsMoveWithinTheirBounds()
    {
        // Beating a 200-higher rival gains 24, gains bottom out at 1 and top out at 200.
        Assert.Equal(24, CommonDefine.GetWinnerAddRate(1500, 1700));
        Assert.Equal(1, CommonDefine.GetWinnerAddRate(3000, 1000));
        Assert.Equal(200, CommonDefine.GetWinnerAddRate(0, 9000));
        // The mirror case loses 24, and these cases span -1 to -50.
        Assert.Equal(-24, CommonDefine.GetLoserAddRate(1700, 1500));
        Assert.Equal(-1, CommonDefine.GetLoserAddRate(1000, 3000));
        Assert.Equal(-50, CommonDefine.GetLoserAddRate(3000, 1000));
    }

    [Fact]
    public void SavedProgressSetsPricesAndUnlockSteps()
    {
        World.Start("Scene_GameStart");
        // Palettes cost 3000 at first and 30000 once 30 more are held.
        Assert.Equal(3000, CommonDefine.GetCostBuyPalette());
        for (int i = 0; i < 30; i++)
        {
            LocalDataMgr.I.m_HavePaletteData.m_HavePalette.Add(i);
        }
        // At the starting level, passing true gives 0 and the default gives 100, the threshold the
        // result screen meets.
        Assert.Equal(30000, CommonDefine.GetCostBuyPalette());

        Assert.Equal(0, CommonDefine.GetNextUnlockExp(true));
        Assert.Equal(100, CommonDefine.GetNextUnlockExp());
        LocalDataMgr.I.m_GameData.m_ShipUnlockLv = 0;
        Assert.Equal(0, CommonDefine.GetNextUnlockExp(true));
        // At level 3, passing true gives 400 and the default 900.
        LocalDataMgr.I.m_GameData.m_ShipUnlockLv = 3;
        Assert.Equal(400, CommonDefine.GetNextUnlockExp(true));
        Assert.Equal(900, CommonDefine.GetNextUnlockExp());
        // At level 26 there is no next unlock, so it returns -1.
        LocalDataMgr.I.m_GameData.m_ShipUnlockLv = 26;
        Assert.Equal(-1, CommonDefine.GetNextUnlockExp());

        // The bonus is 300 for 600, 1000 for 3000 and 1500 for 9000.
        Assert.Equal(300, CommonDefine.GetAdBonus(600));
        Assert.Equal(1000, CommonDefine.GetAdBonus(3000));
        Assert.Equal(1500, CommonDefine.GetAdBonus(9000));
    }

    [Fact]
    public void UnknownSceneFallsBackToAName()
    {
        Assert.Equal("Scene_Dock", CommonDefine.GetSceneString(SCENE.Dock));
        // NONE falls back to the start scene's name.
        Assert.Equal("Scene_GameStart", CommonDefine.GetSceneString(SCENE.NONE));
    }
}
