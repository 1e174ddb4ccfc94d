/*
 * Splits a deep-link string into '&'-separated key=value pieces and calls Apply on the first
 * configured implementation whose Key equals each key. Text after '=' is ignored, and unmatched
 * keys are only logged.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DeepLinkHandler : SingletonMonoBehaviour<DeepLinkHandler>
{
    [SerializeField] private List<DeepLinkImplementation> _implementations;
    private DeepLinkImplementation GetImplementation(string key) => _implementations.FirstOrDefault((x) => x.Key.Equals(key));
    public void HandleDeepLink(string value)
    {
        var keyValueStrings = value.Split(new[] { '&' });
        foreach (var keyValueString in keyValueStrings)
        {
            var keyValueArray = keyValueString.Split(new[] { '=' });
            var key = keyValueArray[0];
            // An empty piece, as in "a&&b", or a piece starting with '=', has an empty key and is
            // skipped.
            if (string.IsNullOrEmpty(key))
                continue;
            var impl = GetImplementation(key);
            // This uses Unity's object truth test, so a missing or destroyed asset counts as not
            // found.
            if (impl)
                impl.Apply();
            else
                Debug.Log($"Implementation was not found for key is {key}");
        }
    }
}
