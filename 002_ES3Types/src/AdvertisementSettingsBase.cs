/*
 * Settings asset that builds its advertisement implementation through the subclass's
 * NewImplementation on first access and returns that cached instance afterwards.
 */
using UnityEngine;

public abstract class AdvertisementSettingsBase : ScriptableObject
{
    public bool UseDebug;
    public Color BannerBackgroundColor;
    AdvertisementImplemantationBase _implementation;

    public AdvertisementImplemantationBase Implementation
    {
        get { return _implementation ?? (_implementation = NewImplementation); }
    }

    protected abstract AdvertisementImplemantationBase NewImplementation { get; }
}
