using System.Collections.Generic;
using UnityEngine;

public class AlarmController : MonoBehaviour
{
    [SerializeField] private EnemyCharacter _enemyCharacterPrefab;
    [SerializeField] private float _spawnForce;

    private List<AlarmObject> _alarms;

    private List<EnemyCharacter> _createdSpecCharacters = new List<EnemyCharacter>();

    private System.Action _stopAlarmCallback;

    public void Initialize()
    {
    }

    public void PlayAlarm(Transform additionalEnemiesPoint, System.Action stopCallback = null, string placementType = "")
    {
    }

    /// <summary>
    /// Handlers are removed before Dispose so disposed characters stop reporting collisions.
    /// Clearing the list keeps a repeated call from disposing them twice.
    /// </summary>
    public void StopAlarm()
    {
        foreach (var alarmObject in _alarms)
            alarmObject.StopAlarm();

        foreach (var character in _createdSpecCharacters)
        {
            character.CharacterCollision.OnCollide -= CharacterCollisionOnOnCollide;
            character.Dispose();
        }

        _createdSpecCharacters.Clear();
    }

    private void AddCharacter(EnemyCharacter character)
    {
        _createdSpecCharacters.Add(character);
    }

    private void RemoveCharacter(EnemyCharacter character)
    {
        _createdSpecCharacters.Remove(character);
    }

    private void CharacterCollisionOnOnCollide(CharacterBase character)
    {
        if (character.IsPlayer)
        {
            // The callback is dropped after the first player hit, so later hits do nothing until a
            // new one is set.
            _stopAlarmCallback?.Invoke();

            _stopAlarmCallback = null;
        }
    }
}
