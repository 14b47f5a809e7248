/*
 * Runs the main scene's game flow as a singleton state machine. Start registers one state object
 * per State value, in enum order, initialises MainManager, then enters BattleWait for battles or
 * ChangingStage otherwise. Most states set the global time scale in Enter and Exit, so pause,
 * miss, result, tutorial and the warp freeze play while Gaming runs at speed. The ChangingStage
 * warp is a DOTween sequence that swaps the stage partway through its animation and then picks the
 * next state. Retry and quit both go through CheckAd, which may show an interstitial before
 * loading the stored next scene.
 */
using DG.Tweening;
using UnityEngine;

public class MainFlow : StateObjectBase<MainFlow, MainFlow.State>
{
	/// <summary>
	/// The single live instance, set in Awake.
	/// </summary>
	public static MainFlow I { get; private set; }

	/// <summary>
	/// Camera field of view captured when a stage change starts, so the warp zoom can ease back to
	/// it.
	/// </summary>
	private float			m_MainCameraSizeBase;
	/// <summary>
	/// True only between Gaming's Enter and Exit, and read through IsGaming.
	/// </summary>
	private bool			m_IsGaming;

	public enum State
	{
		None,
		Gaming,
		Miss,
		Result,
		ChangingStage,
		Pause,
		WcallResurrect,
		BattleWait,
		Tutorial,
	}

	private void Awake()
	{
		// A later copy destroys its whole GameObject and returns before it can replace I.
		if (I != null)
		{
			Destroy(gameObject);
			return;
		}

		I = this;
	}

	private void Start()
	{
		// Order follows the State enum from None to Tutorial, with StateMainResurrect in the
		// WcallResurrect slot.
		stateList.Add(new StateMainNone(this));
		stateList.Add(new StateMainGaming(this));
		stateList.Add(new StateMainMiss(this));
		stateList.Add(new StateMainResult(this));
		stateList.Add(new StateMainChangingStage(this));
		stateList.Add(new StateMainPause(this));
		stateList.Add(new StateMainResurrect(this));
		stateList.Add(new StateMainBattleWait(this));
		stateList.Add(new StateMainTutorial(this));

		stateMachine = new StateMachine<MainFlow>();

		// Main setup runs before the first ChangeState, so the first state starts after
		// MainManager is initialised.
		MainManager.I.InitMain();

		if (GameArchive.I.IsBattle)
		{
			ChangeState(State.BattleWait);
		}
		else
		{
			ChangeState(State.ChangingStage);
		}
	}

	public void PushPause()
	{
		// In battles only the pause UI opens, from Gaming or BattleWait, and the state and time
		// scale stay unchanged; otherwise pausing works only from Gaming and goes through the
		// Pause state.
		if (GameArchive.I.IsBattle)
		{
			if (!(IsCurrentState(State.Gaming) || IsCurrentState(State.BattleWait)))
				return;

			UiPause.I.OpenPause();
		}
		else
		{
			if (!IsCurrentState(State.Gaming))
				return;

			ChangeState(State.Pause);
		}
	}

	public void RcvRetry()
	{
		GameArchive.I.ResetGameTimer();
		m_NextScene = SCENE.Main;
		CheckAd();
	}

	public void RcvQuitMainGame()
	{
		if (GameArchive.I.IsBattle)
		{
			SelnobexTime.SetTimeScale(0);
			MultiBattleMgr.I.DisconectBattle();
		}
		GameArchive.I.ResetGameTimer();
		m_NextScene = SCENE.Dock;
		CheckAd();
	}

	/// <summary>
	/// Scene loaded by CheckAd or the ad callback; it is Dock unless RcvRetry set Main.
	/// </summary>
	private	SCENE	m_NextScene	= SCENE.Dock;

