/*
 * Base for UI screens: it turns a canvas or object switcher on and off, forwards each lifecycle
 * step to child screen components, and raises events around showing and hiding. Create collects
 * child components and the animators' custom state behaviours. Initialize stores the show data,
 * and Show enables the animators and visibility. Hide either switches everything off at once or,
 * when animated, keeps the screen visible and counts animator state exits until all active
 * animators have finished. Completion callbacks and OnHide fire only when visibility finally goes
 * off.
 */
using System;
using System.Collections.Generic;
using Belnetor;
using UnityEngine;
using UnityEngine.UI;

public partial class ScreenBase : MonoBehaviour, IScreen {
    public event Action OnShown, OnStartHide, OnHide;
    public event Action<ScreenBase, ScreenBaseShowInfo> OnShowStarted;
    public event Action<ScreenBase, ScreenBaseHideInfo> OnHideAnimStarted;

    [SerializeField] private Canvas screenCanvas;
    [SerializeField] private GraphicRaycaster raycaster;
    [SerializeField] private List<Animator> animators;
    [SerializeField] protected GameObjectsSwitcher showObjectsSwitcher;

    [SerializeField] private bool _shouldAlwaysHideWithoutAnimation;

    private List<StateMachineCustomBehaviour> screenAnimatorBehaviours;

    protected ScreenBaseShowInfo showData;
    protected ScreenBaseHideInfo hideData;

    protected bool wasShowed;

    /// <summary>
    /// Number of animator state exits seen since the animators were last switched; compared with
    /// ActiveAnimatorsCount to detect the end of an animated hide.
    /// </summary>
    private int hidedAnimatorsCount;

    private string snakeCaseScreenName;
    public string ScreenName => GetType().Name;
    public Source.ScreenType ScreenType { get; protected set; }
    
    public bool IsActive => showObjectsSwitcher.IsActive;
    /// <summary>
    /// Computed once on first access and cached afterwards.
    /// </summary>
    public string SnakeCaseScreenName => snakeCaseScreenName ?? (snakeCaseScreenName = GetType().Name.ToSnakeCase());
    
    /// <summary>
    /// Only animators that can actually progress are counted. Normal mode always counts,
    /// UnscaledTime counts only with a nonzero speed, and any other mode is ignored. Example:
    /// Normal, UnscaledTime at speed 0 and AnimatePhysics gives 1.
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

    /// <summary>
    /// When set, the final step of an animated hide is skipped, so the subclass must switch
    /// visibility off and raise the callbacks itself.
    /// </summary>
    protected bool ManualControlHideCallback { get; set; }

    private Action hideScreenCallback;

    private List<IScreenComponent> screenComponents;

    public virtual void Create() {
        // Inactive children are included. Initialize and Show iterate this list without a null
        // check, so Create must run first; Hide does tolerate its absence.
        screenComponents = new List<IScreenComponent>(GetComponentsInChildren<IScreenComponent>(true));
        screenAnimatorBehaviours = new List<StateMachineCustomBehaviour>();
        foreach (var a in animators) screenAnimatorBehaviours.AddRange(a.GetBehaviours<StateMachineCustomBehaviour>());
        foreach (var component in screenComponents) component.Create();
    }

    public virtual void Initialize(ScreenBaseShowInfo data) {
        showData = data;
        foreach (var component in screenComponents) component.Initialize(data);
    }

    public void Show(ScreenBaseShowInfo data) {
        Initialize(data);
        Show();
    }

    /// <summary>
    /// Order: animators on, visibility on, OnShowStarted with the stored show data, components
    /// shown, then OnShown.
    /// </summary>
    public virtual void Show() {
        wasShowed = true;

        SwitchScreenAnimatorActivity(true);
        SwitchScreenActivity(true, false);
        OnShowStarted?.Invoke(this, showData);
        foreach (var component in screenComponents) component.Show();
        OnShown?.Invoke();
    }

    public virtual void Hide(ScreenBaseHideInfo data = null) {
        hideData = data;
        // The hide data's screen callback runs first, before any animator or visibility change.
        hideData?.OnHideScreenCallback?.Invoke();
        
        // Animated hide runs only when some animator counts as active, the flag allows it and the
        // hide data asks for it; otherwise animators are switched off at once.
        var withAnimation = ActiveAnimatorsCount > 0 && !_shouldAlwaysHideWithoutAnimation && hideData != null && hideData.ShouldHideWithAnimation;
        if (withAnimation) SwitchScreenAnimatorActivity(true, ScreenHideOnStateExitEvent);
        else SwitchScreenAnimatorActivity(false);

        // Visibility goes off here unless the hide is animated; then it stays on until the
        // animators finish.
        SwitchScreenActivity(false, withAnimation);
        if (screenComponents != null) foreach (var component in screenComponents) component.Hide();

        OnHideAnimStarted?.Invoke(this, data);
        OnStartHide?.Invoke();
        // OnStartHide is cleared after firing, so its subscribers are called once and must
        // subscribe again for the next hide.
        OnStartHide = null;
    }

    protected virtual void InvokeHideCallback() {
        // Clearing hideData and OnHide after use keeps one hide's callbacks from running on the
        // next hide.
        hideData?.OnCompleteCallback?.Invoke();
        hideData = null;

        OnHide?.Invoke();
        OnHide = null;
    }

    private void SwitchScreenActivity(bool isActive, bool withAnimation) {
        if(isActive) SwitchVisibility(true);
        else if (!withAnimation) {
            SwitchVisibility(false);
            InvokeHideCallback();
        }
    }

    /// <summary>
    /// Switching resets the exit counter. Handlers are removed before being added again, so
    /// repeated animated hides never attach twice; a non-null onStateExit attaches
    /// ScreenHideOnStateExitEvent.
    /// </summary>
    private void SwitchScreenAnimatorActivity(bool isActive, Action onStateExit = null) {
        hidedAnimatorsCount = 0;
        foreach (var a in animators) a.enabled = isActive;
        if (screenAnimatorBehaviours == null) return;
        foreach (var b in screenAnimatorBehaviours) {
            b.OnStateExitEvent -= ScreenHideOnStateExitEvent;
            if (onStateExit != null) b.OnStateExitEvent += ScreenHideOnStateExitEvent;
        }
    }

    /// <summary>
    /// The object switcher takes precedence; the canvas is used only when no switcher is assigned.
    /// </summary>
    private void SwitchVisibility(bool isActive) {
        if(showObjectsSwitcher != null) showObjectsSwitcher.Switch(isActive);
        else screenCanvas.enabled = isActive;
    }

    private void ScreenHideOnStateExitEvent() {
        // Each animator exit adds one; the final step runs when the total equals the active count.
        if (++hidedAnimatorsCount == ActiveAnimatorsCount) {
            // This runs before the animators are switched off, so in manual mode they stay
            // enabled.
            if(ManualControlHideCallback) return;
            
            SwitchScreenAnimatorActivity(false);

            // Passing false for withAnimation makes SwitchScreenActivity hide the screen and run
            // the hide callbacks.
            SwitchScreenActivity(false, false);
        }
    }

    protected void OnValidate() {
        // In the editor, an empty switcher gets the screen canvas registered with it, so
        // visibility goes through the switcher.
        if(showObjectsSwitcher.ObjectsSwitchActivity.Count == 0 && screenCanvas != null) showObjectsSwitcher.Add(screenCanvas, true);
    }
}
