/*
 * Hands a tagged proxy that enters this sphere trigger to the base class's SetLocal, and hands it
 * to ResetLocal when it leaves.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
[AddComponentMenu("Image Effects/Amplify Color/Color Volume")]
public class AmplifyColorVolume : AmplifyColorVolumeBase
{
	private void OnTriggerEnter(Collider other)
	{
		// This tag is set by AmplifyColorTriggerProxy.Start. Tagged colliders without an
		// AmplifyColorTriggerProxyBase are ignored.
		if(other.transform != null && other.gameObject.tag == "AmplifyColorEffect")
		{
			AmplifyColorTriggerProxyBase parent;
			parent = other.gameObject.GetComponent<AmplifyColorTriggerProxyBase>();
			if(parent != null) SetLocal(parent);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		// Exit uses the same tag and component checks as entry, so only proxies that could have
		// been set are reset.
		if(other.transform != null && other.gameObject.tag == "AmplifyColorEffect")
		{
			AmplifyColorTriggerProxyBase parent;
			parent = other.gameObject.GetComponent<AmplifyColorTriggerProxyBase>();
			if(parent != null) ResetLocal(parent);
		}
	}
}
