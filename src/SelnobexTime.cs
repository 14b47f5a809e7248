/*
 * Sets Unity's time scale and returns frame time either ignoring it or scaled by it.
 */
using UnityEngine;

//時間管理クラス
public static class SelnobexTime
{
    public static void SetTimeScale(float _scale)
    {
        Time.timeScale = _scale;
    }

    //タイムスケールに関係ないフレーム時間
    public static float GetRealAddTime()
    {
        return Time.unscaledDeltaTime;
    }

    //タイムスケールがかかったフレーム時間（弾やバフの進み）
    public static float GetWorldSpeed()
    {
        return Time.deltaTime;
    }
}
