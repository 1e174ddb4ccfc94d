/*
 * Caps a Rigidbody's linear and angular speed on every physics step, using a serialized list of
 * limits. Each entry clamps one vector's length but keeps its direction, and None entries are
 * skipped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RigidbodyClamper : MonoBehaviour
{
	private void FixedUpdate()
	{
		foreach (ClampInfo info in _clampInfos)
		{
			if (info.Type == ClampType.Velocity)
				_rigidbody.velocity = Vector3.ClampMagnitude(_rigidbody.velocity, info.MaxValue);
			else if (info.Type == ClampType.AngularVelocity)
				_rigidbody.angularVelocity = Vector3.ClampMagnitude(_rigidbody.angularVelocity, info.MaxValue);
		}
	}

	private void OnValidate()
	{
		// Runs in the editor only, filling the body from this GameObject when it was left unset.
		if (_rigidbody == null)
			_rigidbody = GetComponent<Rigidbody>();
	}

	[SerializeField]
	private List<ClampInfo> _clampInfos;

	[SerializeField]
	private Rigidbody _rigidbody;

	private enum ClampType
	{
		None,
		Velocity,
		AngularVelocity
	}

	[Serializable]
	private struct ClampInfo
	{
		public ClampType Type;

		public float MaxValue;
	}
}
