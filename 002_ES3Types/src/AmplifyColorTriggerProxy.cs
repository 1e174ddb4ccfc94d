/*
 * Makes this object a kinematic sphere trigger that color volumes recognise by its tag. Start sets
 * the radius to 1.8 times the x scale, so a scale of 2 gives 3.6.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
[RequireComponent(typeof(Rigidbody))]
[AddComponentMenu("Image Effects/Amplify Color/Color Trigger Proxy")]
public class AmplifyColorTriggerProxy : AmplifyColorTriggerProxyBase
{
	private SphereCollider sphereCollider;
	private Rigidbody rigidBody;

	// Initialization
	private void Start()
	{
		// AmplifyColorVolume accepts only this exact tag.
		gameObject.tag = "AmplifyColorEffect";
		sphereCollider = gameObject.GetComponent<SphereCollider>();
		rigidBody = gameObject.GetComponent<Rigidbody>();

		// Preset at least
		sphereCollider.radius = 1.8f * gameObject.transform.localScale.x;

		// Ensure trigger
		sphereCollider.isTrigger = true;

		// Kinematic rb
		rigidBody.isKinematic = true;
		rigidBody.useGravity = false;
		rigidBody.detectCollisions = true;
	}
}
