using UnityEngine;

/// <summary>
/// Character that initialises and disposes every IFullInititable in its children, including
/// inactive ones.
/// </summary>
public class CustomCharacter : CharacterBase
{
    [SerializeField] private MoveController _moveController = null;
    [SerializeField] private TextAboveObject _textAboveObject = null;

    public MoveController MoveController => _moveController;
    
    public TextAboveObject TextAboveObject => _textAboveObject;

    public override void Initialize()
    {
        base.Initialize();

        IsAlive = true;
        
        // Children are looked up once and cached; components added later are not picked up.
        if (_initableObjects == null)
        {
            _initableObjects = GetComponentsInChildren<IFullInititable>(true);
        }
        
        foreach (IFullInititable fullInititable in _initableObjects)
        {
            fullInititable.Initialize();
        }
    }
    
    public override void Dispose()
    {
        base.Dispose();
        
        // Uses the cached list from Initialize, so calling Dispose first would iterate a null
        // array.
        foreach (IFullInititable fullInititable in _initableObjects)
        {
            fullInititable.Dispose();
        }
    }
    
    /// <summary>
    /// References are refilled from children whenever the inspector validates, overriding manual
    /// assignments.
    /// </summary>
    protected override void OnValidate()
    {
        _moveController = GetComponentInChildren<MoveController>();
        _textAboveObject = GetComponentInChildren<TextAboveObject>();
    }
}
