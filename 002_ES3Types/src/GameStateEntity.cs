using UnityEngine;

/// <summary>
/// A part of the scene that belongs to one game state: shown while the game is in that state and
/// hidden otherwise. T is the entity's own type; shopData is the shop data it shows. The in-animation
/// is the iTweenEvent of that name on the entity's object.
/// </summary>
[RequireComponent(typeof(iTweenEvent))]
public abstract class GameStateEntity<T> : MonoBehaviour where T : GameStateEntity<T>
{
    [SerializeField] private GameState _gameState;
    [SerializeField] private string _inAnimName;

    protected readonly ShopData shopData = new ShopData();

    private bool _isActive;

    protected string GetInAnimName => _inAnimName;

    private void Start()
    {
        GameManager.Instance.OnGameStateChanged += OnGameStateChanged;
        _isActive = GameManager.Instance.GameState == _gameState;
        Switch(true);
    }

    /// <summary>
    /// Switched off on the way out, so nothing the active state hooked up outlives the entity.
    /// </summary>
    private void OnDestroy()
    {
        if (GameManager.Instance != null)
            GameManager.Instance.OnGameStateChanged -= OnGameStateChanged;
        if (_isActive)
            SwitchActivity(false);
    }

    /// <summary>
    /// Only a change into or out of the entity's state switches it.
    /// </summary>
    private void OnGameStateChanged(GameState state)
    {
        if (_isActive == (state == _gameState))
            return;
        _isActive = !_isActive;
        Switch(false);
    }

    private void Switch(bool isInitialize)
    {
        if (_isActive)
            Show();
        else
            Hide();
        SwitchActivity(_isActive, isInitialize);
    }

    protected abstract void Show();

    protected abstract void Hide();

    protected abstract void SwitchActivity(bool isActive, bool isInitialize = false);
}
