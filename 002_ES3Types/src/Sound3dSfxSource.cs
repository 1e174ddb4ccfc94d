/*
 * Plays a randomly chosen sfx through the sound manager and scales its volume each frame by the
 * camera's distance beyond the collider's bounds. Play replaces any running sound, keeps the
 * returned unit, and registers a stop callback that clears it. Stop and OnDestroy end the unit
 * early, and looping sources start themselves in Start.
 */
using System;
using MonetizationFramework.SoundManager;
using UnityEngine;
using UnityEngine.Serialization;

public class Sound3dSfxSource : MonoBehaviour
{
    public float Volume { get => _volume; set => _volume = value; }

    [SerializeField, Enum(typeof(SoundDataSfx))]
    private String[] _sounds = default;

    [SerializeField]
    private AnimationCurve _volumeCurve = default;

    [SerializeField]
    private Collider _sourceCollider = default;

    [SerializeField]
    private bool _loop = default;

    private MonetizationFramework.SoundManager.AudioSourceUnit _unit;
    private float _volume = 1;
    private float _size;

    void Start()
    {
        if (_loop)
            Play();
    }

    private void OnDestroy() => Stop();

    void Update() => RecalculateVolume();

    private void RecalculateVolume()
    {
        if (_unit == null)
            return;

        var distance = Vector3.Distance(Camera.main.transform.position, transform.position);

        // Half the bounds diagonal serves as the radius; a 2x2x2 box gives about 1.73.
        var maxDistance = _sourceCollider.bounds.size.magnitude / 2;

        // Inside the radius the curve is read at 0.
        var newVolume = _volumeCurve.Evaluate(Mathf.Clamp(distance - maxDistance, 0, float.MaxValue)) * Volume;

        // The volume is set only when the value changes.
        if (_unit.AudioSource.volume != newVolume)
            _unit.AudioSource.volume = newVolume;
    }

    public void Play()
    {
        Stop();

        // Play resets Volume to 1, dropping any value set before it.
        _volume = 1;

        // With no sounds configured, the default Sfx entry is used and stored for later plays.
        if (_sounds == null || _sounds.Length == 0)
            _sounds = new string[] { SoundDataSfx.Sfx };

        var soundName = _sounds[UnityEngine.Random.Range(0, _sounds.Length)];

        _unit = SoundManager.Instance.PlaySfx(soundName, new PlaybackSettings(_loop, 0));
        // If PlaySfx returns null, no unit is kept and volume updates and Stop do nothing.
        _unit?.SetOnStopped(CleanUnit);

        RecalculateVolume();
    }

    public void Stop()
    {
        if (_unit == null)
            return;

        SoundManager.Instance.StopSfx(_unit, false);

        CleanUnit();
    }

    private void CleanUnit() => _unit = null;

    private void OnValidate() => _sourceCollider = GetComponent<Collider>();
}
