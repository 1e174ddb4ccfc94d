using System;
using System.Collections.Generic;
using System.Linq;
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
    /// Raised when the level is won or lost (true on a win), before the finish screen shows.
    /// </summary>
    public event Action<bool> OnGameOver;

    /// <summary>
    /// False when a level is entered straight from the start, without the home screen.
    /// </summary>
    public static bool ShowHome { get; private set; } = true;

    // The level EnterLevel names, built by the game's scene that its scene load builds again.
    private static string _enteredLevel;
    // True when this scene builds the level that EnterLevel named.
    private bool _levelEntered;

    public CommonLevel CurrentLevel => CommonLevelsManager.Instance.CurrentLevel;

    // The characters that reached the finish in this level, each once, and the level's state at its checkpoint.
    private readonly HashSet<CharacterBase> _finishedCharacters = new HashSet<CharacterBase>();
    private Dictionary<ICheckpointable, CheckpointData> _checkpointData = new Dictionary<ICheckpointable, CheckpointData>();

    /// <summary>
    /// True once the current level has been restored from a checkpoint.
    /// </summary>
    public static bool IsLoad() => Instance != null && Instance.CurrentLevel != null && Instance.CurrentLevel.IsLoaded;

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
        // The shop's characters and gun, shown in the Shop state.
        Instantiate(Resources.Load<ShopGameStateEntity>("Prefabs/ShopGameStateEntity"), transform);
        DailyMissionManager.Instance.DummyCall();
        RateManager.Instance.DummyCall();
        _levelEntered = _enteredLevel != null;
        CreateLevel();
        CharactersComponent.OnCharacterKilled += OnCharacterKilled;
        CharactersComponent.OnCharacterFinished += OnCharacterFinished;
        // Deep links carry their keys in the query: "app://open?key=..&key2=..".
        Application.deepLinkActivated -= OnDeepLink;
        Application.deepLinkActivated += OnDeepLink;
    }

    // The screens show once every object of the scene has woken: a marketing builder's Awake enters its level.
    private void Start()
    {
        // The screens manager outlasts a scene load: the scene built again finds its screens loaded.
        if (ScreensManager.Instance.GetScreen<MenuScreen>() != null)
            OnScreensLoaded();
        else
            ScreensManager.Instance.LoadAllScreensAsync(OnScreensLoaded);
    }

    private void OnScreensLoaded()
    {
        // A level entered straight from the start (the marketing entry) shows its game screen, without the menu and its popups.
        if (!ShowHome)
        {
            if (_levelEntered)
                ShowGameScreen(new GameScreeenShowInfo());
            return;
        }
        ScreensManager.Instance.ShowScreen<MenuScreen>();
        SwitchGameState(GameState.Menu);
        // Once a day the daily reward pops up; income earned while away is offered too.
        DailyRewardManager.Instance.DummyCall();
        IdleController.Instance.CheckIdlePopup();
        // Players in the listed countries are asked to accept the privacy policy until they do.
        PrivacyPolicyManager.Instance.CheckPrivacyPolicy<PrivacyPolicyPopup>();
        // A link that started the game (the engine holds it in absoluteURL) is handled once the screens are loaded.
        if (!string.IsNullOrEmpty(Application.absoluteURL))
            OnDeepLink(Application.absoluteURL);
    }

    private static void OnDeepLink(string url)
    {
        DeepLinkHandler.Instance.HandleDeepLink(url.Substring(url.IndexOf('?') + 1));
    }

    private void OnDestroy()
    {
        CharactersComponent.OnCharacterKilled -= OnCharacterKilled;
        CharactersComponent.OnCharacterFinished -= OnCharacterFinished;
        if (Instance == this)
        {
            Instance = null;
            Application.deepLinkActivated -= OnDeepLink;
        }
    }

    public void UpdateCheckPoint(Transform checkPoint)
    {
        CheckPoint = checkPoint;
        _checkpointData = CurrentLevel.GetComponentsInChildren<ICheckpointable>(true).ToDictionary(x => x, x => x.CheckpointData);
    }

    /// <summary>
    /// Enters the named level after the delay: levelEntered gets the level's name, then loadScene
    /// loads its scene, where the game's scene, built again, builds that level.
    /// </summary>
    public void EnterLevel(float delay, Action<string> levelEntered, Action loadScene, string level, bool showHome)
    {
        ShowHome = showHome;
        DelayManager.Instance.ExecuteInTime(delay, () =>
        {
            levelEntered(level);
            _enteredLevel = level;
            loadScene();
        });
    }

    /// <summary>
    /// The level built behind the menu starts when its game screen first shows.
    /// </summary>
    public void ShowGameScreen(GameScreeenShowInfo info)
    {
        info.TutorialType = CurrentLevel.TutorialType;
        ScreensManager.Instance.ShowScreen<GameScreen>(info);
        SwitchGameState(GameState.Game);
        if (CurrentLevel.CurrentState != CommonLevelState.Initialized)
            return;
        CommonLevelsManager.Instance.StartLevel();
        UpdateCheckPoint(null);
    }

    /// <summary>
    /// A level still running is finished with this result first; its finish shows the screen.
    /// </summary>
    public void ShowFinishScreen(FinishStatuses status)
    {
        if (!CurrentLevel.IsLevelFinished)
        {
            CurrentLevel.FinishLevel(status == FinishStatuses.Win);
            return;
        }
        if (status == FinishStatuses.Win)
            ScreensManager.Instance.ShowScreen<FinishWinScreen>(new FinishWinScreenInfo
            {
                Reward = (DefaultSkinResourceHandler.Instance.GetProgressSkin() ?? DefaultSkinResourceHandler.Instance.RefreshProgressSkin()) as ISkinReward,
                FinishedCharactersCount = _finishedCharacters.Count
            });
        else
            ScreensManager.Instance.ShowScreen<FinishLoseScreen>();
        SwitchGameState(GameState.Finish);
    }

    /// <summary>
    /// Replaces the finished level by the saved current one (the next after a win) and goes back
    /// to the menu.
    /// </summary>
    public void ShowNextLevel()
    {
        CommonLevel level = CurrentLevel;
        level.OnLevelFinished -= OnLevelFinished;
        level.Dispose();
        Destroy(level.gameObject);
        CreateLevel();
        ScreensManager.Instance.ShowScreen<MenuScreen>();
        SwitchGameState(GameState.Menu);
    }

    private void CreateLevel()
    {
        CommonLocationInfo location = null;
        CommonLevelInfo level = _enteredLevel == null ? null : CommonLevelsManager.Instance.CurrentLocationsSettings.LevelInfoByName(_enteredLevel, out location);
        _enteredLevel = null;
        CommonLevelsManager.Instance.CreateLevel(level, location);
        CurrentLevel.OnLevelFinished += OnLevelFinished;
        _finishedCharacters.Clear();
    }

    private void OnCharacterFinished(CharacterBase character)
    {
        _finishedCharacters.Add(character);
    }

    /// <summary>
    /// When the player's team has no living character left, nor one still to spawn, the revive
    /// screen offers to go on from the checkpoint.
    /// </summary>
    private void OnCharacterKilled(CharacterBase character)
    {
        if (!character.IsPlayer || CurrentLevel.CurrentState != CommonLevelState.Started || CharactersComponent.EnumerateCharacters(true, false).Any()
            || CharactersComponent.PlayerPrefab != null || CharactersComponent.HostagePrefab != null)
            return;
        ScreensManager.Instance.ShowScreen<ReviveScreen>(new ReviveScreenShowInfo { Callback = OnReviveChosen });
    }

    /// <summary>
    /// A revive brings the level back to its checkpoint and the game goes on; a skip loses it.
    /// </summary>
    private void OnReviveChosen(bool isRevived)
    {
        if (!isRevived)
        {
            ShowFinishScreen(FinishStatuses.Lose);
            return;
        }
        foreach (KeyValuePair<ICheckpointable, CheckpointData> pair in _checkpointData)
            if (pair.Key as UnityEngine.Object != null)
                pair.Key.ApplyCheckpointData(pair.Value);
        CurrentLevel.CheckpointLoaded();
        ShowGameScreen(new GameScreeenShowInfo());
    }

    private void OnLevelFinished(CommonLevelFinishInfo info)
    {
        ShowFinishScreen(info != null && info.IsWin ? FinishStatuses.Win : FinishStatuses.Lose);
    }

    public void SwitchGameState(GameState state)
    {
        // The menu panel's shop tab switches to the shop state, which opens the shop.
        if (state == GameState.Shop)
            ScreensManager.Instance.ShowScreen<ShopScreenBase>();
        GameState = state;
        OnGameStateChanged?.Invoke(state);
    }

    /// <summary>
    /// A lock game's end: its result is written on the lock's finish screen, then the level's finish
    /// screen, with its way on, shows.
    /// </summary>
    public void GameOver(bool isWin)
    {
        OnGameOver?.Invoke(isWin);
        ScreensManager.Instance.GetScreen<FinishLockScreen>().GameOver(isWin);
        ShowFinishScreen(isWin ? FinishStatuses.Win : FinishStatuses.Lose);
    }
}
