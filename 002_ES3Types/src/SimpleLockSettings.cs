using System;

/// <summary>
/// Settings of the simple (crank) lock: steps in one turn of the dial, the first checkpoint and the
/// checkpoints to pass, each WarningDelta steps after the one before.
/// </summary>
[Serializable]
public class SimpleLockSettings : BaseLockSettings
{
	[Serializable]
	public class CheckPoint
	{
		public SimpleLockController.StageType Stage;

		public float FullscreenDelta;

		public float WarningDelta;

		public bool IsCheckpointPassed;
	}

	public int MaxStep;

	public float RotationAtStart;

	public CheckPoint[] CheckPoints;
}
