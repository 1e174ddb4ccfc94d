using Marketing;
using UnityEngine.SceneManagement;

public class LocalMarketingBuilder : MarketingBuilder
{
	protected override void Awake()
	{
		// Enters the level named by LEVEL directly with the home screen hidden; the first callback
		// stops music and returns to the default state.
		GameStateMachine.GetState<GameplayEntryPointGameState>().Intialize(1f, delegate(string levelName)
		{
			SoundManager.Instance.PlayMusic(null);
			GameStateMachine.ChangeState<DefaultGameState>();
		}, delegate
		{
			SceneManager.LoadSceneAsync(SceneName);

		}, LEVEL, showHome: false);
	}
}
