/*
 * On Awake, enters LEVEL through the game manager; one callback plays main audio and clears the
 * game state, the other loads SceneName.
 */
using Marketing;
using UnityEngine.SceneManagement;

public class LocalMarketingBuilder : MarketingBuilder
{
	protected override void Awake()
	{
		GameManager.Instance.EnterLevel(1f, delegate(string levelName)
		{
			MonetizationFramework.SoundManager.SoundManager.Instance.PlayMainAudio(null);
			GameManager.Instance.SwitchGameState(GameState.None);
		}, delegate
		{
			SceneManager.LoadSceneAsync(SceneName);

		}, LEVEL, showHome: false);
	}
}
