/*
 * Patrol whose moved root is the linked character's object transform.
 */
using UnityEngine;

public class CustomPatrol : CustomPatrolBase
{
	[SerializeField]
	private CharacterBase _characterBase;

	protected override Transform RootTransform
	{
		get
		{
			return this._characterBase.ObjectTransform;
		}
	}
}
