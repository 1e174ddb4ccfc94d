/*
 * Moves a rig object toward the pose described by a named CameraInfo preset, easing a little each
 * frame in LateUpdate; its Camera is either assigned or found by Awake on the rig or below it.
 * SetNewCameraInfo picks a preset from cameraInfos and hands it to ApplyNewSettings. That method
 * either snaps to the new pose or starts DOTween blends whose end points are re-read on every
 * step, then eases the follow and look speeds back to the preset's own. Between switches,
 * UpdateCamera pulls the rig toward a position built from the followed transform plus offsets, and
 * toward a rotation that faces a look target or keeps the preset angle. It writes only the axes
 * allowed by the controlled-axis masks. Shake jitters the camera's local position and SwitchSize
 * tweens its size, both alongside the follow; Awake runs Initialize, and OnDisable stops blends
 * and shake through Dispose.
 */
using System;
using System.Runtime.InteropServices;
using DG.Tweening;
using DG.Tweening.Core;
using Il2CppDummyDll;
using FieldOffsetAttribute = Il2CppDummyDll.FieldOffsetAttribute;
using UnityEngine;

[Token(Token = "0x200005F")]
public class CameraController : MonoBehaviour, IFullInititable, IInitable, IDisposable
{
	[Token(Token = "0x17000057")]
	public Camera CurrentCamera
	{
		[Token(Token = "0x600029D")]
		[Address(RVA = "0x873384", Offset = "0x873384", VA = "0x873384")]
		get
		{
			// Stays null if Awake finds no Camera on this object or below it, and CameraSize and
			// ApplyNewSettings use it without a check.
			return this.currentCamera;
		}
	}

	[Token(Token = "0x17000058")]
	public CameraInfo CurrentCameraInfo
	{
		[Token(Token = "0x600029E")]
		[Address(RVA = "0x87338C", Offset = "0x87338C", VA = "0x87338C")]
		get
		{
			return this.currentCameraInfo;
		}
	}

	[Token(Token = "0x17000059")]
	public Vector3 Position
	{
		[Token(Token = "0x600029F")]
		[Address(RVA = "0x873394", Offset = "0x873394", VA = "0x873394")]
		get
		{
			// This is the rig's transform; the shake writes the camera's local position instead,
			// so the follow pose and the jitter do not overwrite each other.
			return base.transform.position;
		}
		[Token(Token = "0x60002A0")]
		[Address(RVA = "0x8733DC", Offset = "0x8733DC", VA = "0x8733DC")]
		set
		{
			base.transform.position = value;
		}
	}

	[Token(Token = "0x1700005A")]
	public Quaternion Rotation
	{
		[Token(Token = "0x60002A1")]
		[Address(RVA = "0x873454", Offset = "0x873454", VA = "0x873454")]
		get
		{
			return base.transform.rotation;
		}
		[Token(Token = "0x60002A2")]
		[Address(RVA = "0x87349C", Offset = "0x87349C", VA = "0x87349C")]
		set
		{
			base.transform.rotation = value;
		}
	}

	[Token(Token = "0x1700005B")]
	public Transform CurrentTarget
	{
		[Token(Token = "0x60002A3")]
		[Address(RVA = "0x87351C", Offset = "0x87351C", VA = "0x87351C")]
		get
		{
			return this.currentTarget;
		}
		[Token(Token = "0x60002A4")]
		[Address(RVA = "0x873524", Offset = "0x873524", VA = "0x873524")]
		set
		{
			// Only swaps the followed transform: the next LateUpdate eases toward it at the
			// current follow speed, and a running switch blend re-reads TargetPosition and heads
			// there too.
			this.currentTarget = value;
		}
	}

	[Token(Token = "0x1700005C")]
	public Transform CurrentLookTarget
	{
		[Token(Token = "0x60002A5")]
		[Address(RVA = "0x8736C8", Offset = "0x8736C8", VA = "0x8736C8")]
		get;
		[Token(Token = "0x60002A6")]
		[Address(RVA = "0x8736D0", Offset = "0x8736D0", VA = "0x8736D0")]
		set;
	}

