using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Character that initialises and disposes every IFullInititable in its children, including
/// inactive ones, besides the parts CharacterBase already handles.
/// </summary>
public class CustomCharacter : CharacterBase
{
    [SerializeField] private MoveController _moveController = null;
    [SerializeField] private TextAboveObject _textAboveObject = null;
    [SerializeField] private NavMeshAgent _navMeshAgent = null;

    public MoveController MoveController => _moveController;
    
    public TextAboveObject TextAboveObject => _textAboveObject;

    public NavMeshAgent NavMeshAgent => _navMeshAgent;

    private IFullInititable[] _initableObjects;

    public override void Initialize()
    {
        base.Initialize();

        // Children are looked up once and cached; components added later are not picked up.
        if (_initableObjects == null)
        {
            _initableObjects = GetComponentsInChildren<IFullInititable>(true).Except(Parts).ToArray();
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
    /// A held character's agent stays off until it is freed.
    /// </summary>
    public void ActivateAgent()
    {
        _navMeshAgent.enabled = true;
    }

    /// <summary>
    /// Sends the agent to the target, running or walking.
    /// </summary>
    public void SetCustomRun(Transform target, bool isRun)
    {
        _navMeshAgent.SetDestination(target.position);
        AnimatorController.IsRun = isRun;
    }

    /// <summary>
    /// Switches the character's own patrol; off while it walks to a target of its own.
    /// </summary>
    public void RefreshMoveController(bool isActive)
    {
        if (CustomPatrol != null)
            CustomPatrol.SwitchActivity(isActive);
    }

    /// <summary>
    /// Walks with the move controller until the target is within distance or gone.
    /// </summary>
    public IEnumerator MoveTowardsTarget(CharacterBase target, float distance)
    {
        if (_moveController != null)
        {
            _moveController.Target = target.MoveTargetInfo;
            _moveController.SetActive(true);
        }

        yield return new WaitWhile(() => _moveController != null && target != null && target.IsAlive &&
            Vector3.Distance(MainTransform.position, target.MainTransform.position) > distance);

        if (_moveController != null)
            _moveController.SetActive(false);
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
