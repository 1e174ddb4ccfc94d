using System;
using System.Runtime.InteropServices;
using DG.Tweening;
using DG.Tweening.Core;
using Il2CppDummyDll;
using FieldOffsetAttribute = Il2CppDummyDll.FieldOffsetAttribute;
using UnityEngine;

/// <summary>
/// Unity component that also implements IFullInititable, IInitable and IDisposable, so owners can
/// drive Initialize and Dispose directly besides the Unity lifecycle calls.
/// </summary>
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
			// Camera is a reference type, so this getter yields null; callers reading
			// CurrentCamera must handle a missing camera.
			return default(Camera);
		}
	}

	[Token(Token = "0x17000058")]
	public CameraInfo CurrentCameraInfo
	{
		[Token(Token = "0x600029E")]
		[Address(RVA = "0x87338C", Offset = "0x87338C", VA = "0x87338C")]
		get
		{
			// The default of CameraInfo is returned here, which is null if CameraInfo is a class;
			// the shown code never assigns a setup.
			return default(CameraInfo);
		}
	}

	[Token(Token = "0x17000059")]
	public Vector3 Position
	{
		[Token(Token = "0x600029F")]
		[Address(RVA = "0x873394", Offset = "0x873394", VA = "0x873394")]
		get
		{
			// default(Vector3) is (0, 0, 0), so reads report the world origin.
			return default(Vector3);
		}
		[Token(Token = "0x60002A0")]
		[Address(RVA = "0x8733DC", Offset = "0x8733DC", VA = "0x8733DC")]
		set
		{
		}
	}

	[Token(Token = "0x1700005A")]
	public Quaternion Rotation
	{
		[Token(Token = "0x60002A1")]
		[Address(RVA = "0x873454", Offset = "0x873454", VA = "0x873454")]
		get
		{
			// default(Quaternion) is (0, 0, 0, 0), not Quaternion.identity (0, 0, 0, 1); rotating
			// by it or normalising it gives no usable orientation.
			return default(Quaternion);
		}
		[Token(Token = "0x60002A2")]
		[Address(RVA = "0x87349C", Offset = "0x87349C", VA = "0x87349C")]
		set
		{
		}
	}

	[Token(Token = "0x1700005B")]
	public Transform CurrentTarget
	{
		[Token(Token = "0x60002A3")]
		[Address(RVA = "0x87351C", Offset = "0x87351C", VA = "0x87351C")]
		get
		{
			return default(Transform);
		}
		[Token(Token = "0x60002A4")]
		[Address(RVA = "0x873524", Offset = "0x873524", VA = "0x873524")]
		set
		{
		}
	}

	/// <summary>
	/// Auto-property: it stores whatever is assigned, null included, with no checks.
	/// </summary>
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
			return default(float);
		}
		[Token(Token = "0x60002B0")]
		[Address(RVA = "0x873734", Offset = "0x873734", VA = "0x873734")]
		set
		{
		}
	}

	[Token(Token = "0x17000062")]
	public float CameraSize
	{
		[Token(Token = "0x60002B1")]
		[Address(RVA = "0x8737F8", Offset = "0x8737F8", VA = "0x8737F8")]
		get
		{
			return default(float);
		}
		// The setter is private, so only this class can change CameraSize; outside code goes
		// through SwitchSize.
		[Token(Token = "0x60002B2")]
		[Address(RVA = "0x873850", Offset = "0x873850", VA = "0x873850")]
		private set
		{
		}
	}

	[Token(Token = "0x17000063")]
	private Vector3 CurrentTargetPosition
	{
		[Token(Token = "0x60002B3")]
		[Address(RVA = "0x873610", Offset = "0x873610", VA = "0x873610")]
		get
		{
			return default(Vector3);
		}
	}

	[Token(Token = "0x17000064")]
	public bool UseTargetForwardForPosition
	{
		[Token(Token = "0x60002B4")]
		[Address(RVA = "0x8738C0", Offset = "0x8738C0", VA = "0x8738C0")]
		get
		{
			return default(bool);
		}
		[Token(Token = "0x60002B5")]
		[Address(RVA = "0x8738C8", Offset = "0x8738C8", VA = "0x8738C8")]
		set
		{
		}
	}

	[Token(Token = "0x17000065")]
	private Vector3 TargetPosition
	{
		[Token(Token = "0x60002B6")]
		[Address(RVA = "0x87394C", Offset = "0x87394C", VA = "0x87394C")]
		get
		{
			return default(Vector3);
		}
	}

	[Token(Token = "0x17000066")]
	private Quaternion TargetRotation
	{
		[Token(Token = "0x60002B7")]
		[Address(RVA = "0x873C00", Offset = "0x873C00", VA = "0x873C00")]
		get
		{
			// Like Rotation, this returns the all-zero quaternion rather than identity.
			return default(Quaternion);
		}
	}

	[Token(Token = "0x17000067")]
	private Vector3 TargetLookRotation
	{
		[Token(Token = "0x60002BA")]
		[Address(RVA = "0x873CE4", Offset = "0x873CE4", VA = "0x873CE4")]
		get
		{
			return default(Vector3);
		}
	}

	[Token(Token = "0x17000068")]
	public Quaternion TargetRotationOffset
	{
		[Token(Token = "0x60002BB")]
		[Address(RVA = "0x873E88", Offset = "0x873E88", VA = "0x873E88")]
		get
		{
			return default(Quaternion);
		}
	}

	[Token(Token = "0x17000069")]
	private Vector3 LookDirection
	{
		[Token(Token = "0x60002BC")]
		[Address(RVA = "0x873F80", Offset = "0x873F80", VA = "0x873F80")]
		get
		{
			return default(Vector3);
		}
	}

	[Token(Token = "0x1700006A")]
	private float FollowDeltaTime
	{
		[Token(Token = "0x60002BD")]
		[Address(RVA = "0x874100", Offset = "0x874100", VA = "0x874100")]
		get
		{
			// Returns 0, so any step scaled by FollowDeltaTime would not move the camera.
			return default(float);
		}
	}

	[Token(Token = "0x1700006B")]
	private float LookDeltaTime
	{
		[Token(Token = "0x60002BE")]
		[Address(RVA = "0x87412C", Offset = "0x87412C", VA = "0x87412C")]
		get
		{
			// Returns 0, so any step scaled by LookDeltaTime would not turn the camera.
			return default(float);
		}
	}

	[Token(Token = "0x60002BF")]
	[Address(RVA = "0x874158", Offset = "0x874158", VA = "0x874158")]
	private void Awake()
	{
	}

	[Token(Token = "0x60002C0")]
	[Address(RVA = "0x87438C", Offset = "0x87438C", VA = "0x87438C")]
	private void OnDisable()
	{
	}

	[Token(Token = "0x60002C1")]
	[Address(RVA = "0x8743A4", Offset = "0x8743A4", VA = "0x8743A4", Slot = "4")]
	public void Initialize()
	{
	}

	[Token(Token = "0x60002C2")]
	[Address(RVA = "0x8743A8", Offset = "0x8743A8", VA = "0x8743A8", Slot = "5")]
	public void Dispose()
	{
	}

	/// <summary>
	/// The [Optional] callbacks default to null when omitted and isForce defaults to false, so
	/// SetNewCameraInfo("x") is a valid call.
	/// </summary>
	[Token(Token = "0x60002C3")]
	[Address(RVA = "0x8742AC", Offset = "0x8742AC", VA = "0x8742AC")]
	public void SetNewCameraInfo(string type, [Optional] Action switchCallback, [Optional] Action setupCallback, bool isForce = false)
	{
	}

	/// <summary>
	/// This overload takes no CameraShakeInfo; the other overload accepts an explicit one.
	/// </summary>
	[Token(Token = "0x60002C4")]
	[Address(RVA = "0x874A28", Offset = "0x874A28", VA = "0x874A28")]
	public void Shake([Optional] Action callback)
	{
	}

	[Token(Token = "0x60002C5")]
	[Address(RVA = "0x874A40", Offset = "0x874A40", VA = "0x874A40")]
	public void Shake(CameraShakeInfo shakeInfo, [Optional] Action callback)
	{
	}

	/// <summary>
	/// The callback may be omitted and then arrives as null.
	/// </summary>
	[Token(Token = "0x60002C6")]
	[Address(RVA = "0x874A58", Offset = "0x874A58", VA = "0x874A58")]
	public void SwitchSize(TweenInfo info, [Optional] Action callback, bool isForce = false)
	{
	}

	/// <summary>
	/// Unity calls LateUpdate after every Update in a frame. UpdateCamera is public as well, so it
	/// can also be called outside that cycle.
	/// </summary>
	[Token(Token = "0x60002C7")]
	[Address(RVA = "0x874C4C", Offset = "0x874C4C", VA = "0x874C4C")]
	private void LateUpdate()
	{
	}

	[Token(Token = "0x60002C8")]
	[Address(RVA = "0x874C50", Offset = "0x874C50", VA = "0x874C50")]
	public void UpdateCamera()
	{
	}

	[Token(Token = "0x60002C9")]
	[Address(RVA = "0x874484", Offset = "0x874484", VA = "0x874484")]
	private void ApplyNewSettings(bool isForce, Action switchCallback, Action setupCallback)
	{
	}

	[Token(Token = "0x60002CA")]
	[Address(RVA = "0x874274", Offset = "0x874274", VA = "0x874274")]
	private void ResetDefault()
	{
	}

	/// <summary>
	/// There are two overloads: this one takes only the offset, and the other also takes a
	/// VectorAxis.
	/// </summary>
	[Token(Token = "0x60002B8")]
	[Address(RVA = "0x873A14", Offset = "0x873A14", VA = "0x873A14")]
	private Vector3 CalculatePositionOffset(Vector3 targetOffset)
	{
		return default(Vector3);
	}

	[Token(Token = "0x60002B9")]
	[Address(RVA = "0x873924", Offset = "0x873924", VA = "0x873924")]
	private Vector3 CalculatePositionOffset(Vector3 targetOffset, VectorAxis axis)
	{
		return default(Vector3);
	}

	/// <summary>
	/// The EnumAttribute attached here marks this string as taking named values; the name is
	/// compared as plain text.
	/// </summary>
	[Token(Token = "0x40001AA")]
	[Attribute(Name = "EnumAttribute", RVA = "0x633304", Offset = "0x633304")]
	[FieldOffset(Offset = "0x18")]
	public string defaultCameraType;

	/// <summary>
	/// [SerializeField] lets the Inspector set this private field; the values saved in the scene or
	/// prefab override the field's default.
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

	[Token(Token = "0x40001AE")]
	[SerializeField]
	[FieldOffset(Offset = "0x38")]
	private VectorAxis defaultControlPositionAxis;

	[Token(Token = "0x40001AF")]
	[SerializeField]
	[FieldOffset(Offset = "0x3C")]
	private VectorAxis defaultControlRotationAxis;

	/// <summary>
	/// The available camera setups come from the Inspector. An empty or null array leaves no setup
	/// to look up.
	/// </summary>
	[Token(Token = "0x40001B0")]
	[SerializeField]
	[FieldOffset(Offset = "0x40")]
	private CameraInfo[] cameraInfos;

	[Token(Token = "0x40001B1")]
	[FieldOffset(Offset = "0x48")]
	[SerializeField]
	private Camera currentCamera;

	[Token(Token = "0x40001B2")]
	[SerializeField]
	[FieldOffset(Offset = "0x50")]
	private float lookTargetCorrectionOffset;

	/// <summary>
	/// [Header("Shake")] only adds a group label in the Inspector and has no effect at runtime.
	/// </summary>
	[Token(Token = "0x40001B3")]
	[Header("Shake")]
	[SerializeField]
	[FieldOffset(Offset = "0x54")]
	private CameraShakeInfo defaultShakeInfo;

	/// <summary>
	/// This field is not serialized, so it starts at its default and is separate from
	/// defaultShakeInfo.
	/// </summary>
	[Token(Token = "0x40001B4")]
	[FieldOffset(Offset = "0x64")]
	private CameraShakeInfo currentShakeInfo;

	[Token(Token = "0x40001B5")]
	[FieldOffset(Offset = "0x78")]
	private Action shakeCallback;

	[Token(Token = "0x40001B6")]
	[FieldOffset(Offset = "0x80")]
	private bool isShake;

	/// <summary>
	/// These DOTween Tweener references stay null until they are assigned.
	/// </summary>
	[Token(Token = "0x40001B7")]
	[FieldOffset(Offset = "0x88")]
	private Tweener rotateTween;

	[Token(Token = "0x40001B8")]
	[FieldOffset(Offset = "0x90")]
	private Tweener switchSizeTweener;

	[Token(Token = "0x40001B9")]
	[FieldOffset(Offset = "0x98")]
	private bool shouldFocusOnTarget;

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

	[Token(Token = "0x40001BE")]
	[FieldOffset(Offset = "0xCC")]
	private float currentFollowSpeed;

	[Token(Token = "0x40001BF")]
	[FieldOffset(Offset = "0xD0")]
	private float currentLookSpeed;

	[Token(Token = "0x40001C0")]
	[FieldOffset(Offset = "0xD4")]
	private Vector3 additionalOffsetVector;

	[Token(Token = "0x40001C1")]
	[FieldOffset(Offset = "0xE0")]
	private float additionalOffset;

	/// <summary>
	/// A reference string that holds null until it is assigned.
	/// </summary>
	[Token(Token = "0x40001C2")]
	[FieldOffset(Offset = "0xE8")]
	private string prevCameraType;

	[FieldOffset(Offset = "0xF0")]
	[Token(Token = "0x40001C3")]
	private bool useTargetForwardForPosition;

	/// <summary>
	/// A Unity Coroutine handle; it holds null until a coroutine is stored in it.
	/// </summary>
	[Token(Token = "0x40001C4")]
	[FieldOffset(Offset = "0xF8")]
	private Coroutine switchCoroutine;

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
