/*
 * Sizes this RectTransform to follow another one. On each fitted axis it sets sizeDelta to the
 * source rect's width or height plus that axis's padding, and it does this at once rather than
 * through Unity's layout rebuild. Resizing happens on enable, on any change to this rect's
 * dimensions, when a fit mode is set through its property, and on Show. ExecuteAlways makes it run
 * in edit mode as well.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;

[ExecuteAlways]
public class CustomContentSizeFitter : UIBehaviour, ILayoutSelfController, ILayoutController, IScreenComponent
{
    [SerializeField]
    protected FitMode _horizontalFit;
    [SerializeField]
    protected FitMode _verticalFit;
    [SerializeField]
    private RectTransform _sourceRect;
    [SerializeField]
    private float _horizontalPadding;
    [SerializeField]
    private float _verticalPadding;
    private DrivenRectTransformTracker _tracker;
    private RectTransform _currentRect;
    
    public FitMode HorizontalFit
    {
        get { return _horizontalFit; }
        // Setting a mode through the property resizes at once, while the component is active.
        set { _horizontalFit = value; SetDirty(); }
    }

    public FitMode VerticalFit
    {
        get { return _verticalFit; }
        set { _verticalFit = value; SetDirty(); }
    }

    private RectTransform CurrentRectTransform
    {
        get
        {
            // The RectTransform is looked up on first use and then cached.
            if (_currentRect == null) _currentRect = GetComponent<RectTransform>();
            return _currentRect;
        }
    }

    private RectTransform SourceRectTransform
    {
        get { return _sourceRect; }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        SetDirty();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnRectTransformDimensionsChange()
    {
        SetDirty();
    }

    /// <summary>
    /// A fitted axis takes the source rect's size on that axis plus its padding.
    /// </summary>
    private void HandleSelfFittingAlongAxis(int axis)
    {
        FitMode fit = axis == 0 ? HorizontalFit : VerticalFit;
        // An Unconstrained axis, or a missing source rect, leaves the current size as it was.
        if (fit == FitMode.Unconstrained || SourceRectTransform == null) return;

        // Only one component of sizeDelta is replaced per call, and the other is written back
        // unchanged. For example, a source width of 300 with padding 20 on axis 0 gives
        // sizeDelta.x of 320. With stretched anchors, sizeDelta is added to the anchored size, so
        // the final width is not 320.
        Vector2 size = CurrentRectTransform.sizeDelta;
        if (axis == 0) size.x = SourceRectTransform.rect.width + _horizontalPadding;
        else size.y = SourceRectTransform.rect.height + _verticalPadding;
        CurrentRectTransform.sizeDelta = size;
    }

    public virtual void SetLayoutHorizontal()
    {
        HandleSelfFittingAlongAxis(0);
    }

    public virtual void SetLayoutVertical()
    {
        HandleSelfFittingAlongAxis(1);
    }

    /// <summary>
    /// Lays out at once; there is no layout rebuild pass to wait for.
    /// </summary>
    protected void SetDirty()
    {
        // Does nothing while the component or its object is inactive, including edit-mode calls
        // from OnRectTransformDimensionsChange.
        if (!isActiveAndEnabled) return;
        SetLayoutHorizontal();
        SetLayoutVertical();
    }

    public void Create()
    {
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
    }

    public void Show()
    {
        SetDirty();
    }

    public void Hide()
    {
    }

    /// <summary>
    /// Only Unconstrained is checked, so MinSize and PreferredSize fit in the same way.
    /// </summary>
    public enum FitMode
    {
        Unconstrained,
        MinSize,
        PreferredSize,
    }
}
