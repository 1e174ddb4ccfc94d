/*
 * Shared data types for the game: inspector-editable settings classes and structs (camera,
 * checkpoint, fog, effects, currency fly-out animation), enums for character, level, connector and
 * reward states, and classes whose only members are string constants. Almost everything here is
 * plain data. The only behaviour is DailyMissionSettings drawing a random target, the DamageInfo
 * constructor resetting every field, and EventHandlerBase requiring subclasses to supply OnEvent.
 * Several kinds are held as plain strings rather than enums, and the constant classes
 * (CameraTypes, ConditionUiTypes, EventKeys, FinishTypes, DailyMissionType) list known string
 * values.
 */
using Il2CppDummyDll;
using Belnetor.ResourcesFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings for one camera. They cover where it sits relative to its target and at what angle, and
/// how fast it follows and turns. They also cover how a switch into it is timed and shaped along
/// curves, and how its speeds ease in over SmoothSpeedsChangeDurationAfterSwitch once the switch
/// ends.
/// </summary>
[Token(Token = "0x200005D")]
[System.Serializable]
public class CameraInfo
{
	/// <summary>
	/// A camera name stored as a string; CameraTypes holds such names as constants, so a typo here
	/// simply matches nothing rather than failing to compile.
	/// </summary>
	[Token(Token = "0x4000195")]
	[FieldOffset(Offset = "0x10")]
	[Attribute(Name = "EnumAttribute", RVA = "0x6332A0", Offset = "0x6332A0")]
	public string Type;

	[Token(Token = "0x4000196")]
	[FieldOffset(Offset = "0x18")]
	public Vector3 PositionOffset;

	[Token(Token = "0x4000197")]
	[FieldOffset(Offset = "0x24")]
	public Vector3 Angle;

	[Token(Token = "0x4000198")]
	[FieldOffset(Offset = "0x30")]
	public float FollowSpeed;

	[Token(Token = "0x4000199")]
	[FieldOffset(Offset = "0x34")]
	public float LookSpeed;

	[Token(Token = "0x400019A")]
	[FieldOffset(Offset = "0x38")]
	public float switchDuration;

	[Token(Token = "0x400019B")]
	[FieldOffset(Offset = "0x3C")]
	public VectorAxis SwitchAxis;

	[Token(Token = "0x400019C")]
	[FieldOffset(Offset = "0x40")]
	public CameraCustomSwitchSettings SwitchSettings;

	[Token(Token = "0x400019D")]
	[FieldOffset(Offset = "0x58")]
	public AnimationCurve SwitchPositionCurve;

	[Token(Token = "0x400019E")]
	[FieldOffset(Offset = "0x60")]
	public AnimationCurve SwitchRotationCurve;

	[Token(Token = "0x400019F")]
	[FieldOffset(Offset = "0x68")]
	public float SmoothSpeedsChangeDurationAfterSwitch;

	[Token(Token = "0x40001A0")]
	[FieldOffset(Offset = "0x70")]
	public AnimationCurve SmoothSpeedsChangeCurve;

	[Token(Token = "0x40001A1")]
	[FieldOffset(Offset = "0x78")]
	public bool useGlobal;

	[Token(Token = "0x40001A2")]
	[FieldOffset(Offset = "0x79")]
	public bool IsUnscaleFollowTime;

	[Token(Token = "0x40001A3")]
	[FieldOffset(Offset = "0x7A")]
	public bool IsUnscaleLookTime;

	[Token(Token = "0x40001A4")]
	[FieldOffset(Offset = "0x7B")]
	public bool IsOrtographic;
}

/// <summary>
/// A MonoBehaviour with no instance state: its members are compile-time constants, read through the
/// type name, so attaching it to an object adds nothing.
/// </summary>
[Token(Token = "0x200005B")]
public class CameraTypes : MonoBehaviour
{
	[Token(Token = "0x400018A")]
	public const string Empty = "";

	[Token(Token = "0x400018B")]
	public const string DefaultCamera = "Default";

	/// <summary>
	/// The constant names and their values differ: this one is "OpenSimpleLock" without the Camera
	/// suffix, while FollowCrowdCamera keeps it. Always compare against the constant, never a
	/// hand-typed copy of its name.
	/// </summary>
	[Token(Token = "0x400018C")]
	public const string OpenSimpleLockCamera = "OpenSimpleLock";