	private void CheckAd()
	{
		bool showAd = false;
		// An ad is due only without the no-ads flag and when the timer or the count has reached
		// its trigger; for example, a count at its trigger still shows one even if the timer is
		// below its own.
		if (!GameArchive.I.IsNoAds)
		{
			if (GameArchive.I.m_InterAdTimer >= CommonDefine.TriggerTimerShowAd)
				showAd = true;
			else if (GameArchive.I.m_InterAdCount >= CommonDefine.TriggerCountShowAd)
				showAd = true;
		}

		if (showAd)
		{
			// The scene change is deferred to RcvWatchedAd, which also resets both ad triggers.
			AdMobInterstitial.I.Show(RcvWatchedAd);
		}
		else
		{
			SceneSelecter.I.ChangeScene(m_NextScene, 1f);
		}
	}

	public void RcvWatchedAd()
	{
		// Both triggers restart from zero, so the next ad needs fresh time or a fresh count.
		GameArchive.I.m_InterAdCount = 0;
		GameArchive.I.m_InterAdTimer = 0;
		SceneSelecter.I.ChangeScene(m_NextScene, 1f);
	}

	#region state

	public class StateMainNone : State<MainFlow>
	{
		public StateMainNone(MainFlow owner) : base(owner)
		{
		}

		public override void Enter()
		{
		}

		public override void Execute()
		{
		}

		public override void Exit()
		{
		}
	}

	public bool IsGaming { get { return m_IsGaming; } }

	public class StateMainGaming : State<MainFlow>
	{
		public StateMainGaming(MainFlow owner) : base(owner)
		{
		}

		public override void Enter()
		{
			Owner.m_IsGaming = true;

			// Battles always run at speed 1, while single play uses the player's speed setting.
			if (GameArchive.I.IsBattle)
			{
				SelnobexTime.SetTimeScale(1);
			}
			else
			{
				SelnobexTime.SetTimeScale(GameArchive.I.CurrentGameSpeedSetting);
			}
		}

		public override void Execute()
		{
			// The main timer advances only while in Gaming.
			MainManager.I.UpdateTimer();
		}

		public override void Exit()
		{
			Owner.m_IsGaming = false;
		}
	}

	public class StateMainMiss : State<MainFlow>
	{
		public StateMainMiss(MainFlow owner) : base(owner)
		{
		}

		public override void Enter()
		{
			// Time is frozen for the whole miss, and Exit restores speed 1 rather than the speed
			// setting.
			SelnobexTime.SetTimeScale(0);
		}

		public override void Execute()
		{
		}

		public override void Exit()
		{
			SelnobexTime.SetTimeScale(1);
		}
	}

	public class StateMainResult : State<MainFlow>
	{
		public StateMainResult(MainFlow owner) : base(owner)
		{
		}

		public override void Enter()
		{
			// Freezes play and hands control to the result UI; Exit does not restore time.
			SelnobexTime.SetTimeScale(0);
			UiResult.I.ChangeState(UiResult.State.ResultIntro);
		}

		public override void Execute()
		{
		}

		public override void Exit()
		{
		}
	}

	public class StateMainChangingStage : State<MainFlow>
	{
		public StateMainChangingStage(MainFlow owner) : base(owner)
		{
		}