	[Token(Token = "0x1700005D")]
	public bool UseLookForward
	{
		[Token(Token = "0x60002A7")]
		[Address(RVA = "0x8736D8", Offset = "0x8736D8", VA = "0x8736D8")]
		get;
		[Token(Token = "0x60002A8")]
		[Address(RVA = "0x8736E0", Offset = "0x8736E0", VA = "0x8736E0")]
		set;
	}

	[Token(Token = "0x1700005E")]
	public Vector3 AdditionalRotationOffset
	{
		[Token(Token = "0x60002A9")]
		[Address(RVA = "0x8736EC", Offset = "0x8736EC", VA = "0x8736EC")]
		get;
		[Token(Token = "0x60002AA")]
		[Address(RVA = "0x8736FC", Offset = "0x8736FC", VA = "0x8736FC")]
		set;
	}

	[Token(Token = "0x1700005F")]
	public VectorAxis CurrentControlledPositionAxis
	{
		[Token(Token = "0x60002AB")]
		[Address(RVA = "0x87370C", Offset = "0x87370C", VA = "0x87370C")]
		get;
		[Token(Token = "0x60002AC")]
		[Address(RVA = "0x873714", Offset = "0x873714", VA = "0x873714")]
		set;
	}

	[Token(Token = "0x17000060")]
	public VectorAxis CurrentControlledRotationAxis
	{
		[Token(Token = "0x60002AD")]
		[Address(RVA = "0x87371C", Offset = "0x87371C", VA = "0x87371C")]
		get;
		[Token(Token = "0x60002AE")]
		[Address(RVA = "0x873724", Offset = "0x873724", VA = "0x873724")]
		set;
	}

	[Token(Token = "0x17000061")]
	public float AdditionalPositionOffset
	{
		[Token(Token = "0x60002AF")]
		[Address(RVA = "0x87372C", Offset = "0x87372C", VA = "0x87372C")]
		get
		{
			return this.additionalOffset;
		}
		[Token(Token = "0x60002B0")]
		[Address(RVA = "0x873734", Offset = "0x873734", VA = "0x873734")]
		set
		{
			// The extra distance moves the camera further along its preset offset.
			this.additionalOffset = value;
			// The direction comes from the offset in effect now, and ApplyNewSettings rebuilds the
			// vector from the stored distance on each switch; a zero offset normalizes to zero, so
			// the extra distance then has no effect.
			this.additionalOffsetVector = this.targetPositionOffset.normalized * value;
		}
	}

	[Token(Token = "0x17000062")]
	public float CameraSize
	{
		[Token(Token = "0x60002B1")]
		[Address(RVA = "0x8737F8", Offset = "0x8737F8", VA = "0x8737F8")]
		get
		{
			// The same number means orthographic half-height in units or vertical field of view in
			// degrees, depending on the mode active now, e.g. 5 for orthographic or 60 for
			// perspective.
			return this.currentCamera.orthographic ? this.currentCamera.orthographicSize : this.currentCamera.fieldOfView;
		}
		[Token(Token = "0x60002B2")]
		[Address(RVA = "0x873850", Offset = "0x873850", VA = "0x873850")]
		private set
		{
			// The property is chosen at write time, so a size tween that spans a change of
			// orthographic mode writes into the other property from then on.
			if (this.currentCamera.orthographic)
				this.currentCamera.orthographicSize = value;
			else
				this.currentCamera.fieldOfView = value;
		}
	}

	[Token(Token = "0x17000063")]
	private Vector3 CurrentTargetPosition
	{
		[Token(Token = "0x60002B3")]
		[Address(RVA = "0x873610", Offset = "0x873610", VA = "0x873610")]
		get
		{
			// Without a target the offset is a place in the world.
			return this.currentTarget != null ? this.currentTarget.position : Vector3.zero;
		}
	}

	[Token(Token = "0x17000064")]
	public bool UseTargetForwardForPosition
	{
		[Token(Token = "0x60002B4")]
		[Address(RVA = "0x8738C0", Offset = "0x8738C0", VA = "0x8738C0")]
		get
		{
			return this.useTargetForwardForPosition;
		}
		[Token(Token = "0x60002B5")]
		[Address(RVA = "0x8738C8", Offset = "0x8738C8", VA = "0x8738C8")]
		set
		{
			this.useTargetForwardForPosition = value;
		}
	}

