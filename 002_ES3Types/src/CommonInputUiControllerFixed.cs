/*
 * Fixed-base joystick: pointer down and drag turn the pointer's offset from the base into a
 * direction of length at most one, and pointer up sets the direction to zero.
 */
using UnityEngine;

public class CommonInputUiControllerFixed : CommonInputUiControllerBase
{
    public override void Show()
    {
        SetActive(true);
    }

    protected override void OnReaderPointerDown(Vector2 sourcePosition)
    {
        RefreshDirection(sourcePosition);
    }

    protected override void OnReaderDrag(NewInputInfo info)
    {
        RefreshDirection(info.MousePosition);
    }

    protected override void OnReaderPointerUp()
    {
        SetDirection(Vector2.zero);
    }

    private void RefreshDirection(Vector2 inputPosition)
    {
        // With a radius of 100, an offset of (150,0) clamps to (100,0) and gives (1,0), while an
        // offset of (50,0) gives (0.5,0).
        Vector2 direction = Vector2.ClampMagnitude(inputPosition - _inputUiElement.RectTransform.anchoredPosition, _inputUiElement.RectTransform.rect.size.x / 2f) / (_inputUiElement.RectTransform.rect.size.x / 2f);
        SetDirection(direction);
    }
}
