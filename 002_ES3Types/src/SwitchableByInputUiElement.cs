/*
 * Shows a root object only while a pointer is held past a delay. Initialize subscribes to the
 * input reader's pointer events and sets the default visibility. A pointer down releases any
 * pending timer and takes a pooled one that activates the root after _delayToShow. A pointer up or
 * Hide releases the timer and deactivates the root. ReleaseTimer is the single place that returns
 * a timer to the pool.
 */
using UnityEngine;

public class SwitchableByInputUiElement : MonoBehaviour, IScreenComponent
{
  [SerializeField]
  private GameObject _rootObject;
  [SerializeField]
  private float _delayToShow;
  [SerializeField]
  private CommonInputReader _inputReader;
  [SerializeField]
  private bool _shouldShowOnDefault;

  private CustomUpdate.Timer _delayTimer;
  
  public void Create()
  {
    
  }

  public void Initialize(ScreenBaseShowInfo info)
  {
    // Removing before adding keeps one subscription when Initialize is called again.
    _inputReader.OnPointerDownEvent -= InputReaderOnOnPointerDownEvent;
    _inputReader.OnPointerUpEvent -= InputReaderOnOnPointerUpEvent;
    _inputReader.OnPointerDownEvent += InputReaderOnOnPointerDownEvent;
    _inputReader.OnPointerUpEvent += InputReaderOnOnPointerUpEvent;
    
    // The starting visibility comes from the inspector flag, before any pointer input.
    SwitchActivity(_shouldShowOnDefault);
  }

  public virtual void Show()
  {
    _delayTimer = CustomUpdater.Instance.TimerPool.Take();
    
    // Uses the same delay, but the timer is given StopAll rather than an activating callback, so
    // this path ends with the root hidden.
    _delayTimer.Start(_delayToShow, null, StopAll);
  }

  public virtual void Hide()
  {
    StopAll();
    
    SwitchActivity(false);
  }

  private void SwitchActivity(bool isActive)
  {
    _rootObject.SetActive(isActive);
  }

  private void StopAll()
  {
    ReleaseTimer();
    SwitchActivity(false);
  }

  /// <summary>
  /// Releasing before the delay ends cancels the pending show, so a short tap never shows the root.
  /// </summary>
  private void InputReaderOnOnPointerUpEvent()
  {
    ReleaseTimer();
    
    SwitchActivity(false);
  }

  // A released timer goes back to the pool, so it is dropped here and never released twice.
  private void ReleaseTimer()
  {
    _delayTimer?.Release();
    _delayTimer = null;
  }

  private void InputReaderOnOnPointerDownEvent(Vector2 position)
  {
    ReleaseTimer();
    
    _delayTimer = CustomUpdater.Instance.TimerPool.Take();
    
    _delayTimer.Start(_delayToShow, () =>
    {
      SwitchActivity(true);
    });
  }
}