	[Token(Token = "0x17000065")]
	private Vector3 TargetPosition
	{
		[Token(Token = "0x60002B6")]
		[Address(RVA = "0x87394C", Offset = "0x87394C", VA = "0x87394C")]
		get
		{
			// E.g. preset offset (0,10,-10) with an additional distance of 2 adds (0,1.41,-1.41),
			// putting the camera at (0,11.41,-11.41) from the target.
			return this.CalculatePositionOffset(this.targetPositionOffset + this.additionalOffsetVector);
		}
	}

	[Token(Token = "0x17000066")]
	private Quaternion TargetRotation
	{
		[Token(Token = "0x60002B7")]
		[Address(RVA = "0x873C00", Offset = "0x873C00", VA = "0x873C00")]
		get
		{
			// With a look target the camera turns to it, otherwise it keeps the preset's angle.
			Quaternion rotation = this.CurrentLookTarget != null ? Quaternion.LookRotation(this.LookDirection) : this.targetRotationOffset;
			// The extra rotation multiplies on the right, so it turns the camera in its own frame
			// after facing the look target; e.g. (10,0,0) pitches it 10 degrees down from the look
			// direction.
			return rotation * Quaternion.Euler(this.AdditionalRotationOffset);
		}
	}

	[Token(Token = "0x17000067")]
	private Vector3 TargetLookRotation
	{
		[Token(Token = "0x60002BA")]
		[Address(RVA = "0x873CE4", Offset = "0x873CE4", VA = "0x873CE4")]
		get
		{
			return this.TargetRotation.eulerAngles;
		}
	}

	[Token(Token = "0x17000068")]
	public Quaternion TargetRotationOffset
	{
		[Token(Token = "0x60002BB")]
		[Address(RVA = "0x873E88", Offset = "0x873E88", VA = "0x873E88")]
		get
		{
			return this.targetRotationOffset;
		}
	}

	[Token(Token = "0x17000069")]
	private Vector3 LookDirection
	{
		[Token(Token = "0x60002BC")]
		[Address(RVA = "0x873F80", Offset = "0x873F80", VA = "0x873F80")]
		get
		{
			// TargetRotation calls this only after checking CurrentLookTarget for null; with
			// UseLookForward the camera copies the target's facing instead of looking at it.
			if (this.UseLookForward)
				return this.CurrentLookTarget.forward;
			// Aims at a point raised above the target's pivot; e.g. target at (0,0,0), correction
			// 1.5 and camera at (0,10,-10) give the direction (0,-8.5,10).
			return this.CurrentLookTarget.position + Vector3.up * this.lookTargetCorrectionOffset - this.Position;
		}
	}

	[Token(Token = "0x1700006A")]
	private float FollowDeltaTime
	{
		[Token(Token = "0x60002BD")]
		[Address(RVA = "0x874100", Offset = "0x874100", VA = "0x874100")]
		get
		{
			// With no preset yet, or the flag off, following uses scaled time and so stops when
			// Time.timeScale is 0; the unscaled choice keeps it moving during a pause.
			return this.currentCameraInfo != null && this.currentCameraInfo.IsUnscaleFollowTime ? Time.unscaledDeltaTime : Time.deltaTime;
		}
	}

	[Token(Token = "0x1700006B")]
	private float LookDeltaTime
	{
		[Token(Token = "0x60002BE")]
		[Address(RVA = "0x87412C", Offset = "0x87412C", VA = "0x87412C")]
		get
		{
			// Same rule as FollowDeltaTime, driven by the preset's look flag and used by the
			// rotation step.
			return this.currentCameraInfo != null && this.currentCameraInfo.IsUnscaleLookTime ? Time.unscaledDeltaTime : Time.deltaTime;
		}
	}

	[Token(Token = "0x60002BF")]
	[Address(RVA = "0x874158", Offset = "0x874158", VA = "0x874158")]
	private void Awake()
	{
		// A camera set in the inspector is kept; Initialize must come after this, since it writes
		// to the camera.
		if (this.currentCamera == null)
			this.currentCamera = base.GetComponentInChildren<Camera>();
		this.Initialize();
	}

