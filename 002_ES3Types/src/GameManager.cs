using System;
using UnityEngine;

/// <summary>
/// The scene's bootstrap: creates and starts the game's services, then holds what the level asks of
/// it. Instance is null outside a scene that holds one.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    public Transform CheckPoint { get; private set; }

    public GameState GameState { get; private set; }

    public event Action<GameState> OnGameStateChanged;

    /// <summary>
    /// False when a level is entered straight from the start, without the home screen.
    /// </summary>
    public bool ShowHome { get; private set; } = true;

    /// <summary>
    /// True while the game plays on from a checkpoint rather than from the level's start.
    /// </summary>
    public static bool IsLoad() => Instance != null && Instance.CheckPoint != null;

    private void Awake()
    {
        Instance = this;
        CustomUpdater.Instance.DummyCall();
        DelayManager.Instance.DummyCall();
        AnalyticsManager.Instance.DummyCall();
        AdvertisementManager.Instance.DummyCall();
        if (NotificationManager.I == null)
            DontDestroyOnLoad(Instantiate(Resources.Load<NotificationManager>("Prefabs/NotificationManager")).gameObject);
        SessionManager.Instance.DummyCall();
        PoolManager.Instance.DummyCall();
        EffectsManager.Instance.DummyCall();
        MonetizationFramework.SoundManager.SoundManager.Instance.DummyCall();
        TapticPlugin.TapticManager.Instance.DummyCall();
        Instantiate(Resources.Load<MonetizationFramework.Localization.LocalizationManager>("Prefabs/LocalizationManager"));
        Belnetor.ResourcesFramework.Demo.MainMoneyHandler.Instance.DummyCall();
        DefaultSkinResourceHandler.Instance.DummyCall();
        SkinsManager.Instance.DummyCall();
        DailyMissionManager.Instance.DummyCall();
        ScreensManager.Instance.LoadAllScreensAsync(() =>
        {
            ScreensManager.Instance.ShowScreen<MenuScreen>();
            SwitchGameState(GameState.Menu);
            // Once a day the daily reward pops up; income earned while away is offered too.
            DailyRewardManager.Instance.DummyCall();
            IdleController.Instance.CheckIdlePopup();
        });
        // Deep links carry their keys in the query: "app://open?key=..&key2=..".
        Application.deepLinkActivated -= OnDeepLink;
        Application.deepLinkActivated += OnDeepLink;
    }

    private static void OnDeepLink(string url)
    {
        DeepLinkHandler.Instance.HandleDeepLink(url.Substring(url.IndexOf('?') + 1));
    }

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    public void UpdateCheckPoint(Transform checkPoint)
    {
        CheckPoint = checkPoint;
    }

    /// <summary>
    /// Enters the named level after the delay: levelEntered gets the level's name, then loadScene
    /// loads its scene.
    /// </summary>
    public void EnterLevel(float delay, Action<string> levelEntered, Action loadScene, string level, bool showHome)
    {
        ShowHome = showHome;
        DelayManager.Instance.ExecuteInTime(delay, () =>
        {
            levelEntered(level);
            loadScene();
        });
    }

    public void ShowGameScreen(GameScreeenShowInfo info)
    {
        ScreensManager.Instance.ShowScreen<GameScreen>(info);
        SwitchGameState(GameState.Game);
    }

    public void SwitchGameState(GameState state)
    {
        GameState = state;
        OnGameStateChanged?.Invoke(state);
    }
}
