/*
 * Makes this object a kinematic 2D circle trigger that 2D color volumes recognise by its tag.
 * Start sets the radius to half the x scale, so a scale of 4 gives 2.
 */
using UnityEngine;

[RequireComponent(typeof(CircleCollider2D))]
[RequireComponent(typeof(Rigidbody2D))]
[AddComponentMenu("Image Effects/Amplify Color/Color Trigger Proxy 2D")]
public class AmplifyColorTriggerProxy2D : AmplifyColorTriggerProxyBase
{
	private CircleCollider2D circleCollider;
	private Rigidbody2D rigidBody;

	// Initialization
	private void Start()
	{
		// This tag differs from the 3D one, so each kind of volume reacts only to its own kind of
		// proxy.
		gameObject.tag = "AmplifyColorEffect2D";
		circleCollider = gameObject.GetComponent<CircleCollider2D>();
		rigidBody = gameObject.GetComponent<Rigidbody2D>();

		// Preset at least
		circleCollider.radius = transform.localScale.x * 0.5f;

		// Ensure trigger
		circleCollider.isTrigger = true;

		// BodyType rb
		rigidBody.bodyType = RigidbodyType2D.Kinematic;
		rigidBody.gravityScale = 0;
		rigidBody.simulated = true;
		rigidBody.sleepMode = RigidbodySleepMode2D.NeverSleep;
		rigidBody.interpolation = RigidbodyInterpolation2D.None;
		rigidBody.useFullKinematicContacts = true;
	}
}
