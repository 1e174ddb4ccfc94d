/*
 * Holds the joystick's rect and stick: controllers read the rect's size and position, and
 * SetDirection places the stick.
 */
using UnityEngine;
using UnityEngine.UI;

public class CommonInputUiElement : MonoBehaviour
{
    [SerializeField]
    private RectTransform _rectTransform;
    [SerializeField]
    private Transform _stick;
    [SerializeField]
    private Image _backgroundImage;

    public RectTransform RectTransform => _rectTransform;

    public void SetDirection(Vector2 direction, float magnitude)
    {
        // A direction of (1,0) with a magnitude of 80 puts the stick at local position (80,0,0).
        _stick.localPosition = new Vector3(direction.x * magnitude, direction.y * magnitude, 0f);
    }

    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }
}