	[Token(Token = "0x60002C0")]
	[Address(RVA = "0x87438C", Offset = "0x87438C", VA = "0x87438C")]
	private void OnDisable()
	{
		// Stops blends and shake but keeps the chosen preset, targets and offsets.
		this.Dispose();
	}

	[Token(Token = "0x60002C1")]
	[Address(RVA = "0x8743A4", Offset = "0x8743A4", VA = "0x8743A4", Slot = "4")]
	public void Initialize()
	{
		// Defaults are restored first so the forced snap below is computed from the default target
		// and axis masks; isForce makes the first pose immediate instead of a blend from wherever
		// the rig was placed.
		this.ResetDefault();
		this.SetNewCameraInfo(this.defaultCameraType, null, null, true);
	}

	[Token(Token = "0x60002C2")]
	[Address(RVA = "0x8743A8", Offset = "0x8743A8", VA = "0x8743A8", Slot = "5")]
	public void Dispose()
	{
		// Kill does not complete a tween, so the OnComplete callbacks of these blends, including a
		// pending switchCallback or SwitchSize callback, never run.
		this.switchSizeTweener?.Kill();
		this.switchPositionTweener?.Kill();
		this.switchRotationTweener?.Kill();
		this.switchPositionFollowTweener?.Kill();
		this.switchRotationFollowTweener?.Kill();
		this.isShake = false;
		this.shakeCallback = null;
	}

	[Token(Token = "0x60002C3")]
	[Address(RVA = "0x8742AC", Offset = "0x8742AC", VA = "0x8742AC")]
	public void SetNewCameraInfo(string type, [Optional] Action switchCallback, [Optional] Action setupCallback, bool isForce = false)
	{
		// An unknown type falls back to the default preset.
		CameraInfo info = Array.Find(this.cameraInfos, i => i.Type == type) ?? Array.Find(this.cameraInfos, i => i.Type == this.defaultCameraType);
		// Array.Find returns the first match, so with duplicate types the earlier entry wins, and
		// it throws on a null cameraInfos array. Null here means neither the requested nor the
		// default type exists, and the current preset stays.
		if (info == null)
		{
			Debug.LogWarning("No camera info of type " + type);
			return;
		}
		// Recorded before the preset changes so ApplyNewSettings can match it against
		// SwitchSettings.PrevCameraTypes; it is null on the first switch and equals the new type
		// when the same preset is applied again.
		this.prevCameraType = this.currentCameraInfo?.Type;
		this.currentCameraInfo = info;
		this.ApplyNewSettings(isForce, switchCallback, setupCallback);
	}

	[Token(Token = "0x60002C4")]
	[Address(RVA = "0x874A28", Offset = "0x874A28", VA = "0x874A28")]
	public void Shake([Optional] Action callback)
	{
		this.Shake(this.defaultShakeInfo, callback);
	}

	[Token(Token = "0x60002C5")]
	[Address(RVA = "0x874A40", Offset = "0x874A40", VA = "0x874A40")]
	public void Shake(CameraShakeInfo shakeInfo, [Optional] Action callback)
	{
		// A new shake replaces a running one outright, and the replaced shake's callback is never
		// called.
		this.currentShakeInfo = shakeInfo;
		this.shakeCallback = callback;
		this.isShake = true;
	}

	[Token(Token = "0x60002C6")]
	[Address(RVA = "0x874A58", Offset = "0x874A58", VA = "0x874A58")]
	public void SwitchSize(TweenInfo info, [Optional] Action callback, bool isForce = false)
	{
		// A running size blend is replaced rather than queued.
		this.switchSizeTweener?.Kill();
		if (isForce || info.Duration <= 0f)
		{
			this.CameraSize = info.Value;
			callback?.Invoke();
			return;
		}
		// The start is captured once and the tween drives a 0-to-1 parameter with linear easing,
		// so only info.Curve shapes the blend; e.g. 5 to 8 with an empty curve gives 6.5 at t 0.5.
		// LerpUnclamped lets curve values above 1 overshoot.
		float from = this.CameraSize;
		this.switchSizeTweener = DOTween.To(() => 0f, t => this.CameraSize = Mathf.LerpUnclamped(from, info.Value, Evaluate(info.Curve, t)), 1f, info.Duration).SetEase(Ease.Linear).OnComplete(() => callback?.Invoke());
	}