	[Token(Token = "0x400018D")]
	public const string OpenElectroLockCamera = "OpenElectroLock";

	[Token(Token = "0x400018E")]
	public const string FollowCrowdCamera = "FollowCrowdCamera";

	[Token(Token = "0x400018F")]
	public const string OpenFingerPrintLockCamera = "OpenFingerPrintLock";

	[Token(Token = "0x4000190")]
	public const string MenuCamera = "MenuCamera";
}

[Token(Token = "0x2000061")]
public struct CharacterCountryInfo
{
	[Token(Token = "0x40001CF")]
	[FieldOffset(Offset = "0x0")]
	public string Name;

	[Token(Token = "0x40001D0")]
	[FieldOffset(Offset = "0x8")]
	public Sprite Country;
}

[Token(Token = "0x20001B5")]
[System.Serializable]
public struct CharacterSelectionInfo
{
	[Token(Token = "0x400060F")]
	[FieldOffset(Offset = "0x0")]
	public float EffectTime;
}

/// <summary>
/// None is 0, so a CharacterState field left unassigned reads as None rather than Idle.
/// </summary>
[Token(Token = "0x2000253")]
public enum CharacterState
{
	[Token(Token = "0x40008BE")]
	None = 0,
	[Token(Token = "0x40008BF")]
	Idle = 1,
	[Token(Token = "0x40008C0")]
	Attack = 2,
	[Token(Token = "0x40008C1")]
	Killed = 3,
	[Token(Token = "0x40008C2")]
	MoveToCrowd = 4
}

[Token(Token = "0x20001C5")]
public enum CharacterTeam
{
	[Token(Token = "0x4000638")]
	None = 0,
	[Token(Token = "0x4000639")]
	Enemy = 1,
	[Token(Token = "0x400063A")]
	Player = 2
}

/// <summary>
/// Serializable spawn data for a character. StartDamageInfo is a struct, so this field holds its
/// own copy, and changing a DamageInfo taken from it does not change the checkpoint.
/// </summary>
[Token(Token = "0x20001D8")]
[System.Serializable]
public class CheckpointData
{
	[Token(Token = "0x40006A8")]
	[FieldOffset(Offset = "0x10")]
	public Vector3 Position;

	[Token(Token = "0x40006A9")]
	[FieldOffset(Offset = "0x1C")]
	public Quaternion Rotation;

	[Token(Token = "0x40006AA")]
	[FieldOffset(Offset = "0x30")]
	public Transform Parent;

	[Token(Token = "0x40006AB")]
	[FieldOffset(Offset = "0x38")]
	public DefaultSkinReward DefaultSkin;

	[Token(Token = "0x40006AC")]
	[FieldOffset(Offset = "0x40")]
	public bool IsBigCharacter;

	[Token(Token = "0x40006AD")]
	[FieldOffset(Offset = "0x44")]
	public float StartHealth;

	[Token(Token = "0x40006AE")]
	[FieldOffset(Offset = "0x48")]
	public float DistanceToAttack;

	[Token(Token = "0x40006AF")]
	[FieldOffset(Offset = "0x4C")]
	public float FovAngle;

	[Token(Token = "0x40006B0")]
	[FieldOffset(Offset = "0x50")]
	public DamageInfo StartDamageInfo;
}

/// <summary>
/// FinishType is a free string; FinishTypes.Default ("Default") is the one value listed here.
/// </summary>
[Token(Token = "0x200007F")]
public class CommonLevelFinishInfo
{
	[Token(Token = "0x400021B")]
	[FieldOffset(Offset = "0x10")]
	public bool IsWin;

	[Token(Token = "0x400021C")]
	[FieldOffset(Offset = "0x18")]
	public string FinishType;
}

/// <summary>
/// None is 0, so a new or default state is None until something assigns Initialized.
/// </summary>
[Token(Token = "0x2000081")]
public enum CommonLevelState
{
	[Token(Token = "0x400021E")]
	None = 0,
	[Token(Token = "0x400021F")]
	Initialized = 1,
	[Token(Token = "0x4000220")]
	Started = 2,
	[Token(Token = "0x4000221")]
	Finished = 3
}

