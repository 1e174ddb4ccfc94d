using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A set of objects switched on and off together. Each entry says whether its object is active
/// while the switcher is on (or while it is off); a behaviour is enabled, a GameObject activated.
/// </summary>
[Serializable]
public class GameObjectsSwitcher
{
    [Serializable]
    public class ObjectActivity
    {
        public UnityEngine.Object Target;
        public bool IsActiveOnEnable = true;
    }

    [SerializeField]
    private List<ObjectActivity> _objectsSwitchActivity = new List<ObjectActivity>();

    private bool _isActive;

    public List<ObjectActivity> ObjectsSwitchActivity => _objectsSwitchActivity;

    public bool IsActive => _isActive;

    public void Add(UnityEngine.Object target, bool isActiveOnEnable)
    {
        _objectsSwitchActivity.Add(new ObjectActivity { Target = target, IsActiveOnEnable = isActiveOnEnable });
    }

    public void Switch(bool isActive)
    {
        _isActive = isActive;
        foreach (ObjectActivity activity in _objectsSwitchActivity)
        {
            bool active = activity.IsActiveOnEnable == isActive;
            if (activity.Target is GameObject gameObject)
                gameObject.SetActive(active);
            else if (activity.Target is Behaviour behaviour)
                behaviour.enabled = active;
            else if (activity.Target is Component component)
                component.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Switches without a transition; the objects take their state at once.
    /// </summary>
    public void SetStateImmediate(bool isActive)
    {
        Switch(isActive);
    }
}
