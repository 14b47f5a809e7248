/*
 * On start in the game-start scene, picks the next scene: if the dock tutorial flag is false it
 * sets up a fixed main-mode run and loads Main, otherwise it loads Dock.
 */
using UnityEngine;

public class GameStart : MonoBehaviour
{
	private void Start()
	{
		// ゲーム開始シーンなら
		if(SceneSelecter.I.GetCurrentSceneData().name == "Scene_GameStart")
		{
			// チュートリアルをしていないなら
			if(LocalDataMgr.I.m_TutorialData.m_TutoDock == false)
			{
				// The archive settings are stored before the scene change is requested, so they
				// are already in place when it is issued.
				GameArchive.I.SetMode(MODE.Main);
				GameArchive.I.SetStarSystem(STAR_SYSTEM.Maqula);
				GameArchive.I.SetDifficulty(DIFFICULTY.SpaceTrucker);
				GameArchive.I.SetBattle(false);
				// メインシーンへ
				SceneSelecter.I.ChangeScene(SCENE.Main, 1f);
			}
			// チュートリアルが終わっているなら
			else
			{
				// ドックへ
				SceneSelecter.I.ChangeScene(SCENE.Dock, 1f);
			}
		}
	}
}