[Token(Token = "0x20000A2")]
public class ConditionUiTypes
{
	[Token(Token = "0x400027A")]
	public const string None = "None";

	[Token(Token = "0x400027B")]
	public const string WinsCount = "WinsCount";

	[Token(Token = "0x400027C")]
	public const string BattlesCount = "BattlesCount";
}

/// <summary>
/// Callback type taking the metrics configuration object; the shown code only declares it and never
/// raises it.
/// </summary>
[Token(Token = "0x2000021")]
public delegate void ConfigUpdateHandler(YandexAppMetricaConfig config);

/// <summary>
/// Selects which connector an ElectroLockSettingsInfo entry describes; None is 0 and so is the
/// default of an unset field.
/// </summary>
[Token(Token = "0x2000254")]
public enum ConnectorType
{
	[Token(Token = "0x40008C4")]
	None = 0,
	[Token(Token = "0x40008C5")]
	Type1 = 1,
	[Token(Token = "0x40008C6")]
	Type2 = 2,
	[Token(Token = "0x40008C7")]
	Type3 = 3
}

/// <summary>
/// ScriptableObject asset, creatable from the asset menu. The header-marked fields split its tuning
/// into four groups: spawning, spreading out, pushing toward the target, and the target's own
/// reaction.
/// </summary>
[Token(Token = "0x20000BF")]
[Attribute(Name = "CreateAssetMenuAttribute", RVA = "0x62C318", Offset = "0x62C318")]
public class CurrencyAnimationSettings : ScriptableObject
{
	[Token(Token = "0x40002F7")]
	[FieldOffset(Offset = "0x18")]
	[Attribute(Name = "HeaderAttribute", RVA = "0x6340D4", Offset = "0x6340D4")]
	public CurrencyUiObject CurrencyPrefab;

	[Token(Token = "0x40002F8")]
	[FieldOffset(Offset = "0x20")]
	public float DelayBetweenPushObjects;

	/// <summary>
	/// How many currency objects one animation uses unless a caller supplies its own count.
	/// </summary>
	[Token(Token = "0x40002F9")]
	[FieldOffset(Offset = "0x24")]
	public int CurrencyObjectsCount;

	[Token(Token = "0x40002FA")]
	[FieldOffset(Offset = "0x28")]
	public Vector3 StartScale;

	/// <summary>
	/// Rotation, radius, duration and curve of the spread-out step that follows spawning.
	/// </summary>
	[Token(Token = "0x40002FB")]
	[FieldOffset(Offset = "0x34")]
	[Attribute(Name = "HeaderAttribute", RVA = "0x63410C", Offset = "0x63410C")]
	public float SpreadOutRotation;

	[Token(Token = "0x40002FC")]
	[FieldOffset(Offset = "0x38")]
	public float SpreadOutRadius;

	[Token(Token = "0x40002FD")]
	[FieldOffset(Offset = "0x3C")]
	public float SpreadOutDuration;

	[Token(Token = "0x40002FE")]
	[FieldOffset(Offset = "0x40")]
	public AnimationCurve SpreadOutCurve;

	/// <summary>
	/// Push step: the wait before it, its length, per-object rotation, and separate curves for X, Y
	/// and scale, so each axis can be shaped on its own.
	/// </summary>
	[Token(Token = "0x40002FF")]
	[FieldOffset(Offset = "0x48")]
	[Attribute(Name = "HeaderAttribute", RVA = "0x634144", Offset = "0x634144")]
	public float DelayBeforePush;

	[Token(Token = "0x4000300")]
	[FieldOffset(Offset = "0x4C")]
	public float PushDuration;

	[Token(Token = "0x4000301")]
	[FieldOffset(Offset = "0x50")]
	public float PushObjectRotation;

	[Token(Token = "0x4000302")]
	[FieldOffset(Offset = "0x58")]
	public AnimationCurve XTransformCurve;

	[Token(Token = "0x4000303")]
	[FieldOffset(Offset = "0x60")]
	public AnimationCurve YTransformCurve;

	[Token(Token = "0x4000304")]
	[FieldOffset(Offset = "0x68")]
	public AnimationCurve ScaleCurve;