		public override void Enter()
		{
			// Time stays frozen throughout, so every tween below uses SetUpdate(true) to run on
			// unscaled time.
			SelnobexTime.SetTimeScale(0);

			//　ステージ切り替え開始
			if (GameArchive.I.IsModeVoyage)
			{
				MainBinder.I.m_ZoneText.text = "Take a Voyage";
			}
			else if (GameArchive.I.IsModeTowardsTerra)
			{
				MainBinder.I.m_ZoneText.text = "Towards Terra";
			}
			else
			{
				MainBinder.I.m_ZoneText.text = "Planet " + MainManager.I.CurrentStageNo;
			}
			SoundMgr.I.PlaySe(SeType.PrepareWarp);

			// Saved so that the zoom-in to 20 can be undone after the stage swap.
			Owner.m_MainCameraSizeBase = Camera.main.fieldOfView;

			// Timeline: about 0.5 s of camera move and zoom-in, the stage-swap callback, a 0.2 s
			// wait, a 2 s zoom-out while the wall, banner and player move, then the callback that
			// picks the next state.
			DOTween.Sequence()
				.SetId("ChangeStage")
				.SetUpdate(true)

				.Append(MainBinder.I.m_MainCameraTransf.DOMove(new Vector3(MainBinder.I.m_PlayerTransf.position.x, MainBinder.I.m_PlayerTransf.position.y, -10), 0.49f).SetEase(Ease.Linear).SetUpdate(true))
				.Join(Camera.main.DOFieldOfView(20, 0.5f).SetEase(Ease.InCubic).SetUpdate(true))
				.AppendCallback(() =>
				{
					SoundMgr.I.PlaySe(SeType.Warp);
					SoundMgr.I.PlaySe(SeType.Warp2);

					// Later stages clear money, enemies and stage bombs and start the score
					// update, while stage 1 in main mode calls SetSystem instead.
					if (MainManager.I.CurrentStageNo > 1)
					{
						MainManager.I.StartUpdateScore();
						MainManager.I.DeleteMoney();
						EnemyMgr.I.DisableAllEnemy();
						StageMgr.I.DisableStageBomb();
					}
					else if(GameArchive.I.IsModeMain)
					{
						// ステージ1の時か次に新たなプレイヤーになる
						StageMgr.I.SetSystem();
					}

					StageMgr.I.ChangeStageObj();

					MainBinder.I.m_StageObj.SetActive(false);

					if (GameArchive.I.IsModeMain && GameArchive.I.IsBattle == false)
					{
						MainBinder.I.m_BackGroundEffect.transform.position = Vector3.zero;
						if (GameArchive.I.IsModeMain)
							MainBinder.I.m_BackGroundEffect.ChangeSprite();
					}

					StageMgr.I.SetStage();

					// The offset is taken before the player moves to the origin, so the camera
					// keeps the same position relative to the player, with z forced to -10.
					Vector3 cameraOffset = MainBinder.I.m_MainCameraTransf.position - MainBinder.I.m_PlayerTransf.position;
					cameraOffset.z = -10;

					PlayerControler.I.gameObject.SetActive(false);
					MainBinder.I.m_PlayerTransf.position = Vector2.zero;
					PlayerControler.I.gameObject.SetActive(true);
					
					MainBinder.I.m_MainCameraTransf.position = cameraOffset;
					// The wall starts 600 units back and is pulled to z 0 during the zoom-out.
					MainBinder.I.m_WallObj.localPosition = new Vector3(0, 0, 600);

					MainBinder.I.m_WarpEffect.Play();

					MainBinder.I.m_BackGroundEffectFollow.m_IsFollow = false;

					MainBinder.I.m_WarpGroundMaskTransf.localScale = Vector3.one;
					MainBinder.I.m_WarpGroundMaskTransf.gameObject.SetActive(true);

				}) // ← ここでステージ切り替え
				.AppendInterval(0.2f)
				.Append(Camera.main.DOFieldOfView(Owner.m_MainCameraSizeBase, 2).SetEase(Ease.Linear).SetUpdate(true))
				.Join(MainBinder.I.m_ZoneText.rectTransform.DOAnchorPosY(110, 1).SetUpdate(true))
				.Join(MainBinder.I.m_WallObj.DOMoveZ(0, 2).SetUpdate(true).SetEase(Ease.Linear))
				.Join(MainBinder.I.m_PlayerTransf.DOMoveY(4, 1.2f).SetEase(Ease.OutQuart).SetUpdate(true).OnComplete(() =>
				{
					// The player rises to y 4 and drops back to 0, taking 2 s in all; the drop is
					// not part of the sequence.
					MainBinder.I.m_PlayerTransf.DOMoveY(0, 0.8f).SetEase(Ease.InQuart).SetUpdate(true);
				}))
				.AppendCallback(() =>
				{
					MainBinder.I.m_WarpGroundMaskTransf.DOScale(3, 0.3f).SetUpdate(true).OnComplete(() =>
					{
						MainBinder.I.m_WarpGroundMaskTransf.gameObject.SetActive(false);
					});

					MainBinder.I.m_BackGroundEffectFollow.m_IsFollow = true;
					MainBinder.I.m_ZoneText.rectTransform.DOAnchorPosY(-250, 1).SetUpdate(true);

					MainBinder.I.m_WarpEffect.Stop();
					MainBinder.I.m_StageObj.SetActive(true);

					// Stage 1 opens the tutorial until its flag is set and adds life for a new
					// pilot; later stages end in Result past the difficulty's last stage
					// (StarFighter battles excepted), or else resume Gaming.
					if (MainManager.I.CurrentStageNo == 1)
					{
						if (!LocalDataMgr.I.m_TutorialData.m_TutoMain)
						{
							Owner.ChangeState(State.Tutorial);
							UiMainTutorial.I.OpenPanel(UiMainTutorial.State.Main);
						}
						else
						{
							Owner.ChangeState(State.Gaming);
						}
						MainManager.I.AddLifeForNewPilot();
						if (GameArchive.I.IsModeMain)
							MainBinder.I.m_BackGroundEffect.m_CanEmit = true;
						MainManager.I.PlayRandomMusic();
						MainManager.I.UpdateStageRate();
					}
					else if (GameArchive.I.CurrentDifficulty == DIFFICULTY.SpaceTrucker && MainManager.I.CurrentStageNo > CommonDefine.EASY_END_STAGE)
					{
						Owner.ChangeState(State.Result);
					}
					else if (GameArchive.I.CurrentDifficulty == DIFFICULTY.StarFighter && MainManager.I.CurrentStageNo > CommonDefine.NORMAL_END_STAGE && !GameArchive.I.IsBattle)
					{
						Owner.ChangeState(State.Result);
					}
					else if(!MainFlow.I.IsCurrentState(MainFlow.State.Result))
					{
						Owner.ChangeState(State.Gaming);
						MainManager.I.PlayRandomMusic();
						MainManager.I.UpdateStageRate();
						if (GameArchive.I.IsBattle)
						{
							MultiBattleMgr.I.CheckOtherPlayerIn();
						}
					}
				});
		}

