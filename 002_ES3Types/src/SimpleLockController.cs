using TapticPlugin;
using UnityEngine;

/// <summary>
/// The crank lock: while the screen is held the crank turns _crankSpeed steps a second; the dial
/// (ProgressBarUiController) reads the turned steps and notifies each checkpoint the arrow reaches.
/// The lock opens once every checkpoint is passed.
/// </summary>
public class SimpleLockController : BaseLockController, IEventHandler
{
	public enum StageType
	{
		Success,
		Warning
	}

	[SerializeField]
	private float _crankSpeed;

	[SerializeField]
	private float _initialAngle;

	private bool _isCranking;
	private float _crankSteps;

	public override string CameraType => CameraTypes.OpenSimpleLockCamera;

	public override string LoseType => AnalyticsKeys.Levels.LevelFinishTypes.SimpleLockLose;

	public override TutorialType TutorialType => TutorialType.OpenSimpleLock;

	public new SimpleLockSettings Settings => (SimpleLockSettings)base.Settings;

	public float InitialAngle => _initialAngle;

	protected override void ShowLockScreen()
	{
		_isCranking = false;
		_crankSteps = 0f;
		EventsManager.Instance.Subscribe(EventKeys.GameDraggingStart, this);
		EventsManager.Instance.Subscribe(EventKeys.GameDraggingEnd, this);
		ScreensManager.Instance.ShowScreen<SimpleLockScreen>(new ProgressBarUiScreenShowInfo(this)
		{
			RootScreen = ScreensManager.Instance.GetScreen<SimpleLockScreen>()
		});
	}

	protected override void Update()
	{
		base.Update();
		if (IsPlaying && _isCranking)
			_crankSteps += _crankSpeed * Time.deltaTime;
	}

	/// <summary>
	/// Whole steps the crank turned since the last call; the rest is kept for the next.
	/// </summary>
	public float GetCrankPosition()
	{
		float steps = Mathf.Floor(_crankSteps);
		_crankSteps -= steps;
		return steps;
	}

	/// <summary>
	/// The next checkpoint is passed; the last one opens the lock.
	/// </summary>
	public void NotifyCheckpoint()
	{
		SimpleLockSettings.CheckPoint next = System.Array.Find(Settings.CheckPoints, x => !x.IsCheckpointPassed);
		if (next == null)
			return;

		next.IsCheckpointPassed = true;
		if (System.Array.TrueForAll(Settings.CheckPoints, x => x.IsCheckpointPassed))
		{
			TapticManager.Instance.Impact(TapticSettings.Instance.SimpleLockProgressComplete);
			EndGame(true);
		}
		else
		{
			TapticManager.Instance.Impact(TapticSettings.Instance.SimpleLockProgress);
		}
	}

	public void OnEvent(string eventKey, params object[] pars)
	{
		_isCranking = eventKey == EventKeys.GameDraggingStart;
	}

	protected override void EndGame(bool isOpenLock, bool isSkipped = false)
	{
		_isCranking = false;
		EventsManager.Instance.Unsubscribe(EventKeys.GameDraggingStart, this);
		EventsManager.Instance.Unsubscribe(EventKeys.GameDraggingEnd, this);
		base.EndGame(isOpenLock, isSkipped);
	}
}
