using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using UnityEngine.UI;

/// <summary>
/// ExecuteAlways makes Unity run this component's callbacks in edit mode as well as in play mode,
/// so size changes can be seen in the editor.
/// </summary>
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
    /// <summary>
    /// Records which RectTransform properties this component drives; Unity shows driven properties
    /// as read-only in the inspector.
    /// </summary>
    private DrivenRectTransformTracker _tracker;
    private RectTransform _currentRect;
    
    public FitMode HorizontalFit
    {
        get { return default(FitMode); }
        set { }
    }

    public FitMode VerticalFit
    {
        get { return default(FitMode); }
        set { }
    }

    private RectTransform CurrentRectTransform
    {
        get { return default(RectTransform); }
    }

    private RectTransform SourceRectTransform
    {
        get { return default(RectTransform); }
    }

    protected override void OnEnable()
    {
    }

    protected override void OnDisable()
    {
    }

    protected override void OnRectTransformDimensionsChange()
    {
    }

    private void HandleSelfFittingAlongAxis(int axis)
    {
    }

    public virtual void SetLayoutHorizontal()
    {
    }

    public virtual void SetLayoutVertical()
    {
    }

    protected void SetDirty()
    {
    }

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

    /// <summary>
    /// Chosen per axis in the inspector, mirroring the three modes of Unity's ContentSizeFitter.
    /// </summary>
    public enum FitMode
    {
        Unconstrained,
        MinSize,
        PreferredSize,
    }
}
