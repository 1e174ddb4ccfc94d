/*
 * Patrol whose moved root is a transform set in the inspector.
 */
using UnityEngine;

public class ObstacleCustomPatrol : CustomPatrolBase
{
	[SerializeField]
	private Transform _rootTransform;

	protected override Transform RootTransform
	{
		get
		{
			return this._rootTransform;
		}
	}
}
