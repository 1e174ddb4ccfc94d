/*
 * Base for on-screen input pads. It passes pointer down, up and drag events from a
 * CommonInputReader to empty virtual hooks that subclasses override, and tracks whether a pointer
 * is held and where the last drag was. Create must run before input arrives, since it does the
 * wiring. Initialize re-centres the stick, Show shows the element only if CanShow allows, and Hide
 * always hides it.
 */
using DG.Tweening;
using UnityEngine;

public class CommonInputUiControllerBase : MonoBehaviour, IScreenComponent
{
    [SerializeField]
    protected CommonInputUiElement _inputUiElement;
    [SerializeField]
    protected CommonInputReader _inputReader;
    protected Vector2 _controllerPosition;
    private bool _isInputPressed;

    protected bool IsInputPressed
    {
        get { return _isInputPressed; } private set { _isInputPressed = value; }
    }

    /// <summary>
    /// The base always allows showing; a subclass overrides this to keep the pad hidden on Show.
    /// </summary>
    protected virtual bool CanShow
    {
        get { return true; }
    }

    /// <summary>
    /// The reader is listened to once, for the life of the screen.
    /// </summary>
    public virtual void Create()
    {
        _inputReader.OnPointerDownEvent += position =>
        {
            // The flag is set before the hook runs, so an override already sees IsInputPressed as
            // true.
            IsInputPressed = true;
            OnReaderPointerDown(position);
        };
        _inputReader.OnPointerUpEvent += () =>
        {
            IsInputPressed = false;
            OnReaderPointerUp();
        };
        _inputReader.OnDragEvent += info =>
        {
            // The position is stored before the hook, so an override reads the current drag point
            // from _controllerPosition.
            _controllerPosition = info.MousePosition;
            OnReaderDrag(info);
        };
    }

    public virtual void Initialize(ScreenBaseShowInfo info)
    {
        SetDirection(Vector2.zero);
    }

    public virtual void Show()
    {
        SetActive(CanShow);
    }

    public virtual void Hide()
    {
        SetActive(false);
    }

    protected void SetActive(bool isActive)
    {
        _inputUiElement.SetActive(isActive);
    }

    /// <summary>
    /// A direction in the unit circle puts the stick that share of the pad's radius off centre.
    /// </summary>
    protected void SetDirection(Vector2 direction)
    {
        // The radius is half the element's width, so a pad 200 wide gives 100; the height is not
        // used.
        _inputUiElement.SetDirection(direction, _inputUiElement.RectTransform.rect.size.x / 2f);
    }

    /// <summary>
    /// Empty by default; a subclass overrides only the hooks it needs.
    /// </summary>
    protected virtual void OnReaderDrag(NewInputInfo info)
    {
    }

    protected virtual void OnReaderPointerUp()
    {
    }

    protected virtual void OnReaderPointerDown(Vector2 sourcePosition)
    {
    }
}
