/*
 * An asset, created from the SO menu, that holds separate dynamic vector settings for down and up.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SO/VectorDynamicsSettings")]
public class VectorDynamicsSettings : ScriptableObject {
	public DynamicVectorInfo DownDynamicVectorInfo;
	public DynamicVectorInfo UpDynamicVectorInfo;
}
