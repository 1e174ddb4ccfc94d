/*
 * Links an enemy's vision to its auto-damage controller and shows an alert object while the
 * controller reports that it is targeting. Initialize sets up the vision with the parent
 * character's transform on the enemy team, passes that vision to the damage controller, subscribes
 * to its targeting switch and starts with the alert hidden. Dispose tears both down and
 * unsubscribes.
 */
using System;
using Obi;
using UnityEngine;

public class CustomEnemyVisionController : MonoBehaviour, IFullInititable, IInitable, IDisposable
{
	[SerializeField]
	private CustomEnemyVision _customEnemyVision;

	[SerializeField]
	private AutoDamageController _autoDamageController;

	[SerializeField]
	private GameObject _alertObject;

	public CustomEnemyVision CustomEnemyVision
	{
		get
		{
			return this._customEnemyVision;
		}
	}

	public void Initialize()
	{
		// Needs a CharacterBase on this object or a parent; with none, GetComponentInParent
		// returns null and reading ObjectTransform throws.
		this._customEnemyVision.Initialize(base.GetComponentInParent<CharacterBase>().ObjectTransform, CharacterTeam.Enemy);
		this._autoDamageController.Initialize(this._customEnemyVision);
		this._autoDamageController.OnSwitchTargeting += this.AutoDamageControllerOnOnSwitchTargeting;
		this.SetAlerted(false);
	}

	public void Dispose()
	{
		this._customEnemyVision.Dispose();
		this._autoDamageController.Dispose();
		this._autoDamageController.OnSwitchTargeting -= this.AutoDamageControllerOnOnSwitchTargeting;
	}

	private void SetAlerted(bool isAlert)
	{
		this._alertObject.SetActive(isAlert);
	}

	private void AutoDamageControllerOnOnSwitchTargeting(bool isTargeting)
	{
		this.SetAlerted(isTargeting);
	}
}
