/*
 * Runs a looping waypoint patrol through a move controller. Start builds the waypoint list: the
 * inspector targets first, then the children of the targets root in sibling order. It then sends
 * the mover to the first waypoint and subscribes to arrivals. Each arrival starts a wait; when the
 * wait ends, that waypoint's mirror flag flips and the mover heads to the next index, wrapping to
 * zero. SwitchActivity stops and resumes the mover along this loop, and Initialize hands the
 * subclass's root transform to the mover.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Obi;
using Unity.Linq;
using UnityEngine;

public class CustomPatrolBase : MonoBehaviour, IFullInititable, IInitable, IDisposable
{
	[SerializeField]
	private CustomEnemyPatrolType _type;

	[SerializeField]
	private MoveControllerBase _moveController;

	[SerializeField]
	private float _waitDelay;

	[SerializeField]
	private List<MoveTargetInfo> _patrolTargets;

	[SerializeField]
	private Transform _patrolTargetsRoot;

	private bool _isWaiting;

	/// <summary>
	/// Index into _targets of the waypoint being approached or waited at.
	/// </summary>
	private int _currentPathIndex;

	private List<MoveTargetInfo> _targets;

	private Coroutine _waitCoroutine;

	private Coroutine _stopMovingCoroutine;

	/// <summary>
	/// Null here; subclasses return the transform the mover drives, which Initialize passes on.
	/// </summary>
	protected virtual Transform RootTransform
	{
		get
		{
			return null;
		}
	}

	public CustomEnemyPatrolType Type
	{
		get
		{
			return this._type;
		}
		set
		{
			this._type = value;
		}
	}

	public List<MoveTargetInfo> PatrolTargets
	{
		get
		{
			return this._patrolTargets;
		}
		set
		{
			this._patrolTargets = value;
		}
	}

	public Transform PatrolTargetsRoot
	{
		get
		{
			return this._patrolTargetsRoot;
		}
	}

	private void Start()
	{
		// Only Point patrols build a path and subscribe to arrivals; for any other type _targets
		// stays null.
		if (this._type != CustomEnemyPatrolType.Point)
		{
			return;
		}
		// Copies the inspector list, so appending child waypoints leaves PatrolTargets unchanged.
		this._targets = new List<MoveTargetInfo>(this._patrolTargets);
		if (this._patrolTargetsRoot)
		{
			// Example: children A (sibling index 0) and B (index 1) are appended as A then B after
			// any inspector targets, each built with Vector3.zero.
			Transform[] waypoints = (from x in this._patrolTargetsRoot.Children()
				orderby x.GetSiblingIndex()
				select x).ToArray<Transform>();
			for (int i = 0; i < waypoints.Length; i++)
			{
				this._targets.Add(new MoveTargetInfo(waypoints[i], Vector3.zero));
			}
		}
		// First() throws on an empty list, so a Point patrol needs at least one inspector target
		// or child waypoint.
		this._targets.First<MoveTargetInfo>().IsMirror = true;
		this._moveController.ToMovePoint(this._targets.First<MoveTargetInfo>());
		this._currentPathIndex = 0;
		this._moveController.OnReachedTarget += this.OnReachedTarget;
	}

	public void Initialize()
	{
		this._moveController.Initialize(this.RootTransform);
	}

	public void Dispose()
	{
		this._moveController.OnReachedTarget -= this.OnReachedTarget;
	}

	public void SwitchActivity(bool isActive)
	{
		if (isActive)
		{
			// Resumes toward the waypoint it was heading for; while it waits at one, the wait moves
			// it on.
			if (this._currentPathIndex == 0)
			{
				this._targets.First<MoveTargetInfo>().IsMirror = true;
			}
			if (!this._isWaiting)
			{
				this._moveController.ToMovePoint(this._targets[this._currentPathIndex]);
			}
			return;
		}
		this._moveController.StopMoving();
	}

	private void FinishReachTarget()
	{
		if (this._waitCoroutine != null)
		{
			base.StopCoroutine(this._waitCoroutine);
		}
		this._waitCoroutine = null;
		this._currentPathIndex = 0;
		base.transform.position = default(Vector3);
		this._moveController.ToMovePoint(this._targets.First<MoveTargetInfo>());
		this._moveController.StopMoving();
	}

	private void GoToNextPath()
	{
		// Example with 3 targets: at index 2, 2 + 1 = 3 is not below 3, so the index wraps to 0.
		if (this._currentPathIndex + 1 < this._targets.Count)
		{
			this._currentPathIndex++;
		}
		else
		{
			this._currentPathIndex = 0;
		}
		this._moveController.ToMovePoint(this._targets[this._currentPathIndex]);
	}

	private void OnReachedTarget()
	{
		// Each arrival starts a new wait; the handle is kept so FinishReachTarget can stop it.
		this._waitCoroutine = base.StartCoroutine(this.WaitAndGoToNextPath());
	}

	private IEnumerator WaitAndGoToNextPath()
	{
		this._isWaiting = true;
		yield return new WaitForSeconds(this._waitDelay);
		MoveTargetInfo moveTargetInfo = this._targets[this._currentPathIndex];
		// The flag flips on the waypoint just reached, before leaving it; the first waypoint is
		// also forced to true in Start and when resuming at index 0.
		moveTargetInfo.IsMirror = !moveTargetInfo.IsMirror;
		this._isWaiting = false;
		this.GoToNextPath();
	}

	[ExecuteInEditMode]
	private void OnDrawGizmos()
	{
		// Draws from the inspector list and the root, not from the built _targets.
		if (this._patrolTargets.IsNullOrEmpty<MoveTargetInfo>())
		{
			return;
		}
		MoveHelper.DrawGizmos(this._patrolTargetsRoot, this._patrolTargets);
	}
}