	/// <summary>
	/// How strongly and for how long the target reacts when currency reaches it, shaped by
	/// TargetInteractCurve.
	/// </summary>
	[Token(Token = "0x4000305")]
	[FieldOffset(Offset = "0x70")]
	[Attribute(Name = "HeaderAttribute", RVA = "0x63417C", Offset = "0x63417C")]
	public float TargetInteractScale;

	[Token(Token = "0x4000306")]
	[FieldOffset(Offset = "0x74")]
	public float TargetInteractDuration;

	[Token(Token = "0x4000307")]
	[FieldOffset(Offset = "0x78")]
	public AnimationCurve TargetInteractCurve;

	// What CurrencyAnimationController reads.
	public CurrencyUiObject CurrencyBasePrefab;
	public int FirstCollideCorutineActionNum;
	public MulticallInfo FirstCollideMulticallInfo;
	public float RandomDistanceMin;
	public float RandomDistanceMax;
	public float DelayBeforeShowObject;
	public MinMaxFloat SpawnScaleObjectColor;
	public float SpawnCurveDuration;
	public AnimationCurve SpawnScaleCurve;
	public float DistanceToCollideTarget;
	public bool UsingDefaultCollideInteraction;
	public float SoundMinDelay;
	public string CollideSound;
	public TapticPlugin.ImpactFeedback CollideTaptic;
	public float MoveCurveDuration;
	public AnimationCurve MoveCurve;
	public float TargetPointBounceAmount;
	public float TargetPointBounceDuration;
}

/// <summary>
/// A struct, so assigning or passing it copies the value fields. The SpawnPoints, ObjectsOnDestroy
/// and Transform fields are references, though, and the copy shares them with the caller.
/// </summary>
[Token(Token = "0x20000BD")]
public struct CurrencyAnimationSpawnInfo
{
	[Token(Token = "0x40002EA")]
	[FieldOffset(Offset = "0x0")]
	public Vector3 SpawnPosition;

	[Token(Token = "0x40002EB")]
	[FieldOffset(Offset = "0xC")]
	public bool IsAnchoredPosition;

	/// <summary>
	/// Paired with OverridenSpawnCount; in a default struct both are false and 0.
	/// </summary>
	[Token(Token = "0x40002EC")]
	[FieldOffset(Offset = "0xD")]
	public bool ShouldOverrideSpawnCount;

	[Token(Token = "0x40002ED")]
	[FieldOffset(Offset = "0x10")]
	public int OverridenSpawnCount;

	[Token(Token = "0x40002EE")]
	[FieldOffset(Offset = "0x14")]
	public bool ShouldBlockUi;

	[Token(Token = "0x40002EF")]
	[FieldOffset(Offset = "0x15")]
	public bool ShouldUseSpawnZPosition;

	// What CurrencyAnimationController reads: how many coins and the pause before each.
	public MinMaxFloat CurrencyCount;
	public MinMaxFloat SpawnDelay;

	// What CommonUniversalScreen reads: the coins come from one of the spawn points and fly to a
	// point within EndPointRadius of EndPoint; the objects made for the flight are listed for the
	// caller to destroy.
	public System.Collections.Generic.List<Transform> SpawnPoints;
	public Transform EndPoint;
	public Vector3 EndPointRadius;
	public System.Collections.Generic.List<GameObject> ObjectsOnDestroy;
}

/// <summary>
/// Level details gathered for analytics: number, name, total count, difficulty and type strings,
/// loop index and random flag, plus attempts so far and whether the level was won.
/// </summary>
[Token(Token = "0x200007B")]
[System.Serializable]
public struct CurrentLevelAnalyticsInfo
{
	[Token(Token = "0x40001FF")]
	[FieldOffset(Offset = "0x0")]
	public int LevelNumber;

	[Token(Token = "0x4000200")]
	[FieldOffset(Offset = "0x8")]
	public string LevelName;

	[Token(Token = "0x4000201")]
	[FieldOffset(Offset = "0x10")]
	public int LevelCount;

	[Token(Token = "0x4000202")]
	[FieldOffset(Offset = "0x18")]
	public string LevelDiff;

	[Token(Token = "0x4000203")]
	[FieldOffset(Offset = "0x20")]
	public int LevelLoop;

	[Token(Token = "0x4000204")]
	[FieldOffset(Offset = "0x24")]
	public bool LevelRandom;

