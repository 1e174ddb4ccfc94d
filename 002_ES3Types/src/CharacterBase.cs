/*
 * Ties together a character's parts: health, auto damage, collision, animator, ragdoll and weapon.
 * Initialize sets the start team and the Idle state, initialises each assigned part, registers
 * with CharactersComponent, puts the colliders on the team's layer and hooks the health and skin
 * events; Dispose undoes these steps and clears the public events. Death runs through the health
 * change handler, which marks the state Killed, disables colliders, plays sound and effect and
 * triggers the ragdoll. Checkpoints save local pose, team and life, and applying one can revive a
 * dead character.
 */
using System;
using System.Linq;
using MonetizationFramework.SoundManager;
using UnityEngine;
using Color = UnityEngine.Color;

public class CharacterBase : MonoBehaviour, ICheckpointable
{
    public event Action<CharacterTeam, CharacterTeam, CharacterBase> OnCharacterTeamChanged;
    public event Action<CharacterBase> OnCharacterKilled;
    public event Action<CharacterBase> OnCharacterFinished;
    public event Action<CharacterState> OnCharacterStateChanged;

    [SerializeField] private CharacterTeam _startCharacterTeam;
    [SerializeField] private CharacterCollisionController _characterCollision;
    [SerializeField] private AutoDamageController _autoDamageController;
    [SerializeField] private HealthComponent _healthComponent;
    [SerializeField] private WeaponController _weaponController;
    [SerializeField] private MoveTargetInfo _moveTargetInfo;
    [SerializeField] private EffectSpawner _killEffect;
    [SerializeField] private GameObject _hideRootTarget;
    [SerializeField] private Transform _targetPoint;
    [SerializeField] private Rigidbody _rootRigidbody;
    [SerializeField] private Rigidbody _mainRigidbody;
    [SerializeField] private Transform _rootTransform;
    [SerializeField] private Transform _mainTransform;
    [SerializeField] private Collider _mainCollider;
    [SerializeField] private RagdollControllerBase _ragdollController;
    [SerializeField] private AnimatorControllerBase _animatorController;
    [SerializeField] private CustomPatrol _customPatrol;
    [SerializeField] private CharacterSkinController _characterSkinController;
    [SerializeField] private CharacterObjectsSkinController _characterObjectsSkinController;
    [SerializeField] private Color _killEffectColor;
    [SerializeField] private DefaultSkinReward _defaultSkin;
    [SerializeField] private ObjectSkinInfo[] _defaultSkinInfos;
    
    private const string DefaultAttackSound = "DefaultAttack";
    private const string DefaultDeathSound = "DefaultDeath";

    private CharacterTeam _characterTeam;
    private CharacterState _currentCharacterState;
    private WeaponBase _shownGun;

    public HealthComponent HealthComponent => _healthComponent;
    public Transform RootTransform => _rootTransform;
    public Transform MainTransform => _mainTransform;
    public Rigidbody RootRigidbody => _rootRigidbody;
    public Rigidbody MainRigidbody => _mainRigidbody;
    public RagdollControllerBase RagdollController => _ragdollController;
    public AnimatorControllerBase AnimatorController => _animatorController;
    public AutoDamageController AutoDamageController => _autoDamageController;
    public Transform TargetPoint => _targetPoint;
    public CharacterCollisionController CharacterCollision => _characterCollision;
    public CustomPatrol CustomPatrol => _customPatrol;
    /// <summary>
    /// IsAlive is false when no health component is assigned, so checks that use it treat such a
    /// character as dead.
    /// </summary>
    public bool IsAlive => _healthComponent != null && _healthComponent.IsAlive;
    public MoveTargetInfo MoveTargetInfo => _moveTargetInfo;
    public WeaponController WeaponController => _weaponController;
    public CharacterSkinController CharacterSkinController => _characterSkinController;
    public CharacterObjectsSkinController CharacterObjectsSkinController => _characterObjectsSkinController;
    public CharacterTeam MainCharacterTeam => _characterTeam;
    public bool IsPlayer => _characterTeam == CharacterTeam.Player;
    public Transform ObjectTransform => transform;
    public Animator CharacterAnimator => _animatorController.Animator;
    public Collider MainCollider => _mainCollider;

    /// <summary>
    /// The parts this character initialises and disposes itself; unset ones are skipped.
    /// </summary>
    protected IFullInititable[] Parts => new IFullInititable[]
        { _healthComponent, _autoDamageController, _characterCollision, _animatorController, _ragdollController, _weaponController }
        .Where(x => x as UnityEngine.Object != null).ToArray();

