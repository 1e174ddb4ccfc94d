/*
 * Hands a tagged 2D proxy that enters this circle trigger to the base class's SetLocal, and hands
 * it to ResetLocal when it leaves.
 */
using UnityEngine;

[RequireComponent(typeof(CircleCollider2D))]
[AddComponentMenu("Image Effects/Amplify Color/Color Volume 2D")]
public class AmplifyColorVolume2D : AmplifyColorVolumeBase
{
	private void OnTriggerEnter2D(Collider2D other)
	{
		// This tag is set by AmplifyColorTriggerProxy2D.Start. Tagged colliders without an
		// AmplifyColorTriggerProxyBase are ignored.
		if(other.transform != null && other.gameObject.tag == "AmplifyColorEffect2D")
		{
			AmplifyColorTriggerProxyBase parent;
			parent = other.gameObject.GetComponent<AmplifyColorTriggerProxyBase>();
			if(parent != null) SetLocal(parent);
		}
	}

	private void OnTriggerExit2D(Collider2D other)
	{
		// Exit uses the same tag and component checks as entry, so a 3D-tagged proxy neither sets
		// nor resets here.
		if(other.transform != null && other.gameObject.tag == "AmplifyColorEffect2D")
		{
			AmplifyColorTriggerProxyBase parent;
			parent = other.gameObject.GetComponent<AmplifyColorTriggerProxyBase>();
			if(parent != null) ResetLocal(parent);
		}
	}
}
