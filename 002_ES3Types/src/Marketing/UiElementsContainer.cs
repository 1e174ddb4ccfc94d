/*
 * An asset, filled in the inspector, that maps each feature type to the prefab used for its row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Marketing
{
    [CreateAssetMenu(fileName = "UiElementsContainer", menuName = "Marketing/UiElementContainer", order = 0)]
    public class UiElementsContainer : ScriptableObject
    {
        [SerializeField]
        private List<UiElementInfo> _elementInfos;

        public UiElementBase ElementByType(FeatureType type)
        {
            // With no matching entry, Find returns a default struct and UiElement is null; with
            // duplicate entries, the first one wins.
            return _elementInfos.Find(x => x.Type == type).UiElement;
        }

        [Serializable]
        private struct UiElementInfo
        {
            public FeatureType Type;
            public UiElementBase UiElement;
        }
    }
}
