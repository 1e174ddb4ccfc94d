/*
 * Moves a scanner object after the pointer while the game reports a drag, eases it back to a
 * resting point otherwise, and casts rays from its child transforms to find the keypad button
 * beneath it. Work alternates between two phases that share one coroutine handle. Idle raycasting
 * waits a delay, then polls each frame and raises OnCollideButton for the first button found. A
 * scan, started by the listener through Scan, runs a timer while checking that the same button
 * stays underneath. A finished timer calls the success callback, a lost button cancels the scan,
 * and either way idle raycasting resumes; Initialize must run before Scan, since it creates the
 * timer and subscribes to the drag events.
 */
using System;
using CustomUpdate;
using UnityEngine;

/// <summary>
/// Drags a scanner over the keypad and reports which fingerprint button lies under it.
/// </summary>
[Il2CppDummyDll.TokenAttribute(Token = "0x20001E8")]
public class FingerPrintFinder : MonoBehaviour, IInitable, IEventHandler, IFullInititable, IDisposable
{
	/// <summary>
	/// Depth in world units in front of the main camera at which the pointer's screen position is
	/// turned into a world point.
	/// </summary>
	[Il2CppDummyDll.TokenAttribute(Token = "0x400071F")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x20")]
	[SerializeField]
	private float _finderDistanceFromCamera;

	/// <summary>
	/// Per-second rate of the easing in Update; multiplied by the frame time, it gives the fraction
	/// of the remaining gap covered in one frame.
	/// </summary>
	[Il2CppDummyDll.TokenAttribute(Token = "0x4000720")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x24")]
	[SerializeField]
	private float _moveAcceleration;

	/// <summary>
	/// Seconds idle raycasting waits before it starts looking for a button, both at start and after
	/// each scan ends or breaks.
	/// </summary>
	[Il2CppDummyDll.TokenAttribute(Token = "0x4000721")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x28")]
	[SerializeField]
	private float _delayBetweenFinds;

	/// <summary>
	/// World-space shift added to the pointer's world point, so the scanner sits apart from the
	/// pointer rather than exactly under it.
	/// </summary>
	[Il2CppDummyDll.TokenAttribute(Token = "0x4000722")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x2C")]
	[SerializeField]
	private Vector3 _finderOffset;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000723")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x38")]
	[SerializeField]
	private Transform _defaultPoint;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000724")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x40")]
	[SerializeField]
	private Transform _finishPoint;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000725")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x48")]
	[SerializeField]
	private GameObject _scanEffect;

	/// <summary>
	/// Seconds a scan must run without interruption before its success callback fires.
	/// </summary>
	[Il2CppDummyDll.TokenAttribute(Token = "0x4000726")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x50")]
	[SerializeField]
	private float _scanTime;

	/// <summary>
	/// Each child of this transform is a ray origin, cast along its own forward axis; children are
	/// tried in hierarchy order.
	/// </summary>
	[Il2CppDummyDll.TokenAttribute(Token = "0x4000727")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x58")]
	[SerializeField]
	private Transform _raycastsForwardsRoot;

	/// <summary>
	/// Position that Update eases toward; it is set to the pointer each frame while dragging and to
	/// the current resting point otherwise.
	/// </summary>
	[Il2CppDummyDll.TokenAttribute(Token = "0x4000728")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x60")]
	private Vector3 targetMovingPosition;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000729")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x6C")]
	private bool _isDragging;

	[Il2CppDummyDll.TokenAttribute(Token = "0x400072A")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x70")]
	private CameraController _cameraController;

	[Il2CppDummyDll.TokenAttribute(Token = "0x400072B")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x78")]
	private Timer _scanTimer;

	/// <summary>
	/// One handle serves both the idle search and the scan watcher, so starting either one stops
	/// the other and at most one runs at a time.
	/// </summary>
	[Il2CppDummyDll.TokenAttribute(Token = "0x400072C")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x80")]
	private Coroutine _delayedRaycastCoroutine;

	/// <summary>
	/// Resting point the finder returns to when a drag ends: the default point after Initialize and
	/// the finish point after Dispose.
	/// </summary>
	[Il2CppDummyDll.TokenAttribute(Token = "0x400072D")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x88")]
	private Transform _currentDefaultPoint;

	[Il2CppDummyDll.TokenAttribute(Token = "0x1400005A")]
	public event Action<FingerPrintButton> OnCollideButton;

	[Il2CppDummyDll.TokenAttribute(Token = "0x170001DA")]
	public CameraController CameraController
	{
		[Il2CppDummyDll.TokenAttribute(Token = "0x6000C66")]
		[Il2CppDummyDll.AddressAttribute(RVA = "0x822840", Offset = "0x822840", VA = "0x822840")]
		get
		{
			// Looks the controller up once and caches it for later reads.
			return _cameraController ?? (_cameraController = FindObjectOfType<CameraController>());
		}
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C67")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x822908", Offset = "0x822908", VA = "0x822908")]
	private void Update()
	{
		// While dragged the finder follows the pointer at its distance from the camera, shifted by the
		// offset; otherwise it returns to its resting place.
		if (_isDragging)
		{
			Vector3 pointer = Input.mousePosition;
			targetMovingPosition = Camera.main.ScreenToWorldPoint(new Vector3(pointer.x, pointer.y, _finderDistanceFromCamera)) + _finderOffset;
		}
		// The Lerp factor is clamped to 1, so a long frame snaps to the target instead of
		// overshooting; a rate of 10 and a 0.02 s frame give 0.2, closing a fifth of the gap.
		// Update keeps running after Dispose, which is how the finder travels to the finish point.
		transform.position = Vector3.Lerp(transform.position, targetMovingPosition, Mathf.Clamp01(_moveAcceleration * Time.deltaTime));
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C68")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x822BD4", Offset = "0x822BD4", VA = "0x822BD4", Slot = "5")]
	public void Initialize()
	{
		EventsManager.Instance.Subscribe(EventKeys.GameDraggingStart, this);
		EventsManager.Instance.Subscribe(EventKeys.GameDraggingEnd, this);
		// The timer is reused across repeated initializations rather than replaced.
		_scanTimer = _scanTimer ?? new Timer();
		_isDragging = false;
		_currentDefaultPoint = _defaultPoint;
		targetMovingPosition = _currentDefaultPoint.position;
		// Placing the finder directly avoids a visible glide from wherever it was left.
		transform.position = targetMovingPosition;
		SwitchScanEffectActivity(false);
		// Idle raycasting starts here; nothing is reported before the first delay has passed.
		ResumeIdleRaycasting();
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C69")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x822CD4", Offset = "0x822CD4", VA = "0x822CD4", Slot = "6")]
	public void Dispose()
	{
		EventsManager.Instance.Unsubscribe(EventKeys.GameDraggingStart, this);
		EventsManager.Instance.Unsubscribe(EventKeys.GameDraggingEnd, this);
		// Stops any scan or search before the finder is sent away, so no success callback or
		// button report follows Dispose.
		StopAll();
		_isDragging = false;
		_currentDefaultPoint = _finishPoint;
		targetMovingPosition = _currentDefaultPoint.position;
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C6A")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x822E38", Offset = "0x822E38", VA = "0x822E38", Slot = "4")]
	public void OnEvent(string eventKey, params object[] pars)
	{
		if (eventKey == EventKeys.GameDraggingStart)
		{
			_isDragging = true;
		}
		else if (eventKey == EventKeys.GameDraggingEnd)
		{
			_isDragging = false;
			// Only the end of a drag sends the finder home; while dragging, Update overwrites the
			// target every frame.
			targetMovingPosition = _currentDefaultPoint.position;
		}
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C6B")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x822F00", Offset = "0x822F00", VA = "0x822F00")]
	public void Scan(FingerPrintButton scanButton, Action successCallback)
	{
		// Cancels the idle search and any earlier scan, so the new timer and watcher are the only
		// ones running.
		StopAll();
		SwitchScanEffectActivity(true);
		// On completion the watcher is stopped before the callback runs, and then idle raycasting
		// resumes. The same button can therefore be reported and scanned again after the delay,
		// and the listener decides what a repeat scan means.
		_scanTimer.Start(_scanTime, () =>
		{
			StopAll();
			successCallback?.Invoke();
			ResumeIdleRaycasting();
		});
		// Stored in the shared handle so that a later StopAll cancels the watcher along with the
		// timer.
		_delayedRaycastCoroutine = StartCoroutine(WatchScan());

		// The scan breaks once the finder no longer lies over the scanned button.
		System.Collections.IEnumerator WatchScan()
		{
			// Checked once per frame; a miss or any other button ends the loop, including when the
			// ray origins slip off the button between frames.
			while (RaycastButton() == scanButton)
			{
				yield return null;
			}
			BreakScan();
		}
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C6C")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x82305C", Offset = "0x82305C", VA = "0x82305C")]
	private void BreakScan()
	{
		// Stops the timer so the success callback never runs for an interrupted scan, and hides
		// the effect.
		StopAll();
		ResumeIdleRaycasting();
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C6D")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x822CB0", Offset = "0x822CB0", VA = "0x822CB0")]
	private void ResumeIdleRaycasting()
	{
		StartTryRaycast();
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C6E")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x822CB4", Offset = "0x822CB4", VA = "0x822CB4")]
	private void SwitchScanEffectActivity(bool isActive)
	{
		_scanEffect.SetActive(isActive);
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C6F")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x823080", Offset = "0x823080", VA = "0x823080")]
	private void StartTryRaycast()
	{
		// Stops whatever the shared handle holds, which may be a scan watcher.
		if (_delayedRaycastCoroutine != null)
		{
			StopCoroutine(_delayedRaycastCoroutine);
		}
		_delayedRaycastCoroutine = StartCoroutine(TryRaycast());

		// Waits between finds, then reports the first button the finder lies over.
		System.Collections.IEnumerator TryRaycast()
		{
			yield return new WaitForSeconds(_delayBetweenFinds);
			FingerPrintButton button;
			// Polls every frame, with no time limit, until some ray hits a button.
			while ((button = RaycastButton()) == null)
			{
				yield return null;
			}
			// Cleared before the event is raised because the controller's handler calls Scan,
			// whose StopAll then skips stopping this coroutine while it is still running the
			// handler.
			_delayedRaycastCoroutine = null;
			OnCollideButton?.Invoke(button);
		}
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C70")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x8231C8", Offset = "0x8231C8", VA = "0x8231C8")]
	private FingerPrintButton RaycastButton()
	{
		// Returns at the first ray origin whose hit belongs to a button, so when two buttons lie
		// under different rays, the earlier child wins.
		foreach (Transform raycast in _raycastsForwardsRoot)
		{
			// The ray has no length limit and only its nearest hit is checked, so a button behind
			// another collider is not found by that ray.
			if (Physics.Raycast(raycast.position, raycast.forward, out RaycastHit hit))
			{
				// Searching the parents lets a button be hit through any collider on its child
				// objects.
				FingerPrintButton button = hit.collider.GetComponentInParent<FingerPrintButton>();
				if (button != null)
				{
					return button;
				}
			}
		}
		return null;
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C71")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x822D98", Offset = "0x822D98", VA = "0x822D98")]
	private void StopAll()
	{
		// The null check lets Dispose call this before Initialize has created the timer.
		_scanTimer?.Stop();
		if (_delayedRaycastCoroutine != null)
		{
			StopCoroutine(_delayedRaycastCoroutine);
			_delayedRaycastCoroutine = null;
		}
		// Every stop hides the scan effect; Scan turns it back on right after its own StopAll.
		SwitchScanEffectActivity(false);
	}
}