	[Token(Token = "0x4000205")]
	[FieldOffset(Offset = "0x28")]
	public string LevelType;

	[Token(Token = "0x4000206")]
	[FieldOffset(Offset = "0x30")]
	public string LevelGameMode;

	public int AttemptsCount;

	public bool IsWon;
}

/// <summary>
/// Derives from ScriptableSingleton parameterised with itself, so the base can hand out its shared
/// instance typed as CurvesStorage. PingPong is the only curve it holds.
/// </summary>
[Token(Token = "0x200009E")]
[Attribute(Name = "CreateAssetMenuAttribute", RVA = "0x62C1D8", Offset = "0x62C1D8")]
public class CurvesStorage : ScriptableSingleton<CurvesStorage>
{
	[Token(Token = "0x4000266")]
	[FieldOffset(Offset = "0x18")]
	public AnimationCurve PingPong;

}

/// <summary>
/// Ties a currency name string to its animation settings asset, its controller and the Text that
/// shows its amount.
/// </summary>
[Token(Token = "0x20000A8")]
[System.Serializable]
public struct CustomCurrencyAnimateInfo
{
	[Token(Token = "0x4000293")]
	[FieldOffset(Offset = "0x0")]
	[Attribute(Name = "EnumAttribute", RVA = "0x633BD0", Offset = "0x633BD0")]
	public string Type;

	[Token(Token = "0x4000294")]
	[FieldOffset(Offset = "0x8")]
	public CurrencyAnimationSettings AnimationInfo;

	[Token(Token = "0x4000295")]
	[FieldOffset(Offset = "0x10")]
	public CurrencyAnimationController CurrencyAnimationController;

	[Token(Token = "0x4000296")]
	[FieldOffset(Offset = "0x18")]
	public Text CurrencyText;

	// The panels of this currency that CommonUniversalScreen picks from at random.
	public System.Collections.Generic.List<CurrencyAnimationController> CurrencyAnimationInfos;
}

/// <summary>
/// None is 3 here, not 0: a field of this type left unassigned is Rewind, and Point (4) comes after
/// None.
/// </summary>
[Token(Token = "0x200020A")]
public enum CustomEnemyPatrolType
{
	[Token(Token = "0x40007AD")]
	Rewind = 0,
	[Token(Token = "0x40007AE")]
	Loop = 1,
	[Token(Token = "0x40007AF")]
	FacingOnly = 2,
	[Token(Token = "0x40007B0")]
	None = 3,
	Point = 4
}

/// <summary>
/// One daily mission template. It holds a type string marked by EnumAttribute, a target string, an
/// inclusive value range and a RewardSO granted for it.
/// </summary>
[Token(Token = "0x2000116")]
[Attribute(Name = "CreateAssetMenuAttribute", RVA = "0x62C44C", Offset = "0x62C44C")]
public class DailyMissionSettings : ScriptableObject
{
	[Token(Token = "0x40003DB")]
	[FieldOffset(Offset = "0x18")]
	[Attribute(Name = "EnumAttribute", RVA = "0x634E3C", Offset = "0x634E3C")]
	public string DailyMissionType;

	[Token(Token = "0x40003DC")]
	[FieldOffset(Offset = "0x20")]
	public string DailyMissionTarget;

	[Token(Token = "0x40003DD")]
	[FieldOffset(Offset = "0x28")]
	public int MinValue;

	/// <summary>
	/// Inclusive upper bound. BasicTargetValue passes MaxValue + 1 to the int overload of
	/// Random.Range, whose upper bound is exclusive. With MinValue 3 and MaxValue 5 it returns 3, 4
	/// or 5, and each read draws a fresh number.
	/// </summary>
	[Token(Token = "0x40003DE")]
	[FieldOffset(Offset = "0x2C")]
	public int MaxValue;

	[Token(Token = "0x40003DF")]
	[FieldOffset(Offset = "0x30")]
	public RewardSO Reward;

	/// <summary>
	/// Another name for DailyMissionType, returning the same string.
	/// </summary>
	public string MissionType => DailyMissionType;

	/// <summary>A target drawn between MinValue and MaxValue, both included.</summary>
	public int BasicTargetValue => UnityEngine.Random.Range(MinValue, MaxValue + 1);
}

