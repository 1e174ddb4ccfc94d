/*
 * Turns a ray sprite into a one-shot alarm. The first player-team contact recolors the ray and
 * fires a spawn event for the enemies under _spawnEnemiesRoot, aimed at that character. Later
 * contacts are ignored.
 */
using UnityEngine;

public class AlarmTrigger : TriggerBase
{
    [SerializeField]
    private Transform _spawnEnemiesRoot;

    [SerializeField]
    private SpriteRenderer _raySprite;

    [SerializeField]
    private Color _defaultRayColor;

    [SerializeField]
    private Color _alarmRayColor;

    private bool _canAlarm;

    protected override void Start()
    {
        base.Start();
        SetRayColor(_defaultRayColor);
        _canAlarm = true;
    }

    public override void PlayerTeamTrigger(CharacterBase character)
    {
        if (!_canAlarm)
        {
            return;
        }
        // Cleared before the event fires, so every later contact returns at the guard above and no
        // second wave spawns.
        _canAlarm = false;
        SetRayColor(_alarmRayColor);
        new SpawnEnemiesEvent(_spawnEnemiesRoot, character).FireEvent();
    }

    private void ResetOnDefault()
    {
        _canAlarm = true;
        SetRayColor(_defaultRayColor);
    }

    private void SetRayColor(Color color)
    {
        // The ray sprite is optional; without it the alarm still fires, only without a color
        // change.
        if (_raySprite != null)
        {
            _raySprite.color = color;
        }
    }
}
