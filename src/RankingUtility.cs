/*
 * Signs the local user into the platform's social service, reports achievement progress and saved
 * high scores only while authenticated, and opens the leaderboard screen.
 */
using UnityEngine;

//ランキングと実績
public static class RankingUtility
{
    public static void Auth()
    {
        Social.localUser.Authenticate(success =>
        {
            // The outcome is stored in GameArchive, but the report methods check
            // Social.localUser.authenticated themselves.
            GameArchive.I.m_IsLogin = success;
        });
    }

    //割合を百分率で報告する
    public static void ReportProgress(ACHIEVEMENT _achievement, float _rate)
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }
        // The rate is a fraction, so 0.45 is sent as 45.0; the achievement ID is the enum value's
        // name.
        Social.ReportProgress(_achievement.ToString(), _rate * 100.0, null);
    }

    //保存済みの最高記録を各リーダーボードへ
    public static void ReportScore()
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }
        RankingData data = LocalDataMgr.I.m_RankingData;
        Social.ReportScore(data.NewHighscore, "NewHighscore", null);
        Social.ReportScore(data.NewHighscoreFottun, "NewHighscoreFottun", null);
        Social.ReportScore(data.NewSurvivePlanet, "NewSurvivePlanet", null);
        Social.ReportScore(data.NewSurvivePlanetFottun, "NewSurvivePlanetFottun", null);
        Social.ReportScore(data.NewHighYoyageScore, "NewHighYoyageScore", null);
        // Times are sent as integers in hundredths, truncated: 12.345 becomes 1234.
        Social.ReportScore((long)(data.NewTerraHighScoreTime * 100), "NewTerraHighScoreTime", null);
        Social.ReportScore((long)(data.NewTerraLongHighScoreTime * 100), "NewTerraLongHighScoreTime", null);
        Social.ReportScore(data.m_DuelRating, "DuelRating", null);
    }

    public static void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }
}