	[Token(Token = "0x60002C7")]
	[Address(RVA = "0x874C4C", Offset = "0x874C4C", VA = "0x874C4C")]
	private void LateUpdate()
	{
		// LateUpdate runs after all Update calls of the frame, so the targets have already moved
		// when the camera follows them.
		this.UpdateCamera();
	}

	[Token(Token = "0x60002C8")]
	[Address(RVA = "0x874C50", Offset = "0x874C50", VA = "0x874C50")]
	public void UpdateCamera()
	{
		if (this.currentCameraInfo == null)
			return;
		if (this.shouldSetNewInfoInUpdate)
		{
			// When enabled, edits to the current preset's offset and angle show every frame; the
			// additional offset vector is not rebuilt here.
			this.targetPositionOffset = this.currentCameraInfo.PositionOffset;
			this.targetRotationOffset = Quaternion.Euler(this.currentCameraInfo.Angle);
		}
		// While a switch blends, its tweens move the camera.
		if (this.switchPositionTweener == null || !this.switchPositionTweener.IsActive())
		{
			// Each frame closes speed times delta of the remaining gap; e.g. speed 5 at 0.02 s
			// closes 10%, so 10 units becomes 9. Once speed times delta reaches 1, Lerp clamps and
			// the rig snaps.
			Vector3 position = Vector3.Lerp(this.Position, this.TargetPosition, this.currentFollowSpeed * this.FollowDeltaTime);
			// Axes outside the controlled mask keep the rig's current value and move only if
			// something else moves them.
			this.Position = Mask(this.Position, position, this.CurrentControlledPositionAxis);
			Vector3 euler = Quaternion.Slerp(this.Rotation, this.TargetRotation, this.currentLookSpeed * this.LookDeltaTime).eulerAngles;
			// Masking works on Euler angles, which Unity reports in the 0 to 360 range, so a
			// masked axis keeps the rig's current angle.
			this.Rotation = Quaternion.Euler(Mask(this.Rotation.eulerAngles, euler, this.CurrentControlledRotationAxis));
		}
		if (this.isShake)
		{
			// The camera shakes around the rig, less and less, until the duration runs out.
			float delta = this.currentShakeInfo.IsUnscale ? Time.unscaledDeltaTime : Time.deltaTime;
			// Duration and Amount fall at the same rate; e.g. Duration 0.5, Amount 0.3 and
			// DecreaseFactor 1 fade the jitter out after 0.3 s and end the shake at 0.5 s. With a
			// DecreaseFactor of 0 the shake never ends.
			this.currentShakeInfo.Duration -= delta * this.currentShakeInfo.DecreaseFactor;
			this.currentShakeInfo.Amount = Mathf.Max(0f, this.currentShakeInfo.Amount - delta * this.currentShakeInfo.DecreaseFactor);
			bool ended = this.currentShakeInfo.Duration <= 0f;
			this.currentCamera.transform.localPosition = ended ? Vector3.zero : UnityEngine.Random.insideUnitSphere * this.currentShakeInfo.Amount;
			if (ended)
			{
				this.isShake = false;
				// The field is cleared before the call so that a callback which starts a new shake
				// keeps its own new callback.
				Action callback = this.shakeCallback;
				this.shakeCallback = null;
				callback?.Invoke();
			}
		}
	}

