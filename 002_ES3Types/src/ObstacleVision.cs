/*
 * Vision on an obstacle that, while it holds an obstacle, searches each frame for the first
 * opposing-team character inside its distance and cone. On a find it records the target and its
 * team, colours the vision, switches the obstacle's collider parent off and raises
 * OnSwitchTargeting. After a delay it releases the obstacle's destructible pieces, tagged with the
 * target's tag. Any character kill, Dispose or destruction runs StopAttack. StopAttack may restore
 * and drop the obstacle, and it always resets the found flag and the team.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Obi;
using Unity.Linq;
using UnityEngine;

public class ObstacleVision : VisionBase, IDisposable
{
	[SerializeField]
	private float _distanceToAttack;

	[SerializeField]
	private float _fovAngle;

	[SerializeField]
	private float _delayAfterTargeting;

	/// <summary>
	/// The obstacle this vision acts on; StopAttack sets it to null when an attack ends, after
	/// which Update does no more targeting.
	/// </summary>
	[SerializeField]
	private Transform _currentObstacle;

	private Coroutine _coroutineAfterTargeting;

	/// <summary>
	/// Team of the current target, None when there is no target; StopAttack counts the remaining
	/// characters of this team.
	/// </summary>
	private CharacterTeam _enemyTeam;

	/// <summary>
	/// Set once a target is found, so Update stops searching until StopAttack clears it.
	/// </summary>
	private bool _isFoundTarget;

	private CharacterBase _targetCharacter;

	public event Action<CharacterBase, bool> OnSwitchTargeting;

	protected override float FovAngle
	{
		get
		{
			return this._fovAngle;
		}
	}

	protected override float DistanceToAttack
	{
		get
		{
			return this._distanceToAttack;
		}
	}

	protected override void Start()
	{
		base.Start();
		// The kill event is static, so OnDestroy removes the handler again.
		CharactersComponent.OnCharacterKilled += this.CharacterBaseOnOnCharacterKilled;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		CharactersComponent.OnCharacterKilled -= this.CharacterBaseOnOnCharacterKilled;
		this.StopAttack();
	}

	protected override void Update()
	{
		base.Update();
		if (this._currentObstacle == null)
		{
			return;
		}
		if (!this._isFoundTarget)
		{
			CharacterBase target = this.FindTarget();
			if (target != null)
			{
				this.Targeting(target);
			}
		}
		// Debug lines only, drawn for viewing; they play no part in targeting.
		Vector3 position = base.transform.position;
		Vector3 attackEnd = position + base.transform.right * this._distanceToAttack;
		Debug.DrawLine(position, attackEnd, Color.cyan);
		Vector3 edgeEnd = position + new Vector3(-this._distanceToAttack, Mathf.Tan(Mathf.PI / (180f / this._fovAngle)) * 0f, 0f);
		Debug.DrawLine(position, edgeEnd, Color.cyan);
		Vector3 oppositeEdgeEnd = position + new Vector3(-this._distanceToAttack, Mathf.Tan(Mathf.PI / (180f / (-this._fovAngle))) * 0f, 0f);
		Debug.DrawLine(position, oppositeEdgeEnd, Color.cyan);
		Debug.DrawLine(edgeEnd, oppositeEdgeEnd, Color.cyan);
	}

	public void Dispose()
	{
		this.StopAttack();
	}

	private void StopAttack()
	{
		if (this._currentObstacle != null)
		{
			// The attack ends when the target's team has no members left outside the ignore list
			// and neither the player nor the hostage prefab is set, or when the target is gone, or
			// when it has changed team.
			if (((from x in CharactersComponent.CharactersList
			where x != null && x.CharacterTeam == this._enemyTeam
			select x).Count((CharacterBase x) => !this._ignoreAliveCharacters.Any((Transform t) => x.ObjectTransform == t)) == 0 && CharactersComponent.PlayerPrefab == null && CharactersComponent.HostagePrefab == null) || this._targetCharacter == null || this._targetCharacter.CharacterTeam != this._enemyTeam)
			{
				using (IEnumerator<DestructibleObject> enumerator = (from x in this._currentObstacle.GetComponentsInChildren<DestructibleObject>()
				where !x.IsNull()
				select x).GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						DestructibleObject destructibleObject = enumerator.Current;
						// Pieces are stopped and untagged only when the target itself is gone;
						// otherwise they are left as they are.
						if (this._targetCharacter == null)
						{
							destructibleObject.StopObject();
							destructibleObject.SetDestructionTag(null);
						}
					}
				}
				// Turns back on the collider parent that Targeting switched off.
				this._currentObstacle.GetComponentInChildren<ColliderParent>().Switch(true, TagMask.Default);
				base.SetColorVision(false);
				// Stops a pending release if the delay hasn't run out yet.
				if (this._coroutineAfterTargeting != null)
				{
					base.StopCoroutine(this._coroutineAfterTargeting);
				}
				this._currentObstacle = null;
				Action<CharacterBase, bool> onSwitchTargeting = this.OnSwitchTargeting;
				if (onSwitchTargeting != null)
				{
					// Listeners receive (null, false) when the attack ends.
					onSwitchTargeting(null, false);
				}
			}
		}
		this._isFoundTarget = false;
		this._enemyTeam = CharacterTeam.None;
	}

	/// <summary>
	/// The first living character of the team this vision's team fights, not ignored, within the
	/// attack distance and inside the cone.
	/// </summary>
	private CharacterBase FindTarget()
	{
		// Example: with a 90-degree fov the half-angle is 45, so a character 30 degrees off
		// forward on the flat plane counts and one at 50 degrees does not; height is ignored for
		// the angle but not for the distance.
		return CharactersComponent.EnumerateTeams(Teams.GetEnemyTeam(base.Team), true).FirstOrDefault((CharacterBase x) =>
			!this._ignoreAliveCharacters.Contains(x.ObjectTransform) &&
			Vector3.Distance(x.ObjectTransform.position, base.transform.position) <= this._distanceToAttack &&
			Vector3.Angle(base.transform.forward, Vector3.ProjectOnPlane(x.ObjectTransform.position - base.transform.position, Vector3.up)) <= this._fovAngle / 2f);
	}

	private void Targeting(CharacterBase characterBase)
	{
		this._isFoundTarget = true;
		// The team is kept so StopAttack can judge whether that side still has members.
		this._enemyTeam = characterBase.CharacterTeam;
		this._targetCharacter = characterBase;
		base.SetColorVision(true);
		this._currentObstacle.GetComponentInChildren<ColliderParent>().Switch(false, TagMask.Default);
		Action<CharacterBase, bool> onSwitchTargeting = this.OnSwitchTargeting;
		if (onSwitchTargeting != null)
		{
			onSwitchTargeting(characterBase, true);
		}
		// The handle lets StopAttack cancel the release before the delay ends.
		this._coroutineAfterTargeting = base.StartCoroutine(this.ReleaseAfterTargeting());
	}

	/// <summary>
	/// After the delay the obstacle's pieces fall free and break on the target.
	/// </summary>
	private IEnumerator ReleaseAfterTargeting()
	{
		yield return new WaitForSeconds(this._delayAfterTargeting);
		foreach (DestructibleObject destructibleObject in this._currentObstacle.GetComponentsInChildren<DestructibleObject>())
		{
			// Each piece takes the target's tag first, then is released.
			destructibleObject.SetDestructionTag(this._targetCharacter.tag);
			destructibleObject.ReleaseObject();
		}
	}

	private void CharacterBaseOnOnCharacterKilled(CharacterBase character)
	{
		// Any kill, not only the target's, re-checks the attack through StopAttack.
		this.StopAttack();
	}
}
