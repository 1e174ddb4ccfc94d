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

    private void Awake()
    {
        Instance = this;
        CustomUpdater.Instance.DummyCall();
        DelayManager.Instance.DummyCall();
        ScreensManager.Instance.LoadAllScreensAsync(() =>
        {
            ScreensManager.Instance.ShowScreen<MenuScreen>();
            SwitchGameState(GameState.Menu);
        });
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
