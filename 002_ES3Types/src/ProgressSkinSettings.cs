/*
 * An asset, created from the SO menu, that holds a progress amount, a progress text format and two
 * ad placement strings.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SO/ProgressSkinSettings")]
public class ProgressSkinSettings : ScriptableObject {
	public int ProgressForAdd;
	public string ProgressTextFormat;
	public string AddProgressAdPlacement;
	public string AddSkinAdPlacement;
}
