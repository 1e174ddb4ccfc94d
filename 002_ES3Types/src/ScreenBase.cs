using System;
using System.Collections.Generic;
using Belnetor;
using UnityEngine;
using UnityEngine.UI;

public partial class ScreenBase : MonoBehaviour, IScreen {
    public event Action OnShown, OnStartHide, OnHide;

    [SerializeField] private Canvas screenCanvas;
    [SerializeField] private GraphicRaycaster raycaster;
    [SerializeField] private List<Animator> animators;
    [SerializeField] protected GameObjectsSwitcher showObjectsSwitcher;

    [SerializeField] private bool _shouldAlwaysHideWithoutAnimation;

    private List<StateMachineCustomBehaviour> screenAnimatorBehaviours;

    protected ScreenBaseShowInfo showData;
    protected ScreenBaseHideInfo hideData;

    protected bool wasShowed;

    private int hidedAnimatorsCount;

    private string snakeCaseScreenName;
    public string ScreenName => GetType().Name;
    
    public bool IsActive => showObjectsSwitcher.IsActive;
    public string SnakeCaseScreenName => snakeCaseScreenName ?? (snakeCaseScreenName = GetType().Name.ToSnakeCase());
    
    /// <summary>
    /// Normal-mode animators always count; unscaled ones count only with non-zero speed; any other
    /// update mode is not counted.
    /// </summary>
    private int ActiveAnimatorsCount
    {
        get
        {
            var cnt = 0;

            foreach (var a in animators)
                switch (a.updateMode)
                {
                    case AnimatorUpdateMode.Normal:
                        cnt++;

                        break;
                    case AnimatorUpdateMode.UnscaledTime:
                        if (Math.Abs(a.speed) > 0) cnt++;
                        break;
                }

            return cnt;
        }
    }

    protected bool ManualControlHideCallback { get; set; }

    private Action hideScreenCallback;

    private List<IScreenComponent> screenComponents;

    public virtual void Create() { }

    public virtual void Initialize(ScreenBaseShowInfo data) {
        showData = data;
    }

    public virtual void Show() {
        wasShowed = true;

        SwitchScreenActivity(true, false);
    }

    public virtual void Hide(ScreenBaseHideInfo data = null) {
        hideData = data;
        // Runs before the hide starts, not when it finishes.
        hideData?.OnHideScreenCallback?.Invoke();
        
        // Animated hide runs only when some animator counts as active and the flag allows it;
        // otherwise animators are switched off at once.
        if (ActiveAnimatorsCount > 0 && !_shouldAlwaysHideWithoutAnimation) SwitchScreenAnimatorActivity(true, ScreenHideOnStateExitEvent);
        else SwitchScreenAnimatorActivity(false);

        // Visibility goes off here only if the hide data asks for no animation and the switcher is
        // already inactive; otherwise it stays on until the animators finish.
        SwitchScreenActivity(false, true);

        OnStartHide?.Invoke();
        // Hide-start subscribers are cleared after one call, so they must resubscribe for each
        // hide.
        OnStartHide = null;
    }

    protected virtual void InvokeHideCallback() {
        hideData?.OnCompleteCallback?.Invoke();
        hideData = null;

        OnHide?.Invoke();
        OnHide = null;
    }

    private void SwitchScreenActivity(bool isActive, bool withAnimation) {
        if(isActive) SwitchVisibility(true);
        else if ((hideData == null || !hideData.WithAnimation) && !showObjectsSwitcher.IsActive) SwitchVisibility(false);
    }

    private void SwitchVisibility(bool isActive) {
        if(showObjectsSwitcher != null) showObjectsSwitcher.Switch(isActive);
        else screenCanvas.enabled = isActive;
    }

    private void ScreenHideOnStateExitEvent() {
        // Each animator exit adds one; the final step runs only when the total equals the active
        // count exactly, and the counter is never reset here.
        if (++hidedAnimatorsCount == ActiveAnimatorsCount) {
            // With manual control a subclass finishes the hide itself.
            if(ManualControlHideCallback) return;
            
            SwitchScreenAnimatorActivity(false);

            SwitchScreenActivity(false, false);
        }
    }

    protected void OnValidate() {
        // With no switcher entries, the canvas is added as the default object to toggle.
        if(showObjectsSwitcher.ObjectsSwitchActivity.Count == 0 && screenCanvas != null) showObjectsSwitcher.Add(screenCanvas, true);
    }
}