		public override void Execute()
		{
		}

		public override void Exit()
		{
			// Restores speed 1 as the warp hands over to the next state.
			SelnobexTime.SetTimeScale(1);
		}
	}

	public class StateMainPause : State<MainFlow>
	{
		public StateMainPause(MainFlow owner) : base(owner)
		{
		}

		public override void Enter()
		{
			// In battles time keeps running while the pause UI is open.
			if (!GameArchive.I.IsBattle)
			{
				SelnobexTime.SetTimeScale(0);
			}
			UiPause.I.OpenPause();
		}

		public override void Execute()
		{
		}

		public override void Exit()
		{
			// Leaving the pause always resumes at speed 1, not the speed setting.
			SelnobexTime.SetTimeScale(1);
		}
	}

	public class StateMainResurrect : State<MainFlow>
	{
		public StateMainResurrect(MainFlow owner) : base(owner)
		{
		}

		public override void Enter()
		{
			// Time stops at once, and the resurrection panel opens after one second of real time
			// because the delay ignores the time scale.
			SelnobexTime.SetTimeScale(0);
			DOVirtual.DelayedCall(1, () =>
			{
				UiResurrection.I.OpenPanel();
			}, true).SetUpdate(true);
		}

		public override void Execute()
		{
		}

		public override void Exit()
		{
		}
	}

	public class StateMainTutorial : State<MainFlow>
	{
		public StateMainTutorial(MainFlow owner) : base(owner)
		{
		}

		public override void Enter()
		{
			// Exit leaves the time scale at zero.
			SelnobexTime.SetTimeScale(0);
		}

		public override void Execute()
		{
		}

		public override void Exit()
		{
		}
	}

	public class StateMainBattleWait : State<MainFlow>
	{
		public StateMainBattleWait(MainFlow owner) : base(owner)
		{
		}

		public override void Enter()
		{
			// Battles wait here frozen, and Exit leaves time at zero for Gaming's Enter to set.
			SelnobexTime.SetTimeScale(0);
		}

		public override void Execute()
		{
		}

		public override void Exit()
		{
		}
	}
	#endregion
}
