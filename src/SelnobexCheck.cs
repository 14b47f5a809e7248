//値チェッククラス
public static class SelnobexCheck
{
    //intのClampを自分用に改変したもの
    //値が範囲外だとエラー文が吐かれる
    //_doCorrectがONの場合範囲外なら_correctValueを返す
    public static int Clamp(int _value,int _min, int _max, bool _doCorrect = false, int _correctValue=0)
    {
        int result = _value;
        // Both bounds are inclusive, so with min 0 and max 10 the values 0 and 10 pass unchanged
        // and log nothing.
        if (_value<_min||_value>_max)
        {
            UnityEngine.Debug.LogError("値が範囲外です：" + _value);
            if (_doCorrect)
            {
                result = _correctValue;
            }
            else
            {
                // Otherwise the value snaps to the nearest bound, so 15 with range 0 to 10 returns
                // 10.
                result = UnityEngine.Mathf.Clamp(result, _min, _max);
            }
        }
        return result;
    }
}
