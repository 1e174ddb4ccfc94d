/*
 * Shows one UI element per key card type in the current level and keeps each element's count text
 * in step with the level. Create must run first, because it allocates the dictionary that
 * Initialize clears and fills, keyed by card type. Initialize rebuilds the elements from the
 * level. Show and Hide subscribe and unsubscribe the level's count-changed and card-not-found
 * events for that same level. Count changes rewrite an element's text, and not-found events make
 * it shake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KeyCardUiController : MonoBehaviour, IScreenComponent
{
    [SerializeField] private KeyCardUiElement _keyCardUiElementPrefab;

    [SerializeField] private Transform _keyCardsRoot;

    private Dictionary<KeyCardType, KeyCardUiElement> _keyCardUiElements;

    private CommonLevel _level;

    public void Create()
    {
        _keyCardUiElements = new Dictionary<KeyCardType, KeyCardUiElement>();
    }

    /// <summary>
    /// One element per key card type placed in the current level, showing its count.
    /// </summary>
    public void Initialize(ScreenBaseShowInfo info)
    {
        // Destroys the previous level's elements first, so showing the screen again doesn't stack
        // duplicates under _keyCardsRoot.
        foreach (var element in _keyCardUiElements.Values)
            Destroy(element.gameObject);
        _keyCardUiElements.Clear();
        _level = CommonLevelsManager.Instance.CurrentLevel;
        // With no current level no elements are built, and Show and Hide then do nothing.
        if (_level == null) return;
        foreach (var type in _level.KeyCardTypes)
        {
            var element = Instantiate(_keyCardUiElementPrefab, _keyCardsRoot);
            element.Initialize(type);
            element.SetText(_level.GetKeyCardsCount(type));
            _keyCardUiElements[type] = element;
        }
    }

    public void Show()
    {
        if (_level == null) return;
        _level.OnKeyCardsCountChanged += CurrentLevelOnKeyCardsCountChanged;
        _level.OnKeyCardNotFound += CurrentLevelOnOnKeyCardNotFound;
    }

    public void Hide()
    {
        if (_level == null) return;
        _level.OnKeyCardsCountChanged -= CurrentLevelOnKeyCardsCountChanged;
        _level.OnKeyCardNotFound -= CurrentLevelOnOnKeyCardNotFound;
    }

    private void SetCardText(KeyCardType type, Pair<int, int> pair)
    {
        // Types missing from the dictionary are ignored, so a count change for a type the level
        // didn't list leaves the UI unchanged.
        if (_keyCardUiElements != null && _keyCardUiElements.TryGetValue(type, out var element))
            element.SetText(pair);
    }

    private void CurrentLevelOnKeyCardsCountChanged(KeyCardType type, Pair<int, int> pair)
    {
        SetCardText(type, pair);
    }

    private void CurrentLevelOnOnKeyCardNotFound(KeyCardType key)
    {
        _keyCardUiElements[key].Shake();
    }
}
