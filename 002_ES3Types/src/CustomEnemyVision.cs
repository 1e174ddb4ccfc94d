using UnityEngine;

/// <summary>
/// Vision whose damage controller runs only while this component is enabled.
/// </summary>
public class CustomEnemyVision : VisionBase
{
	[SerializeField]
	private AutoDamageController _damageController;

	protected override float FovAngle
	{
		get
		{
			// Returns zero for both the field of view and the attack distance.
			return default(float);
		}
	}

	protected override float DistanceToAttack
	{
		get
		{
			return default(float);
		}
	}

	private void OnEnable()
	{
		this._damageController.SwitchActivity(true);
	}

	private void OnDisable()
	{
		this._damageController.SwitchActivity(false);
	}
}
