/// <summary>
/// Game states; None comes first, so a default-initialized GameState equals None.
/// </summary>
public enum GameState
{
	None,
	Menu,
	Game,
	Shop,
	Loading,
	LevelsScreen,
	Finish,
	Guns
}
