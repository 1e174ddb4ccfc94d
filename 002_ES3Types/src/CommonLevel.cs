/*
 * Runs one level's lifecycle and counts its key cards. Initialize sets up the implementation
 * component and then the child characters, StartLevel records the start time, FinishLevel builds
 * the finish info, and Dispose tears things down in the reverse order. Every state change goes
 * through CurrentState, which raises OnLevelStateChanged. Cards held are counted in a dictionary,
 * while cards placed in the level are counted by scanning the child pickup triggers on every
 * query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CommonLevel : MonoBehaviour, IFullInititable
{
    public event Action<CommonLevelState> OnLevelStateChanged;
    public event Action OnLevelDisposed;
    public event Action<CommonLevelFinishInfo> OnLevelFinished;
    /// <summary>
    /// Raised when the level's state is restored from a checkpoint; IsLoaded tells it happened.
    /// </summary>
    public event Action OnCheckpointLoaded;
    public event Action<KeyCardType, Pair<int, int>> OnKeyCardsCountChanged;
    public event Action<KeyCardType> OnKeyCardNotFound;

    [SerializeField, Enum(typeof(LevelTypes))] private string _levelType;
    [SerializeField, Enum(typeof(TutorialType))] private string _tutorialType;
    [SerializeField] private CameraController _cameraController;
    [SerializeField] private Transform _spawnObjectsRoot;
    [SerializeField] private CommonLevelImplementation _levelImplementation;

    private float _levelStartTime;
    private CommonLevelFinishInfo _finishInfo;
    private CommonLevelState _currentState;
    /// <summary>
    /// Cards picked up, by type. A type with no entry counts as zero held, because TryGetValue
    /// leaves the count at 0.
    /// </summary>
    private readonly Dictionary<KeyCardType, int> _keyCards = new Dictionary<KeyCardType, int>();

    public CameraController CameraController => _cameraController;
    public string LevelType => _levelType;
    public string TutorialType => _tutorialType;
    /// <summary>
    /// Scaled seconds since StartLevel. Before StartLevel the start time is 0, so this returns the
    /// time since the game started.
    /// </summary>
    public float PlayTime => Time.time - _levelStartTime;
    public virtual float Progress => 0;
    public CommonLevelFinishInfo FinishInfo => _finishInfo;
    public Transform SpawnObjectsRoot => _spawnObjectsRoot;
    public bool IsLoaded { get; private set; }
    public virtual bool IsLevelFinished => _currentState == CommonLevelState.Finished;
    public CommonLevelState CurrentState
    {
        get => _currentState;
        set
        {
            // The event fires on every assignment, even when the value has not changed.
            _currentState = value;
            OnLevelStateChanged?.Invoke(value);
        }
    }
    /// <summary>
    /// A subclass can return its own finish info object. Null makes FinishLevel create a plain one.
    /// </summary>
    protected virtual CommonLevelFinishInfo DefaultFinishInfo => null;
    /// <summary>
    /// The key card types whose pickups are placed in this level.
    /// </summary>
    public IEnumerable<KeyCardType> KeyCardTypes =>
        GetComponentsInChildren<PickUpKeyCardTrigger>(true).Select(x => x.KeyCardType).Distinct();

    public virtual void Initialize()
    {
        _levelImplementation.Initialize();
        // Characters placed in the level come to life with it, inactive ones included.
        foreach (CharacterBase character in GetComponentsInChildren<CharacterBase>(true))
            character.Initialize();
        CurrentState = CommonLevelState.Initialized;
    }

    public virtual void Dispose()
    {
        foreach (CharacterBase character in GetComponentsInChildren<CharacterBase>(true))
            character.Dispose();
        _levelImplementation.Dispose();
        OnLevelDisposed?.Invoke();
    }

    public virtual void StartLevel()
    {
        _levelStartTime = Time.time;
        CurrentState = CommonLevelState.Started;
    }

    public virtual void FinishLevel(bool isWin)
    {
        if (isWin)
        {
            // On a win, the subclass's object (or a new one) is marked IsWin. On a loss FinishInfo
            // stays null, and OnLevelFinished listeners receive null.
            _finishInfo = DefaultFinishInfo ?? new CommonLevelFinishInfo();
            _finishInfo.IsWin = true;
        }
        else
        {
            _finishInfo = null;
        }

        // The finish info is stored before the state changes, so OnLevelStateChanged listeners can
        // already read it.
        CurrentState = CommonLevelState.Finished;
        OnLevelFinished?.Invoke(_finishInfo);
    }

    public void CheckpointLoaded()
    {
        // Set before the event is raised, so handlers already see IsLoaded as true.
        IsLoaded = true;
        OnCheckpointLoaded?.Invoke();
    }

    /// <summary>
    /// Cards held of the type, and cards of the type placed in the level.
    /// </summary>
    public Pair<int, int> GetKeyCardsCount(KeyCardType type)
    {
        _keyCards.TryGetValue(type, out int count);
        // Each call walks the whole hierarchy, inactive pickups included, to get the placed count.
        return new Pair<int, int>(count, GetComponentsInChildren<PickUpKeyCardTrigger>(true).Count(x => x.KeyCardType == type));
    }

    public void AddKeyCard(KeyCardType type)
    {
        // For example, holding 2 stores 3, and the event then reports (3, placed count). The
        // hierarchy is scanned twice here.
        _keyCards[type] = GetKeyCardsCount(type).Item1 + 1;
        OnKeyCardsCountChanged?.Invoke(type, GetKeyCardsCount(type));
    }

    /// <summary>
    /// A shortfall is reported through OnKeyCardNotFound.
    /// </summary>
    public bool HasKeyCards(KeyCardType type, int count)
    {
        // A required count of zero or less always passes without raising the event.
        if (GetKeyCardsCount(type).Item1 >= count)
            return true;
        OnKeyCardNotFound?.Invoke(type);
        return false;
    }

    public virtual WorldObjectConnectorBase<T> GetWorldObjectConnector<T>(string type)
        where T : IWorldObjectConnectorTarget
    {
        // The level's connector of that type and target; null when the level has none.
        foreach (WorldObjectConnectorBase<T> connector in GetComponentsInChildren<WorldObjectConnectorBase<T>>(true))
        {
            // The first match in hierarchy order wins when several connectors share a type.
            if (connector.Type == type)
                return connector;
        }
        return null;
    }
}
