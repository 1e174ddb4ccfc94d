/*
 * Base for trigger zones that react to characters entering. Each enter finds the character on the
 * collider's parents and runs AnyTrigger, then PlayerTeamTrigger for the player and AliveTrigger
 * for a living character. Each of these plays a random sound from its own list and runs the shared
 * multicall actions, which can disable the trigger. With disable-after-trigger set, Start disables
 * it when GameManager.IsLoad() is true, at once if the level is loaded or else on the next
 * checkpoint load.
 */
using MonetizationFramework.SoundManager;
using UnityEngine;

public class TriggerBase : MonoBehaviour
{
	[SerializeField]
	protected Collider _triggerCollider;

	[SerializeField]
	private bool _shouldDisableAfterTrigger;

	[SerializeField]
	private string[] _anyTriggerCollisionSounds;

	[SerializeField]
	private string[] _playerTriggerCollisionSounds;

	[SerializeField]
	private string[] _aliveTriggerCollisionSounds;

	[SerializeField]
	private MulticallInfo _triggerMulticallInfo;

	protected virtual void Awake()
	{
		// The checks only log when disabling is configured; returning ends Awake and blocks
		// nothing else.
		if (this._shouldDisableAfterTrigger)
		{
			if (GameManager.Instance == null)
			{
				Debug.LogError("TriggerBase GameManager = null");
				return;
			}
			if (this._triggerCollider == null)
			{
				Debug.LogError("TriggerBase _triggerCollider = null");
				return;
			}
		}
	}

	protected virtual void Start()
	{
		if (this._shouldDisableAfterTrigger && GameManager.IsLoad())
		{
			this.TryDisableTrigger();
		}
	}

	protected virtual void OnDestroy()
	{
		// Unsubscribes from the checkpoint event only while a manager and a current level still
		// exist.
		if (GameManager.Instance == null)
		{
			return;
		}
		if (GameManager.Instance.CurrentLevel == null)
		{
			return;
		}
		GameManager.Instance.CurrentLevel.OnCheckpointLoaded -= this.Dispose;
	}

	/// <summary>
	/// The engine's trigger message: the character is found on the collider's parents. A null
	/// collider (an activation from code) finds none.
	/// </summary>
	protected virtual void OnTriggerEnter(Collider other)
	{
		CharacterBase character = other != null ? other.GetComponentInParent<CharacterBase>() : null;
		if (character == null)
		{
			return;
		}
		// The handlers are not exclusive: a living player runs all three in this order, each with
		// its own sound list.
		this.AnyTrigger(character);
		if (character.IsPlayer)
		{
			this.PlayerTeamTrigger(character);
		}
		if (character.IsAlive)
		{
			this.AliveTrigger(character);
		}
	}

	protected virtual void OnTriggerExit(Collider other)
	{
		CharacterBase character = other != null ? other.GetComponentInParent<CharacterBase>() : null;
		if (character != null)
		{
			this.ExitTrigger(character);
		}
	}

	public virtual void AnyTrigger(CharacterBase character)
	{
		this.Collision(this._anyTriggerCollisionSounds);
	}

	public virtual void ExitTrigger(CharacterBase character)
	{
	}

	public virtual void PlayerTeamTrigger(CharacterBase character)
	{
		this.Collision(this._playerTriggerCollisionSounds);
	}

	public virtual void AliveTrigger(CharacterBase character)
	{
		this.Collision(this._aliveTriggerCollisionSounds);
	}

	protected virtual void DisableObject()
	{
		// The collider goes off first, so the trigger stops firing even when the object itself
		// stays active.
		this._triggerCollider.enabled = false;
		this._triggerMulticallInfo.OnDisableAction?.Invoke();
		if (!this._triggerMulticallInfo.DisableObject)
		{
			return;
		}
		base.gameObject.SetActive(false);
	}

	protected virtual void TryDisableTrigger()
	{
		// If the level isn't loaded yet, disabling waits for OnCheckpointLoaded; Dispose then
		// disables and unsubscribes, so it runs once.
		if (GameManager.Instance.CurrentLevel != null && GameManager.Instance.CurrentLevel.IsLoaded)
		{
			this.DisableObject();
			return;
		}
		GameManager.Instance.CurrentLevel.OnCheckpointLoaded += this.Dispose;
	}

	protected virtual void Dispose()
	{
		this.DisableObject();
		GameManager.Instance.CurrentLevel.OnCheckpointLoaded -= this.Dispose;
	}

	private void Collision(string[] sounds)
	{
		// Nothing runs, sound included, until the session time reaches MinActivationTimePerSecond.
		if (this._triggerMulticallInfo.MinActivationTimePerSecond > SessionManager.Instance.SessionTime)
		{
			return;
		}
		// The actions run through the multicall lock, so one touch that reaches several handlers
		// runs them (and the self-disable) once.
		this._triggerMulticallInfo.TryPlay(() =>
		{
			this._triggerMulticallInfo.OnEnableAction?.Invoke();
			if (this._shouldDisableAfterTrigger)
			{
				this.DisableObject();
			}
		});
		// No sound plays for an empty sound list; otherwise one of them, at random.
		if (sounds.Length == 0)
		{
			return;
		}
		// The integer Random.Range excludes its maximum: with 3 sounds the index is 0, 1 or 2.
		SoundManager.Instance.PlaySfx(sounds[Random.Range(0, sounds.Length)]);
	}
}
