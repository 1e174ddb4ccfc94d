using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the tracked targets of one connector type, with no duplicates, and raises an event when
/// the set changes.
/// </summary>
public class WorldObjectConnectorBase<T> : MonoBehaviour
    where T : IWorldObjectConnectorTarget
{
    public event Action<T> OnTargetAdded;

    public event Action<T> OnTargetRemoved;

    [SerializeField]
    protected CommonLevel _level;

    [SerializeField]
    [Enum(Type = typeof(WorldObjectConnectorTypes), Tooltip = "This type should be defined in WorldObjectConnectorController.WorldObjectConnectorType")]
    private string _type;

    private List<T> _currentTargets = new List<T>();

    public string Type
    {
        get
        {
            return _type;
        }
    }

    /// <summary>
    /// The live list is returned, so callers must go through AddTarget and RemoveTarget or the
    /// events are skipped.
    /// </summary>
    public List<T> CurrentTargets
    {
        get
        {
            return _currentTargets;
        }
    }

    public virtual void Initialize()
    {
    }

    public virtual void Dispose()
    {
    }

    public void AddTarget(T target)
    {
        // A target already present is ignored, so OnTargetAdded fires at most once per target
        // until it is removed.
        if (!_currentTargets.Contains(target))
        {
            _currentTargets.Add(target);
            if (this.OnTargetAdded != null)
            {
                this.OnTargetAdded(target);
            }
        }
    }

    public void RemoveTarget(T target)
    {
        // Removing a target not in the list does nothing and raises no event.
        if (_currentTargets.Contains(target))
        {
            _currentTargets.Remove(target);
            if (this.OnTargetRemoved != null)
            {
                this.OnTargetRemoved(target);
            }
        }
    }
}
