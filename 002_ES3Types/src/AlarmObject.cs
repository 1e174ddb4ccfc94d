/*
 * Controls one alarm. Playing it runs its animator at normal speed and spawns its effect, and
 * stopping it freezes the animator and destroys the effect.
 */
using UnityEngine;

public class AlarmObject : MonoBehaviour
{
    [SerializeField] private EffectSpawner _alarmEffect;
    [SerializeField] private Animator _alarmAnimation;

    private SpawnedEffect _spawnedEffect;

    private void Start()
    {
        // Falls back to an EffectSpawner on the same GameObject when none was assigned in the
        // inspector.
        if (!_alarmEffect)
        {
            _alarmEffect = GetComponent<EffectSpawner>();
        }
    }

    public void PlayAlarm()
    {
        _alarmAnimation.speed = 1;
        // Checking _spawnedEffect keeps repeated PlayAlarm calls from stacking a second effect.
        if (_alarmEffect != null && _spawnedEffect == null)
        {
            _spawnedEffect = _alarmEffect.SpawnOnObject(gameObject);
        }
    }

    public void StopAlarm()
    {
        _alarmAnimation.speed = 0;
        _spawnedEffect?.DestroyEffect(true);
        _spawnedEffect = null;
    }
}
