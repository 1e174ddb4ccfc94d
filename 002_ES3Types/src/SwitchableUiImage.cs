/*
 * Binds a button to a switchable element. Initialize(callback, delegate) stores both, subscribes
 * to clicks and shows the inactive state. Each click asks the delegate for the current state,
 * switches the element to it, and then runs the callback. The screen-level Initialize also resets
 * the element to inactive.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SwitchableUiImage : MonoBehaviour, IScreenComponent
{
  [SerializeField]
  private Button _button;
  [SerializeField]
  private SwitchableUiElementBase _switchableUiElement;

  private Action _clickCallback;
  private IsActive _activeDelegate;

  public void Create()
  {
  }

  public void Initialize(ScreenBaseShowInfo info)
  {
    Refresh(false);
  }

  public void Show()
  {
  }

  public void Hide()
  {
  }

  /// <summary>
  /// Removing before adding keeps one listener when called again.
  /// </summary>
  public void Initialize(Action clickCallback, IsActive activeDelegate)
  {
    _clickCallback = clickCallback;
    _activeDelegate = activeDelegate;
    
    _button.onClick.RemoveListener(OnButtonClicked);
    _button.onClick.AddListener(OnButtonClicked);
    
    Refresh(false);
  }
  
  public void Refresh()
  {
    // Needs the delegate overload of Initialize to have run first, because the delegate is called
    // without a null check.
    Refresh(_activeDelegate());
  }

  public virtual void Refresh(bool isActive)
  {
    _switchableUiElement.SwitchActivity(isActive);
  }

  private void OnButtonClicked()
  {
    // The element is refreshed before the callback, so it shows the state the delegate reports
    // before the click is handled.
    Refresh();
    
    _clickCallback?.Invoke();
  }
  
  #region Editor

  private void OnValidate()
  {
    if (_button == null)
    {
      _button = GetComponent<Button>();
    }
  }

  #endregion


  public delegate bool IsActive();
}
