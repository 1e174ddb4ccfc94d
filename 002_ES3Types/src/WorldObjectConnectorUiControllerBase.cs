/*
 * Keeps one UI element for each target of the current level's connector whose type string matches
 * _type. Initialize looks up that connector, instantiates an element for each target it already
 * holds, and then follows its add and remove events. Show and Hide switch all elements on or off
 * together. A removed target's element is disposed, destroyed and dropped from _targetsUi, in that
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldObjectConnectorUiControllerBase<T, UiElement> : MonoBehaviour, IScreenComponent
    where T : MonoBehaviour, IWorldObjectConnectorTarget
    where UiElement : WorldObjectConnectorUiElementBase<T>
{
    [SerializeField]
    [Enum(Type = typeof(WorldObjectConnectorTypes), Tooltip = "This type should be defined in WorldObjectConnectorController.WorldObjectConnectorType")]
    private string _type;

    [SerializeField]
    private UiElement _elementPrefab;

    [SerializeField]
    private Transform _targetsRoot;

    private WorldObjectConnectorBase<T> _targetsController;

    private List<UiElement> _targetsUi = new List<UiElement>();

    public void Create()
    {
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
        // The connector is looked up by the serialized type string, so it must match the string of
        // a connector in the current level.
        _targetsController = CommonLevelsManager.Instance.CurrentLevel.GetWorldObjectConnector<T>(_type);

        // Targets already present get elements here, and later ones arrive through the events
        // subscribed below.
        for (int i = 0; i < _targetsController.CurrentTargets.Count; i++)
        {
            AddCharacterTarget(_targetsController.CurrentTargets[i]);
        }
        _targetsController.OnTargetAdded += TargetsControllerOnOnTargetAdded;
        _targetsController.OnTargetRemoved += TargetsControllerOnOnTargetRemoved;
    }

    public void Show()
    {
        for (int i = 0; i < _targetsUi.Count; i++)
        {
            _targetsUi[i].gameObject.SetActive(true);
        }
    }

    public void Hide()
    {
        for (int i = 0; i < _targetsUi.Count; i++)
        {
            _targetsUi[i].gameObject.SetActive(false);
        }
    }

    private void AddCharacterTarget(T target)
    {
        // The new element is parented under _targetsRoot, and its Initialize binds it to the
        // target.
        UiElement uiElement = Object.Instantiate(_elementPrefab, _targetsRoot);
        uiElement.Initialize(target);
        _targetsUi.Add(uiElement);
    }

    private void RemoveTarget(T target)
    {
        // Only the first element bound to the target is removed. When none matches, FindIndex
        // returns -1 and nothing happens.
        int index = _targetsUi.FindIndex((UiElement x) => x.Target == target);
        if (index >= 0)
        {
            // Dispose runs before Destroy, and RemoveAt comes last because both earlier steps read
            // the element through index.
            _targetsUi[index].Dispose();
            Object.Destroy(_targetsUi[index].gameObject);
            _targetsUi.RemoveAt(index);
        }
    }

    private void RemoveTarget(UiElement uiElement)
    {
        if (_targetsUi.Contains(uiElement))
        {
            int index = _targetsUi.IndexOf(uiElement);
            _targetsUi[index].Dispose();
            Object.Destroy(_targetsUi[index].gameObject);
            _targetsUi.RemoveAt(index);
        }
    }

    private void TargetsControllerOnOnTargetAdded(T target)
    {
        AddCharacterTarget(target);
    }

    private void TargetsControllerOnOnTargetRemoved(T target)
    {
        RemoveTarget(target);
    }
}