/// <summary>
/// Mission type strings are slash-separated paths; the values here are examples only.
/// </summary>
[Token(Token = "0x2000117")]
public class DailyMissionType
{
	[Token(Token = "0x40003E0")]
	public const string ExampleMission1 = "Example/Mission1";

	[Token(Token = "0x40003E1")]
	public const string ExampleMission2 = "Example/Mission2";

	[Token(Token = "0x40003E2")]
	public const string ExampleMission3 = "Example/Mission3";
}

/// <summary>
/// Received is 0, so an unassigned DailyRewardStates value reads as Received, not NotReceived.
/// </summary>
[Token(Token = "0x2000118")]
public enum DailyRewardStates
{
	[Token(Token = "0x40003E4")]
	Received = 0,
	[Token(Token = "0x40003E5")]
	CurrentReceive = 1,
	[Token(Token = "0x40003E6")]
	NotReceived = 2
}

/// <summary>
/// Damage and ForceMultiplier are set in the inspector. The hidden fields stay serialized but out
/// of view and are meant to be filled in at run time for one hit.
/// </summary>
[Token(Token = "0x20001CC")]
[System.Serializable]
public struct DamageInfo
{
	[Token(Token = "0x400067E")]
	[FieldOffset(Offset = "0x0")]
	public float Damage;

	[Token(Token = "0x400067F")]
	[FieldOffset(Offset = "0x4")]
	public float ForceMultiplier;

	[Token(Token = "0x4000680")]
	[FieldOffset(Offset = "0x8")]
	[Attribute(Name = "HideInInspector", RVA = "0x636670", Offset = "0x636670")]
	public Vector3 ForceDirection;

	[Token(Token = "0x4000681")]
	[FieldOffset(Offset = "0x18")]
	[Attribute(Name = "HideInInspector", RVA = "0x636680", Offset = "0x636680")]
	public Rigidbody DamagedRigidbody;

	[Token(Token = "0x4000682")]
	[FieldOffset(Offset = "0x20")]
	[Attribute(Name = "HideInInspector", RVA = "0x636690", Offset = "0x636690")]
	public Vector3 DamagePoint;

	[Token(Token = "0x4000683")]
	[FieldOffset(Offset = "0x30")]
	[Attribute(Name = "HideInInspector", RVA = "0x6366A0", Offset = "0x6366A0")]
	public EffectSpawner DamageEffect;

	/// <summary>
	/// The character that dealt the damage, if any.
	/// </summary>
	[HideInInspector]
	public CharacterBase Source;

	/// <summary>
	/// Builds a hit with only an amount and a source; every other field comes out at its default.
	/// </summary>
	public DamageInfo(float damage, CharacterBase source)
	{
		// Resetting the whole struct first assigns every field before the two below. For new
		// DamageInfo(10, src), ForceMultiplier is 0, ForceDirection and DamagePoint are zero
		// vectors, and DamagedRigidbody and DamageEffect are null.
		this = default;
		Damage = damage;
		Source = source;
	}
}

[Token(Token = "0x2000234")]
public enum Direction
{
	[Token(Token = "0x400086C")]
	None = 0,
	[Token(Token = "0x400086D")]
	Right = 1,
	[Token(Token = "0x400086E")]
	Left = 2,
	[Token(Token = "0x400086F")]
	Up = 3,
	[Token(Token = "0x4000870")]
	Down = 4
}

/// <summary>
/// Describes a change toward TargetVector lasting Duration seconds and shaped by Curve.
/// </summary>
[Token(Token = "0x20000B3")]
[System.Serializable]
public class DynamicVectorInfo
{
	[Token(Token = "0x40002BD")]
	[FieldOffset(Offset = "0x10")]
	public float Duration;

	[Token(Token = "0x40002BE")]
	[FieldOffset(Offset = "0x14")]
	public Vector3 TargetVector;

	[Token(Token = "0x40002BF")]
	[FieldOffset(Offset = "0x20")]
	public AnimationCurve Curve;
}

/// <summary>
/// How one particle effect is spawned. It sets the source system, whether the source's transform is
/// used, and whether it destroys itself after LifeTime. It also sets whether timing ignores time
/// scale, pool setup, and a child index (0 when unset).
/// </summary>
[Token(Token = "0x2000076")]
[System.Serializable]
public class EffectSpawnInfo
{
	[Token(Token = "0x40001F0")]
	[FieldOffset(Offset = "0x10")]
	[Attribute(Name = "HeaderAttribute", RVA = "0x633714", Offset = "0x633714")]
	public ParticleSystem SourceEffect;

