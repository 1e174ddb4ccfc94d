/*
 * Settings asset that creates its analytics back end on first access of Implementation and returns
 * the same instance after that.
 */
using UnityEngine;

public abstract class AnalyticsSettingsBase : ScriptableObject
{
    IAnalyticsImplementation _implementation;
    public IAnalyticsImplementation Implementation { get { return _implementation ?? (_implementation = NewImplementation); } }

    protected abstract IAnalyticsImplementation NewImplementation { get; }
}
