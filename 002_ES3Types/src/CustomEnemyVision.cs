/*
 * Vision that takes its cone angle and attack distance from the linked damage controller, and
 * turns that controller on and off whenever this component is enabled or disabled.
 */
using UnityEngine;

public class CustomEnemyVision : VisionBase
{
	[SerializeField]
	private AutoDamageController _damageController;

	protected override float FovAngle
	{
		get
		{
			return this._damageController.FovAngle;
		}
	}

	protected override float DistanceToAttack
	{
		get
		{
			return this._damageController.DistanceToAttack;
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
