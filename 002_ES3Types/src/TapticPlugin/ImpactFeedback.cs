namespace TapticPlugin
{
	/// <summary>
	/// Adding kinds before None shifts its value, so the rigid kinds follow it.
	/// </summary>
	public enum ImpactFeedback
	{
		Light,
		Medium,
		Heavy,
		Selection,
		Success,
		Warning,
		Failure,
		None,
		RigidLight,
		RigidMedium,
		RigidHeavy
	}
}
