using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps one UI element per key card type and routes count changes and missing-card shakes to it.
/// </summary>
public class KeyCardUiController : MonoBehaviour, IScreenComponent
{
    [SerializeField] private KeyCardUiElement _keyCardUiElementPrefab;

    [SerializeField] private Transform _keyCardsRoot;

    private Dictionary<KeyCardType, KeyCardUiElement> _keyCardUiElements;

    public void Create()
    {
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
    }

    public void Show()
    {
    }

    public void Hide()
    {
    }

    private void SetCardText(KeyCardType type, Pair<int, int> pair)
    {
        // Skips silently while the map is unbuilt or the type has no element, so count events can
        // arrive early.
        if (_keyCardUiElements != null && _keyCardUiElements.TryGetValue(type, out var element))
            element.SetText(pair);
    }

    private void CurrentLevelOnKeyOnKeyCardsCountChanged(KeyCardType type, Pair<int, int> pair)
    {
        SetCardText(type, pair);
    }

    private void CurrentLevelOnOnKeyCardNotFound(KeyCardType key)
    {
        // Indexes directly, so a missing type throws here, unlike SetCardText.
        _keyCardUiElements[key].Shake();
    }
}
