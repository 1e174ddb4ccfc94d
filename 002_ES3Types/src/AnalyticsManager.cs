/*
 * Fans analytics events out to every back end built from the serialized settings list, adding the
 * editor back end when running in the editor. Initialize must run before SendEvent or
 * ForceSendAllEvents, because it builds the implementation list and initializes each entry.
 * SendEvent can narrow delivery by type flags, and losing application focus asks every back end to
 * flush its pending events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AnalyticsManager : SingletonMonoBehaviour<AnalyticsManager>
{
    [SerializeField] List<AnalyticsSettingsBase> _availableAnalytics;
    [SerializeField] AnalyticsSettingsBase _editorSettings;

    protected List<IAnalyticsImplementation> _currentImplementations;

    bool ShouldIncludeEditor
    {
        get { return _editorSettings != null && _editorSettings.Implementation != null && Application.isEditor; }
    }

    public override void Initialize()
    {
        // Settings whose Implementation is null are skipped; reading Implementation twice is
        // harmless because the settings cache it.
        _currentImplementations = _availableAnalytics
            .Where(i => i.Implementation != null)
            .Select(i => i.Implementation)
            .ToList();

        if (ShouldIncludeEditor)
            _currentImplementations.Add(_editorSettings.Implementation);


        foreach (IAnalyticsImplementation implementation in _currentImplementations)
        {
            implementation.Initialize();
        }
    }

    public void SendEvent(string eventName, Dictionary<string, object> dictionary = null,
        AnalyticsType types = AnalyticsType.All)
    {
        IEnumerable<IAnalyticsImplementation> implementationsToSend = _currentImplementations;
        // Requesting All skips the flag filter, so every back end receives the event.
        if (types != AnalyticsType.All)
        {
            // A back end receives the event when one of its type flags is requested.
            implementationsToSend = implementationsToSend.Where(i => (i.Type & types) != 0);
        }

        foreach (IAnalyticsImplementation implementation in implementationsToSend)
        {
            // A null dictionary selects the name-only overload.
            if (dictionary == null)
                implementation.SendEvent(eventName);
            else
                implementation.SendEvent(eventName, dictionary);
        }
    }

    public void ForceSendAllEvents()
    {
        foreach (IAnalyticsImplementation implementation in _currentImplementations)
        {
            implementation.ForceSendAll();
        }
    }

    void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus)
        {
            ForceSendAllEvents();
        }
    }
}
