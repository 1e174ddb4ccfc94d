/// <summary>
/// Part of a screen; Create comes before Initialize, Show and Hide.
/// </summary>
public interface IScreenComponent
{
	void Create();

	void Initialize(ScreenBaseShowInfo info);

	void Show();

	void Hide();
}