    /// <summary>
    /// Captures local, not world, pose so restoring stays relative to the parent, with the team and
    /// whether the character lives.
    /// </summary>
    public CheckpointData CheckpointData => new CharacterCheckpointData
    {
        Position = _mainTransform.localPosition,
        Rotation = _mainTransform.localRotation,
        Team = _characterTeam,
        IsAlive = IsAlive
    };

    /// <summary>
    /// The setter raises OnCharacterTeamChanged with the old team, the new team and this character
    /// only when the team actually changes; assigning the same team raises nothing.
    /// </summary>
    public CharacterTeam CharacterTeam
    {
        get => _characterTeam;
        set
        {
            CharacterTeam oldTeam = _characterTeam;
            _characterTeam = value;
            if (oldTeam != value)
                OnCharacterTeamChanged?.Invoke(oldTeam, value, this);
        }
    }

    public CharacterState CurrentCharacterState
    {
        get => _currentCharacterState;
        set
        {
            // Setting the current value again returns early, so the Idle set in Initialize raises
            // no event when the state is already Idle.
            if (_currentCharacterState == value)
                return;
            _currentCharacterState = value;
            OnCharacterStateChanged?.Invoke(value);
        }
    }

    public CharacterTeam StartCharacterTeam
    {
        get => _startCharacterTeam;
        set => _startCharacterTeam = value;
    }

    public DefaultSkinReward DefaultSkin
    {
        get => _defaultSkin;
        set => _defaultSkin = value;
    }

    public virtual void Initialize()
    {
        // The team is assigned before the parts initialise, because the animator's idle clip
        // lookup reads CharacterTeam from its character.
        CharacterTeam = _startCharacterTeam;
        CurrentCharacterState = CharacterState.Idle;
        // The animator runs before the default skin setup below, so the idle clip it picks reflects
        // the skin equipped at this moment, not the one applied afterwards.
        foreach (IFullInititable part in Parts)
            part.Initialize();
        _moveTargetInfo.InitializeWithParent(_mainTransform);
        CharactersComponent.AddCharacter(this);
        _mainCollider.gameObject.layer = _startCharacterTeam.ToLayer();
        _autoDamageController.DamageCollider.gameObject.layer = _startCharacterTeam.ToLayer();

        _healthComponent.OnHealthChanged += HealthComponentOnOnHealthChanged;
        // The skin handler outlives this character: Dispose must unsubscribe, or it keeps this one alive and
        // calls it after teardown.
        if (_defaultSkin != null && _defaultSkin.Handler != null)
            _defaultSkin.Handler.OnChangeUsedSkin += InstanceOnChangeUsedSkin;
        SetupDefaultSkin();
    }

    public virtual void Dispose()
    {
        foreach (IFullInititable part in Parts)
            part.Dispose();
        // The character is unregistered after its parts are disposed, which mirrors Initialize,
        // where it registers after initialising them.
        CharactersComponent.RemoveCharacter(this);
        _healthComponent.OnHealthChanged -= HealthComponentOnOnHealthChanged;
        if (_defaultSkin != null && _defaultSkin.Handler != null)
            _defaultSkin.Handler.OnChangeUsedSkin -= InstanceOnChangeUsedSkin;
        
        
        // Replacing each event with an empty delegate drops every outside subscriber, so a
        // disposed character no longer holds references to them or calls them.
        OnCharacterTeamChanged = delegate { };
        OnCharacterKilled = delegate { };
        OnCharacterFinished = delegate { };
        OnCharacterStateChanged = delegate { };
    }

    /// <summary>
    /// Writes back the local pose and the team from CheckpointData; a character alive then comes
    /// back to life.
    /// </summary>
    public void ApplyCheckpointData(CheckpointData data)
    {
        // Pose is restored for any CheckpointData; team and life are restored only when the data
        // is a CharacterCheckpointData.
        _mainTransform.localPosition = data.Position;
        _mainTransform.localRotation = data.Rotation;
        if (data is not CharacterCheckpointData characterData)
            return;
        // Assigned through the property, so team change listeners hear about it when a checkpoint
        // restores a different team.
        CharacterTeam = characterData.Team;
        if (CharacterTeam == CharacterTeam.None)
            CharactersComponent.RecruitableCharacters.Remove(this);
        // Revival happens only when the character was alive at the checkpoint and is dead now; a
        // living character, or one saved as dead, is left as it is.
        if (!characterData.IsAlive || IsAlive)
            return;
        // Undoes the death handler: health is initialised again, the colliders it disabled are
        // enabled, the ragdoll is reset and the state goes back to Idle.
        _healthComponent.Initialize();
        _mainCollider.enabled = true;
        _autoDamageController.DamageCollider.enabled = true;
        if (_ragdollController != null)
            _ragdollController.Initialize();
        CurrentCharacterState = CharacterState.Idle;
    }

