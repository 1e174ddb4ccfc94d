public class IdleMainExampleUi : MonetizationBaseScreen
{
	/// <summary>
	/// Overrides the base Show without calling base.Show.
	/// </summary>
	public override void Show()
	{
	}
}