	[Token(Token = "0x40001F1")]
	[FieldOffset(Offset = "0x18")]
	public bool UseSourceTransform;

	[Token(Token = "0x40001F2")]
	[FieldOffset(Offset = "0x19")]
	[Attribute(Name = "HeaderAttribute", RVA = "0x63374C", Offset = "0x63374C")]
	public bool ShouldAutoDestroy;

	[Token(Token = "0x40001F3")]
	[FieldOffset(Offset = "0x1C")]
	public float LifeTime;

	[Token(Token = "0x40001F4")]
	[FieldOffset(Offset = "0x20")]
	public bool IsUnscaled;

	public PoolInitializeInfo PoolInitInfo;

	public int ChildId;
}

/// <summary>
/// Materials shown on a connector of the given type when it is connected or disconnected.
/// </summary>
[Token(Token = "0x20001B7")]
[System.Serializable]
public struct ElectroLockSettingsInfo
{
	[Token(Token = "0x4000611")]
	[FieldOffset(Offset = "0x0")]
	public ConnectorType Type;

	[Token(Token = "0x4000612")]
	[FieldOffset(Offset = "0x8")]
	public Material ConnectedMaterial;

	[Token(Token = "0x4000613")]
	[FieldOffset(Offset = "0x10")]
	public Material DisconnectedMaterial;
}

/// <summary>
/// Base component for event receivers. Subclasses must implement OnEvent. Called with only a key,
/// pars is an empty array; it is null only when a caller passes null explicitly.
/// </summary>
[Token(Token = "0x2000068")]
public abstract class EventHandlerBase : MonoBehaviour, IEventHandler
{
	[Token(Token = "0x60002E7")]
	public abstract void OnEvent(string eventKey, params object[] pars);
}

/// <summary>
/// Event names compared as exact strings; some are flat names, others slash-separated paths, and
/// both forms must match character for character.
/// </summary>
[Token(Token = "0x20000A3")]
public class EventKeys
{
	[Token(Token = "0x400027D")]
	public const string GameDraggingEnd = "GameDraggingEnd";

	[Token(Token = "0x400027E")]
	public const string GameDraggingStart = "GameDraggingStart";

	[Token(Token = "0x400027F")]
	public const string GameInfoHided = "Game/Animations/GameInfoHided";

	[Token(Token = "0x4000280")]
	public const string GameCardShakeEnded = "Game/Animations/CardShakeEnded";

	[Token(Token = "0x4000281")]
	public const string GameAnimationsButtonUpEvent = "Game/Animations/ButtonUpEvent";
}

[Token(Token = "0x200019B")]
public class FinishTypes
{
	[Token(Token = "0x40005BD")]
	public const string Default = "Default";
}

/// <summary>
/// Fog settings in Unity's terms. Density applies to the exponential FogMode values and Start and
/// End to Linear, so only the fields for the chosen Mode have any effect.
/// </summary>
[Token(Token = "0x200007C")]
[System.Serializable]
public struct FogConfiguration
{
	[Token(Token = "0x4000207")]
	[FieldOffset(Offset = "0x0")]
	public bool IsFog;

	[Token(Token = "0x4000208")]
	[FieldOffset(Offset = "0x4")]
	public Color Color;

	[Token(Token = "0x4000209")]
	[FieldOffset(Offset = "0x14")]
	public FogMode Mode;

	[Token(Token = "0x400020A")]
	[FieldOffset(Offset = "0x18")]
	public float Density;

	[Token(Token = "0x400020B")]
	[FieldOffset(Offset = "0x1C")]
	public float Start;

	[Token(Token = "0x400020C")]
	[FieldOffset(Offset = "0x20")]
	public float End;
}

/// <summary>
/// None is 0; FailureOpenCardDoor is the only other value.
/// </summary>
[Token(Token = "0x2000255")]
public enum GameInfoType
{
	[Token(Token = "0x40008C9")]
	None = 0,
	[Token(Token = "0x40008CA")]
	FailureOpenCardDoor = 1
}