    public void FinishCharacter()
    {
        // Stops movement, freezes the animator and snaps the body to the ground before notifying
        // finish listeners.
        MainRigidbody.velocity = Vector3.zero;
        AnimatorController.Animator.enabled = false;
        AnimatorController.PlayAttack();
        SoundManager.Instance.PlaySfx(DefaultAttackSound);
        LocateToGround(_mainTransform);

        OnCharacterFinished?.Invoke(this);
    }

    public void Attack()
    {
        // Without a weapon controller, the bare animator attack trigger plays; the attack sound
        // plays in both cases.
        if (_weaponController == null)
            _animatorController.PlayAttack();
        else
            _weaponController.Attack();

        SoundManager.Instance.PlaySfx(DefaultAttackSound);
    }

    public bool TakeDamage(DamageInfo info) => _healthComponent.TryDamage(info);

    public virtual void KillCurrentCharacter()
    {
        // Damage of float.MaxValue exceeds any finite health, so one hit is enough to kill
        // whenever the damage is accepted.
        _healthComponent.TryDamage(new DamageInfo(float.MaxValue, this));
    }

    protected void LocateToGround(Transform targetTransform)
    {
        // Casts straight down from the main transform, up to 10 units, against the Ground layer
        // only; the target moves to the hit point, and with no hit it stays where it is.
        Ray ray = new Ray(_mainTransform.position, -_mainTransform.up);
        if (Physics.Raycast(ray, out var hit, 10f, LayerMask.GetMask("Ground")))
            targetTransform.position = hit.point;
    }

    /// <summary>
    /// The character among these whose default skin has this id (the shop's character type), or null.
    /// </summary>
    public static CharacterBase GetCharacterOfType(string skinId, CharacterBase[] characters) =>
        characters.FirstOrDefault(x => x._defaultSkin != null && x._defaultSkin.Id == skinId);

    public void ShowCharacter() =>
        _hideRootTarget.SetActive(true);

    public void HideCharacter() =>
        _hideRootTarget.SetActive(false);

    /// <summary>
    /// Puts a copy of the weapon, named by its type, in the character's hand in place of one shown
    /// before; HideGun takes it away.
    /// </summary>
    public void ShowGun(WeaponInfo info, string weaponType)
    {
        // The previous gun is destroyed first, so only the latest copy is kept.
        HideGun();
        // Instantiated under the main transform, so it follows the character's body.
        _shownGun = Instantiate(info.WeaponPrefab, _mainTransform);
        _shownGun.name = weaponType;
    }

    public void HideGun()
    {
        if (_shownGun != null)
            Destroy(_shownGun.gameObject);
    }

    private void HealthComponentOnOnHealthChanged(float newHealth)
    {
        // Any health of zero or below counts as death; a positive value returns at once.
        if (newHealth > 0)
            return;

        // The state is set to Killed before OnCharacterKilled fires, so listeners already see the
        // character as dead.
        CurrentCharacterState = CharacterState.Killed;

        // Unity's null checks let a missing or destroyed collider be skipped.
        if (_mainCollider)
            _mainCollider.enabled = false;

        if (_autoDamageController && _autoDamageController.DamageCollider)
            _autoDamageController.DamageCollider.enabled = false;

        SoundManager.Instance.PlaySfx(DefaultDeathSound);

        OnCharacterKilled?.Invoke(this);

        // The kill effect spawns at its own transform's position, not at the character's.
        if (_killEffect != null)
            _killEffect.Spawn(_killEffect.transform.position);

        if (_ragdollController != null)
            _ragdollController.Kill();
    }

    /// <summary>
    /// Puts on the skin in use of the default skin's kind (the default skin itself when none is); only
    /// replaces a skin that is missing unless forced, so an equipped skin is kept.
    /// </summary>
    private void SetupDefaultSkin(bool force = false)
    {
        if (_defaultSkin == null || _characterSkinController == null || _characterObjectsSkinController == null)
            return;

        if (_characterSkinController.CurrentSkinInfo == null || force)
        {
            // Object skins are set first, then the body skin: the handler's used skin when one is
            // set, otherwise the default skin itself.
            foreach (ObjectSkinInfo info in _defaultSkinInfos)
                _characterObjectsSkinController.SetSkin(info);
            _characterSkinController.SetSkin((_defaultSkin.Handler.UsedSkinReward ?? _defaultSkin).SkinInfo);
        }
    }

    /// <summary>
    /// A switch to the default skin forces re-applying it even if the current one is another.
    /// </summary>
    private void InstanceOnChangeUsedSkin(ISkinReward info)
    {
        // Switches to skins that are not the default are ignored here.
        if (info.IsDefault)
            SetupDefaultSkin(true);
    }

    protected virtual void OnValidate()
    {
    }
}
