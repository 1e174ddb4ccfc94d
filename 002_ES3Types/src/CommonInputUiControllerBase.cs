using DG.Tweening;
using UnityEngine;

public class CommonInputUiControllerBase : MonoBehaviour, IScreenComponent
{
    [SerializeField]
    protected CommonInputUiElement _inputUiElement;
    [SerializeField]
    protected CommonInputReader _inputReader;
    /// <summary>
    /// Protected, so derived input controls can read and set it.
    /// </summary>
    protected Vector2 _controllerPosition;
    private bool _isInputPressed;

    protected bool IsInputPressed
    {
        // The setter is private, so derived classes can read this flag but cannot set it.
        get { return default(bool); } private set { }
    }

    /// <summary>
    /// Virtual, so each derived control can supply its own rule.
    /// </summary>
    protected virtual bool CanShow
    {
        get { return default(bool); }
    }

    public virtual void Create()
    {
    }

    public virtual void Initialize(ScreenBaseShowInfo info)
    {
    }

    public virtual void Show()
    {
    }

    public virtual void Hide()
    {
    }

    protected virtual void InputReaderBaseOnOnDrag(NewInputInfo info)
    {
    }

    protected virtual void ReaderOnOnPointerUpEvent()
    {
    }

    protected virtual void ReaderOnOnPointerDownEvent(Vector2 sourcePosition)
    {
    }
}