	[Token(Token = "0x60002C9")]
	[Address(RVA = "0x874484", Offset = "0x874484", VA = "0x874484")]
	private void ApplyNewSettings(bool isForce, Action switchCallback, Action setupCallback)
	{
		// ApplyNewSettings is reached only after SetNewCameraInfo has stored a non-null preset.
		CameraInfo info = this.currentCameraInfo;
		this.targetPositionOffset = info.PositionOffset;
		this.targetRotationOffset = Quaternion.Euler(info.Angle);
		// The extra distance is re-aimed along the new preset's offset.
		this.additionalOffsetVector = this.targetPositionOffset.normalized * this.additionalOffset;
		this.currentCamera.orthographic = info.IsOrtographic;
		// setupCallback sees the new offsets and projection mode, but runs before the rig moves or
		// any blend starts.
		setupCallback?.Invoke();
		// Any switch in progress is dropped, along with its pending speed easing and
		// switchCallback; the size tween keeps running.
		this.switchPositionTweener?.Kill();
		this.switchRotationTweener?.Kill();
		this.switchPositionFollowTweener?.Kill();
		this.switchRotationFollowTweener?.Kill();
		float duration = info.switchDuration;
		float followSpeed = info.FollowSpeed;
		float lookSpeed = info.LookSpeed;
		// Custom settings apply when switching from one of the listed presets.
		if (info.SwitchSettings.PrevCameraTypes != null && info.SwitchSettings.PrevCameraTypes.Contains(this.prevCameraType))
		{
			duration = info.SwitchSettings.SwitchDuration;
			followSpeed = info.SwitchSettings.SwitchFollowSpeed;
			lookSpeed = info.SwitchSettings.SwitchLookSpeed;
		}
		// A forced or instant switch snaps, uses the preset's own speeds rather than the switch
		// speeds, and calls switchCallback before returning.
		if (isForce || duration <= 0f)
		{
			this.currentFollowSpeed = info.FollowSpeed;
			this.currentLookSpeed = info.LookSpeed;
			this.Position = this.TargetPosition;
			this.Rotation = this.TargetRotation;
			switchCallback?.Invoke();
			return;
		}
		// The start pose is fixed, but each step re-reads TargetRotation and TargetPosition, so
		// the blend ends on a target that moves during the switch.
		Vector3 startPosition = this.Position;
		Quaternion startRotation = this.Rotation;
		this.currentFollowSpeed = followSpeed;
		this.currentLookSpeed = lookSpeed;
		// Quaternion.Slerp clamps the curve value to 0..1 while position uses LerpUnclamped and
		// may overshoot; SetUpdate(true) runs the tween on unscaled time when the preset asks for
		// it.
		this.switchRotationTweener = DOTween.To(() => 0f, t => this.Rotation = Quaternion.Slerp(startRotation, this.TargetRotation, Evaluate(info.SwitchRotationCurve, t)), 1f, duration).SetEase(Ease.Linear).SetUpdate(info.IsUnscaleLookTime);
		// Only this tween's completion starts the speed easing and calls switchCallback, and
		// UpdateCamera's follow step resumes once it is no longer active.
		this.switchPositionTweener = DOTween.To(() => 0f, t => this.Position = Vector3.LerpUnclamped(startPosition, this.TargetPosition, Evaluate(info.SwitchPositionCurve, t)), 1f, duration).SetEase(Ease.Linear).SetUpdate(info.IsUnscaleFollowTime).OnComplete(delegate
		{
			// After the switch the speeds ease back to the preset's own.
			float smooth = Mathf.Max(0f, info.SmoothSpeedsChangeDurationAfterSwitch);
			// A negative smoothing duration counts as 0; e.g. switch speed 2, preset speed 6 and
			// an empty curve give 4 halfway through.
			this.switchPositionFollowTweener = DOTween.To(() => 0f, t => this.currentFollowSpeed = Mathf.LerpUnclamped(followSpeed, info.FollowSpeed, Evaluate(info.SmoothSpeedsChangeCurve, t)), 1f, smooth).SetEase(Ease.Linear);
			this.switchRotationFollowTweener = DOTween.To(() => 0f, t => this.currentLookSpeed = Mathf.LerpUnclamped(lookSpeed, info.LookSpeed, Evaluate(info.SmoothSpeedsChangeCurve, t)), 1f, smooth).SetEase(Ease.Linear);
			switchCallback?.Invoke();
		});
	}

	[Token(Token = "0x60002CA")]
	[Address(RVA = "0x874274", Offset = "0x874274", VA = "0x874274")]
	private void ResetDefault()
	{
		// Every runtime override returns to its inspector default; additionalOffsetVector is
		// rebuilt by the ApplyNewSettings that Initialize runs next.
		this.currentTarget = this.defaultTarget;
		this.CurrentLookTarget = this.defaultLookTarget;
		this.CurrentControlledPositionAxis = this.defaultControlPositionAxis;
		this.CurrentControlledRotationAxis = this.defaultControlRotationAxis;
		this.AdditionalRotationOffset = Vector3.zero;
		this.additionalOffset = 0f;
		this.useTargetForwardForPosition = false;
	}

