// The start: loads the first scene and runs frames in real time until it is stopped, as the engine
// would.
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        SceneList.Register();
        SceneManager.LoadScene("Scene_GameStart");
        Stopwatch clock = Stopwatch.StartNew();
        double next = 0;
        while (true)
        {
            float frameTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            Engine.Step(frameTime);
            next += frameTime;
            int wait = (int)((next - clock.Elapsed.TotalSeconds) * 1000);
            if (wait > 0)
            {
                Thread.Sleep(wait);
            }
        }
    }
}
