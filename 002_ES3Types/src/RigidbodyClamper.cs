using System;
using System.Collections.Generic;
using UnityEngine;

public class RigidbodyClamper : MonoBehaviour
{
	private void FixedUpdate()
	{
	}

	private void OnValidate()
	{
	}

	/// <summary>
	/// Entries are read per physics step; a None type marks an entry that limits nothing.
	/// </summary>
	[SerializeField]
	private List<RigidbodyClamper.ClampInfo> _clampInfos;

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
		public RigidbodyClamper.ClampType Type;

		/// <summary>
		/// Upper limit for the chosen type; it must not be negative to mean a valid cap.
		/// </summary>
		public float MaxValue;
	}
}