	[Token(Token = "0x60002B8")]
	[Address(RVA = "0x873A14", Offset = "0x873A14", VA = "0x873A14")]
	private Vector3 CalculatePositionOffset(Vector3 targetOffset)
	{
		// The offset turns with the target when it follows the target's forward; otherwise it is global.
		if (this.useTargetForwardForPosition && this.currentTarget != null)
			targetOffset = this.currentTarget.rotation * targetOffset;
		return this.CalculatePositionOffset(targetOffset, VectorAxis.All);
	}

	[Token(Token = "0x60002B9")]
	[Address(RVA = "0x873924", Offset = "0x873924", VA = "0x873924")]
	private Vector3 CalculatePositionOffset(Vector3 targetOffset, VectorAxis axis)
	{
		// Only the offset's axes in the mask are added to the target's position.
		return this.CurrentTargetPosition + Mask(Vector3.zero, targetOffset, axis);
	}

	/// <summary>
	/// Applies the current preset again at once (the example's refresh button).
	/// </summary>
	public void TestRefresh()
	{
		this.SetNewCameraInfo(this.currentCameraInfo != null ? this.currentCameraInfo.Type : this.defaultCameraType, null, null, true);
	}

	// An empty curve means a straight blend.
	private static float Evaluate(AnimationCurve curve, float t)
	{
		return curve != null && curve.length > 0 ? curve.Evaluate(t) : t;
	}

	private static Vector3 Mask(Vector3 current, Vector3 target, VectorAxis axis)
	{
		// Each axis comes from target when its flag is set, else from current; e.g. a Y-only mask,
		// current (1,2,3) and target (4,5,6) give (1,5,3).
		return new Vector3((axis & VectorAxis.X) != 0 ? target.x : current.x, (axis & VectorAxis.Y) != 0 ? target.y : current.y, (axis & VectorAxis.Z) != 0 ? target.z : current.z);
	}

	/// <summary>
	/// Preset type applied by Initialize and the fallback for any requested type that is not found.
	/// </summary>
	[Token(Token = "0x40001AA")]
	[Attribute(Name = "EnumAttribute", RVA = "0x633304", Offset = "0x633304")]
	[FieldOffset(Offset = "0x18")]
	public string defaultCameraType;

	/// <summary>
	/// When set, UpdateCamera re-reads the current preset's offset and angle every frame.
	/// </summary>
	[Token(Token = "0x40001AB")]
	[SerializeField]
	[FieldOffset(Offset = "0x20")]
	private bool shouldSetNewInfoInUpdate;

	[Token(Token = "0x40001AC")]
	[SerializeField]
	[FieldOffset(Offset = "0x28")]
	private Transform defaultTarget;

	[Token(Token = "0x40001AD")]
	[SerializeField]
	[FieldOffset(Offset = "0x30")]
	private Transform defaultLookTarget;

	/// <summary>
	/// Position axes that the follow step may change; ResetDefault copies this to
	/// CurrentControlledPositionAxis.
	/// </summary>
	[Token(Token = "0x40001AE")]
	[SerializeField]
	[FieldOffset(Offset = "0x38")]
	private VectorAxis defaultControlPositionAxis;

	[Token(Token = "0x40001AF")]
	[SerializeField]
	[FieldOffset(Offset = "0x3C")]
	private VectorAxis defaultControlRotationAxis;

	/// <summary>
	/// Presets searched by Type; this must be assigned before Awake runs.
	/// </summary>
	[Token(Token = "0x40001B0")]
	[SerializeField]
	[FieldOffset(Offset = "0x40")]
	private CameraInfo[] cameraInfos;

	[Token(Token = "0x40001B1")]
	[FieldOffset(Offset = "0x48")]
	[SerializeField]
	private Camera currentCamera;

