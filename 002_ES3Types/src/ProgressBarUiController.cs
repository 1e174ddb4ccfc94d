/*
 * Draws a lock's circular progress bar and turns its arrow with the lock's crank. Initialize needs
 * a ProgressBarUiScreenShowInfo to get the lock controller, and then Setup builds the bar from the
 * lock settings. Each checkpoint becomes zone data, measured in steps, plus rotated marker and
 * radial-fill images. Show must come after Initialize, because it reads the controller to place
 * the arrow and enables Update. Each frame, Update rotates the arrow by the crank input and checks
 * it against every zone. It notifies the controller when the arrow reaches an unpassed checkpoint
 * and flags the filling state inside warning zones. Hide stops the per-frame work.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ProgressBarUiController : MonoBehaviour, IScreenComponent
{
    [SerializeField] private ScreenBase rootScreen = null;

    [SerializeField] private RectTransform arrowRootRect = null;

    [SerializeField] private RectTransform _arrowTransform = null;

    [SerializeField] private RectTransform _openingZonePrefab = null;

    [SerializeField] private RectTransform _openingZoneCompletedPrefab = null;

    [SerializeField] private Image _progressOpenPrefab = null;

    [SerializeField] private Image _completeOpenPrefab = null;

    [SerializeField] private Image _backgroundProgressOpenPrefab = null;

    [SerializeField] private RectTransform _backgroundBar = null;

    private float _step = 0f;

    private SimpleLockController _lockController = null;

    private List<ProgressBarZoneInfo> _zoneInfos = null;

    private bool _isActive = false;

    private bool _isFillingState = false;

    private bool IsFillingState
    {
        get => _isFillingState;
        set => _isFillingState = value;
    }

    private void Update()
    {
        if (!_isActive)
            return;

        // The crank position scaled by step degrees is a per-frame change, so holding the crank
        // keeps the arrow turning. A position of 0.5 with 36-degree steps lowers z by 18 degrees
        // each frame.
        var move = _lockController.GetCrankPosition() * _step;

        var eulerAngles = _arrowTransform.rotation.eulerAngles;
        var currentAngle = eulerAngles.z - move;

        ChangeArrowPosition(currentAngle);
        CheckArrowInZone();
    }

    private void Setup()
    {
        // Degrees in one step; MaxStep 7 gives 51.43.
        _step = 360f / _lockController.Settings.MaxStep;
        _zoneInfos = new List<ProgressBarZoneInfo>();

        // current walks the circle in steps and advances by WarningDelta in total per checkpoint.
        // It moves FullscreenDelta here and the remainder later. So from 0, a checkpoint with
        // WarningDelta 3 puts the next start at 3.
        float current = _lockController.Settings.RotationAtStart;

        for (int i = 0; i < _lockController.Settings.CheckPoints.Length; i++)
        {
            var zonesInfo = new ProgressBarZoneInfo();

            var zone = _lockController.Settings.CheckPoints[i];

            zonesInfo.Type = zone.Stage;
            zonesInfo.StartPoint = current;
            // Without rounding, this reduces to current minus half of WarningDelta. With current 2
            // and WarningDelta 5, that places RangeFrom at -0.5.
            zonesInfo.RangeFrom =
                current - (zone.FullscreenDelta + (zone.WarningDelta - zone.FullscreenDelta) / 2 - zone.FullscreenDelta / 2);

            zonesInfo.Range = zone.WarningDelta - zone.FullscreenDelta;

            current += zone.FullscreenDelta;

            // Set on every pass, so the arrow root ends at the last checkpoint's start angle.
            arrowRootRect.rotation = Quaternion.AngleAxis(zonesInfo.StartPoint * _step, Vector3.forward);

            var rect = Instantiate(_openingZonePrefab, _backgroundBar);
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, _backgroundBar.sizeDelta.y + 50);
            // Abs turns a negative RangeFrom into its positive mirror, so -0.5 steps becomes 0.5
            // steps times _step degrees.
            rect.transform.rotation = Quaternion.AngleAxis(Mathf.Abs(zonesInfo.RangeFrom) * _step, Vector3.forward);

            // Passed checkpoints get the completed marker, so progress stays visible when the bar
            // is rebuilt.
            var rectForStartPoint = Instantiate(zone.IsCheckpointPassed ? _openingZoneCompletedPrefab : _openingZonePrefab, _backgroundBar);
            rectForStartPoint.sizeDelta = new Vector2(rectForStartPoint.sizeDelta.x, _backgroundBar.sizeDelta.y + 50);
            rectForStartPoint.transform.rotation = Quaternion.AngleAxis(Mathf.Abs(zonesInfo.StartPoint) * _step, Vector3.forward);

            current += zone.WarningDelta - zone.FullscreenDelta;

            // The radial fill is parented to the zone rect and inherits its rotation, so it starts
            // at RangeFrom.
            var image = Instantiate(zone.Stage == SimpleLockController.StageType.Success
                ? _completeOpenPrefab : _progressOpenPrefab, rect);
            // With MaxStep 10 and Range 4 steps, fill is 0.4 of the circle.
            image.fillAmount = 1f / _lockController.Settings.MaxStep * zonesInfo.Range;

            rect.gameObject.SetActive(true);

            image.type = Image.Type.Filled;
            image.fillMethod = Image.FillMethod.Radial360;

            _zoneInfos.Add(zonesInfo);
        }
    }

    private void ChangeArrowPosition(float angle)
    {
        _arrowTransform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    private float ProgressBarRatio(float angle)
    {
        // Maps degrees to the part of the circle remaining: 0 gives 1, 90 gives 0.75, 360 gives 0.
        return (360 - angle) / 360;
    }

    private void CheckArrowInZone()
    {
        var eulerAngles = _arrowTransform.rotation.eulerAngles;
        var currentZ = eulerAngles.z;

        for (int i = 0; i < _zoneInfos.Count; i++)
        {
            var zone = _zoneInfos[i];
            // Zones lie in steps and the arrow in degrees; a passed checkpoint is not notified again.
            if (!_lockController.Settings.CheckPoints[i].IsCheckpointPassed &&
                Mathf.Abs(Mathf.DeltaAngle(zone.StartPoint * _step, currentZ)) < 0.05f)
            {
                _lockController.NotifyCheckpoint();
            }

            // Converts the zone's step bounds to degrees and compares them with the raw euler z.
            // RangeFrom 2 and Range 4 with 30-degree steps gives 60 to 180.
            if (zone.Type == SimpleLockController.StageType.Warning &&
            currentZ > zone.RangeFrom * _step && currentZ < (zone.RangeFrom + zone.Range) * _step)
            {
                IsFillingState = true;
            }
        }
    }

    public void Show()
    {
        _isActive = true;
        // Starts the arrow at the lock's initial angle before Update begins adding crank movement.
        ChangeArrowPosition(_lockController.InitialAngle);
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
        // Moving the bar to last sibling draws it above the other children of its parent.
        base.transform.SetAsLastSibling();
        // Any other info type leaves the bar without a controller or zones.
        if (!(info is ProgressBarUiScreenShowInfo infoForProgress))
        return;

        _lockController = infoForProgress.LockController;
        rootScreen = infoForProgress.RootScreen;

        Setup();
    }

    public void Hide()
    {
        _isActive = false;
    }

    public void Create()
    {
        base.gameObject.SetActive(true);
    }
}
