/*
 * Drives the scene's alarms. On a SpawnEnemiesEvent it plays every AlarmObject found at
 * initialization and spawns special enemies at the event's points. When one of those enemies
 * collides with the player, the stored callback stops everything. Initialize gathers the alarms
 * and subscribes to the event. PlayAlarm stores the stop callback and tracks each spawned enemy.
 * StopAlarm silences the alarms and destroys every tracked enemy.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlarmController : MonoBehaviour
{
    [SerializeField] private EnemyCharacter _enemyCharacterPrefab;
    [SerializeField] private float _spawnForce;

    private List<AlarmObject> _alarms;

    /// <summary>
    /// Enemies spawned by PlayAlarm; StopAlarm destroys every entry and empties the list.
    /// </summary>
    private List<EnemyCharacter> _createdSpecCharacters = new List<EnemyCharacter>();

    private System.Action _stopAlarmCallback;

    /// <summary>
    /// The level's alarm: started with the scene, it answers every SpawnEnemiesEvent.
    /// </summary>
    private void Start()
    {
        Initialize();
    }

    private void OnDestroy()
    {
        SpawnEnemiesEvent.OnFired -= SpawnEnemiesEventOnFired;
    }

    public void Initialize()
    {
        // Alarms are gathered only here, so AlarmObjects that appear later are neither played nor
        // stopped until Initialize runs again.
        _alarms = new List<AlarmObject>(FindObjectsOfType<AlarmObject>());
        // Removing the handler first keeps a repeated Initialize call from subscribing twice,
        // which would run PlayAlarm twice per event.
        SpawnEnemiesEvent.OnFired -= SpawnEnemiesEventOnFired;
        SpawnEnemiesEvent.OnFired += SpawnEnemiesEventOnFired;
    }

    /// <summary>
    /// Plays every alarm and pushes one special enemy out of each point under additionalEnemiesPoint;
    /// the first of them to touch the player runs stopCallback.
    /// </summary>
    public void PlayAlarm(Transform additionalEnemiesPoint, System.Action stopCallback = null, string placementType = "")
    {
        // Replaces any callback from an earlier call; with none passed, player contact does
        // nothing and only a direct StopAlarm ends the alarm.
        _stopAlarmCallback = stopCallback;
        foreach (var alarmObject in _alarms)
            alarmObject.PlayAlarm();

        if (additionalEnemiesPoint == null)
            return;
        // Enumerating a Transform visits only its direct children, so each child is one spawn
        // point.
        foreach (Transform point in additionalEnemiesPoint)
        {
            var character = Instantiate(_enemyCharacterPrefab, point.position, point.rotation);
            character.Initialize();
            // An impulse gives an instant push of _spawnForce along the point's forward axis.
            character.RootRigidbody.AddForce(point.forward * _spawnForce, ForceMode.Impulse);
            character.CharacterCollision.OnCollide += CharacterCollisionOnOnCollide;
            AddCharacter(character);
        }
    }

    private void SpawnEnemiesEventOnFired(SpawnEnemiesEvent spawnEvent)
    {
        PlayAlarm(spawnEvent.Root, StopAlarm);
    }

    public void StopAlarm()
    {
        foreach (var alarmObject in _alarms)
            alarmObject.StopAlarm();

        foreach (var character in _createdSpecCharacters)
        {
            // The handler is unhooked before destruction so it does not stay attached to a
            // destroyed enemy's collision event.
            character.CharacterCollision.OnCollide -= CharacterCollisionOnOnCollide;
            character.Dispose();
            Destroy(character.gameObject);
        }

        // The list is cleared after the loop rather than inside it, because changing a list while
        // enumerating it throws.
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
            _stopAlarmCallback?.Invoke();

            // Clearing the callback means only the first player contact stops the alarm, until
            // PlayAlarm sets a new callback.
            _stopAlarmCallback = null;
        }
    }
}