	/// <summary>
	/// Height added above the look target's pivot in LookDirection; it is ignored with
	/// UseLookForward.
	/// </summary>
	[Token(Token = "0x40001B2")]
	[SerializeField]
	[FieldOffset(Offset = "0x50")]
	private float lookTargetCorrectionOffset;

	[Token(Token = "0x40001B3")]
	[Header("Shake")]
	[SerializeField]
	[FieldOffset(Offset = "0x54")]
	private CameraShakeInfo defaultShakeInfo;

	/// <summary>
	/// Shake in progress; UpdateCamera counts its Duration and Amount down each frame.
	/// </summary>
	[Token(Token = "0x40001B4")]
	[FieldOffset(Offset = "0x64")]
	private CameraShakeInfo currentShakeInfo;

	[Token(Token = "0x40001B5")]
	[FieldOffset(Offset = "0x78")]
	private Action shakeCallback;

	/// <summary>
	/// True from Shake until Duration reaches 0 or Dispose runs.
	/// </summary>
	[Token(Token = "0x40001B6")]
	[FieldOffset(Offset = "0x80")]
	private bool isShake;

	[Token(Token = "0x40001B7")]
	[FieldOffset(Offset = "0x88")]
	private Tweener rotateTween;

	[Token(Token = "0x40001B8")]
	[FieldOffset(Offset = "0x90")]
	private Tweener switchSizeTweener;

	[Token(Token = "0x40001B9")]
	[FieldOffset(Offset = "0x98")]
	private bool shouldFocusOnTarget;

	/// <summary>
	/// Null until the first successful SetNewCameraInfo; UpdateCamera and the delta-time properties
	/// check for that.
	/// </summary>
	[Token(Token = "0x40001BA")]
	[FieldOffset(Offset = "0xA0")]
	private CameraInfo currentCameraInfo;

	[Token(Token = "0x40001BB")]
	[FieldOffset(Offset = "0xA8")]
	private Transform currentTarget;

	[Token(Token = "0x40001BC")]
	[FieldOffset(Offset = "0xB0")]
	private Quaternion targetRotationOffset;

	[Token(Token = "0x40001BD")]
	[FieldOffset(Offset = "0xC0")]
	private Vector3 targetPositionOffset;

	/// <summary>
	/// Share of the remaining gap closed per second in the follow step; it holds the switch speed
	/// during a blend and is then eased back to the preset's speed.
	/// </summary>
	[Token(Token = "0x40001BE")]
	[FieldOffset(Offset = "0xCC")]
	private float currentFollowSpeed;

	[Token(Token = "0x40001BF")]
	[FieldOffset(Offset = "0xD0")]
	private float currentLookSpeed;

	/// <summary>
	/// Extra distance as a vector, kept in step with additionalOffset by its setter and by
	/// ApplyNewSettings.
	/// </summary>
	[Token(Token = "0x40001C0")]
	[FieldOffset(Offset = "0xD4")]
	private Vector3 additionalOffsetVector;

	[Token(Token = "0x40001C1")]
	[FieldOffset(Offset = "0xE0")]
	private float additionalOffset;

	/// <summary>
	/// Type of the preset active before the last switch, matched against
	/// SwitchSettings.PrevCameraTypes.
	/// </summary>
	[Token(Token = "0x40001C2")]
	[FieldOffset(Offset = "0xE8")]
	private string prevCameraType;

	[FieldOffset(Offset = "0xF0")]
	[Token(Token = "0x40001C3")]
	private bool useTargetForwardForPosition;

	[Token(Token = "0x40001C4")]
	[FieldOffset(Offset = "0xF8")]
	private Coroutine switchCoroutine;

	/// <summary>
	/// While this tween is active, UpdateCamera skips its follow step.
	/// </summary>
	[Token(Token = "0x40001C5")]
	[FieldOffset(Offset = "0x100")]
	private Tweener switchPositionTweener;

	[Token(Token = "0x40001C6")]
	[FieldOffset(Offset = "0x108")]
	private Tweener switchRotationTweener;

	[Token(Token = "0x40001C7")]
	[FieldOffset(Offset = "0x110")]
	private Tweener switchPositionFollowTweener;

	[Token(Token = "0x40001C8")]
	[FieldOffset(Offset = "0x118")]
	private Tweener switchRotationFollowTweener;
}
