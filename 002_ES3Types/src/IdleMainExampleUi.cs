/// <summary>
/// A monetization screen whose Show only calls the base screen's Show.
/// </summary>
public class IdleMainExampleUi : MonetizationBaseScreen
{
	public override void Show()
	{
		base.Show();
	}
}
