namespace TapticPlugin
{
	/// <summary>
	/// None is last, so adding kinds before it shifts its value.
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
		None
	}
}
