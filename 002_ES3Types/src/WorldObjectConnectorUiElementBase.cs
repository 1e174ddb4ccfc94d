/*
 * Places a UI marker over a world target every frame. Update first switches the marker on or off
 * with _activitySwitcher. A marker allowed off-screen whose target falls outside the safe area is
 * pinned to the area's edge and turned toward the target. Any other visible marker eases toward
 * the target's screen point. Initialize must run before the first Update, because it sets Target
 * and both cameras.
 */
using System;
using UnityEngine;

public class WorldObjectConnectorUiElementBase<T> : MonoBehaviour, IDisposable where T : MonoBehaviour, IWorldObjectConnectorTarget
{
    [SerializeField]
    private Transform _targetPoint;

    [SerializeField]
    private float _positionLerpFactor;

    [Header("Offscreen")]
    [SerializeField]
    private bool _canBeOffscreen;

    [SerializeField]
    private float _borderSize;

    [SerializeField]
    private Transform _arrowPoint;

    [SerializeField]
    private GameObjectsSwitcher _offscreenSwicher;

    [SerializeField]
    private float _distanceToHideTarget;

    [SerializeField]
    private GameObjectsSwitcher _activitySwitcher;

    private Camera _currentCamera;

    private Camera _uiCamera;

    /// <summary>
    /// Written only through IsOffscreen, so _offscreenSwicher always shows the current value.
    /// </summary>
    private bool _isOffscreen;

    public T Target { get; private set; }

    private bool IsOffscreen
    {
        get
        {
            return _isOffscreen;
        }
        set
        {
            _isOffscreen = value;
            _offscreenSwicher.Switch(_isOffscreen);
        }
    }

    private void Update()
    {
        // Hidden when the target is behind the camera (negative dot with forward), but only for
        // markers not allowed off-screen, or when within _distanceToHideTarget of the camera.
        if ((!_canBeOffscreen && Vector3.Dot(_currentCamera.transform.forward, Target.WorldObjectPosition - _currentCamera.transform.position) < 0f) || Vector3.Distance(_currentCamera.transform.position, Target.WorldObjectPosition) <= _distanceToHideTarget)
        {
            _activitySwitcher.Switch(false);
            return;
        }
        _activitySwitcher.Switch(true);
        if (_canBeOffscreen)
        {
            Vector3 position = _currentCamera.WorldToScreenPoint(Target.WorldObjectPosition);
            // Negating flips x, y and z. For example, a point behind the camera projected to (300,
            // 200, -5) becomes (-300, -200, 5). It is then outside the safe area and gets clamped
            // to the lower-left border.
            if (position.z < 0f)
            {
                position *= -1f;
            }
            // Rect.Contains receives only x and y, because z is dropped in the conversion to
            // Vector2.
            IsOffscreen = (!Screen.safeArea.Contains(position));
            if (IsOffscreen)
            {
                // Clamped inside the safe area; with _borderSize 20 and a safe area from x 0 to 1080,
                // x stays within 20 to 1060.
                position.x = Mathf.Clamp(position.x, Screen.safeArea.xMin + _borderSize, Screen.safeArea.xMax - _borderSize);
                position.y = Mathf.Clamp(position.y, Screen.safeArea.yMin + _borderSize, Screen.safeArea.yMax - _borderSize);
                // ScreenToWorldPoint uses position.z, the main camera's depth, as the distance in
                // front of the UI camera.
                base.transform.position = _uiCamera.ScreenToWorldPoint(position);
                // The direction is taken from the clamped point to a fresh, unnegated projection.
                // For example, a target at x 1200 clamped to 1060 at the same y gives (140, 0),
                // which is an angle of 0.
                RotateTowardsTarget(_currentCamera.WorldToScreenPoint(Target.WorldObjectPosition) - position);
                return;
            }
        }
        // With a lerp factor of 10 and a frame time of 0.016, the marker covers 16% of the
        // remaining distance this frame.
        this.SetPosition(Time.deltaTime * _positionLerpFactor);
    }

    public virtual void Initialize(T target)
    {
        Target = target;
        _currentCamera = Camera.main;
        _uiCamera = ScreensManager.Instance.GuiCamera;
        // The default factor of 1 snaps the marker straight onto the target with no easing.
        this.SetPosition();
    }

    public virtual void Dispose()
    {
    }

    private void SetPosition(float factor = 1f)
    {
        // Vector3.Lerp clamps the factor to 0–1, so large per-frame factors also snap the marker
        // onto the target.
        base.transform.position = Vector3.Lerp(base.transform.position, _currentCamera.WorldToScreenPoint(Target.WorldObjectPosition), factor);
    }

    private void RotateTowardsTarget(Vector3 direction)
    {
        // The target's angle from Atan2 is offset by the arrow's own local z rotation, so the
        // arrow points at the target.
        float z = Mathf.Atan2(direction.y, direction.x) * 57.29578f - _arrowPoint.localRotation.eulerAngles.z;
        Vector3 eulerAngles = base.transform.eulerAngles;
        eulerAngles.z = z;
        base.transform.eulerAngles = eulerAngles;
    }
}
