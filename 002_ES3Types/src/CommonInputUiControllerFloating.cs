/*
 * Floating joystick: the base jumps to the press point and is dragged along once the pointer
 * passes its radius, and CanShow is false when _shouldHide is set.
 */
using UnityEngine;

public class CommonInputUiControllerFloating : CommonInputUiControllerBase
{
    [SerializeField]
    private bool _shouldHide;

    protected override bool CanShow => !_shouldHide;

    protected override void OnReaderDrag(NewInputInfo info)
    {
        Vector2 stickOffset = Vector2.ClampMagnitude(info.MousePosition - _inputUiElement.RectTransform.anchoredPosition, _inputUiElement.RectTransform.rect.size.x / 2f);
        // With a radius of 100 and an offset of (150,0), stickOffset is (100,0), so the base moves
        // 50 along x toward the pointer.
        _inputUiElement.RectTransform.anchoredPosition = info.MousePosition - stickOffset;
        SetDirection(stickOffset / (_inputUiElement.RectTransform.rect.size.x / 2f));
    }

    protected override void OnReaderPointerDown(Vector2 sourcePosition)
    {
        _inputUiElement.RectTransform.anchoredPosition = sourcePosition;
    }
}
