/*
 * Enemy character that adds a landing effect and kill feedback. On kill it runs the base kill,
 * changes the time scale, schedules the restore on unscaled time and plays one randomly chosen
 * kill sound.
 */
using MonetizationFramework.SoundManager;
using UnityEngine;

public class EnemyCharacter : CustomCharacter
{
    [SerializeField] private CustomEnemyVisionController _customEnemyVisionController;
    [SerializeField] private EffectSpawner _landingEffect;

    [SerializeField] private TimeChangeInfo _killTimeScaleInfo = null;
    [SerializeField] private float _killTimeScaleDuration;
    /// <summary>
    /// Sound names; a null or empty array means the kill plays no sound.
    /// </summary>
    [SerializeField, Enum("Sound")] private string[] _killSound;

    public CustomEnemyVisionController CustomEnemyVisionController => _customEnemyVisionController;

    public override void Initialize()
    {
        base.Initialize();
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    public void PlayLandingEffect()
    {
        // Spawns at the enemy's own transform position.
        _landingEffect.SpawnEffectWithoutDurationCheck(transform.position);
    }

    public override void KillCurrentCharacter()
    {
        base.KillCurrentCharacter();

        // Kill feedback: time slows for _killTimeScaleDuration real seconds, then returns.
        TimeManager.Instance.SetTimeScale(_killTimeScaleInfo);
        // Waiting on unscaled time keeps the changed time scale from stretching the delay itself.
        DelayManager.Instance.ExecuteInTimeUnscaled(_killTimeScaleDuration,
            () => TimeManager.Instance.SetDefault(_killTimeScaleInfo.Duration));
        if (_killSound != null && _killSound.Length > 0)
            SoundManager.Instance.PlaySfx(_killSound[Random.Range(0, _killSound.Length)]);
    }
}
