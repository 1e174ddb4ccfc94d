using System;
using UnityEngine;

/// <summary>
/// A crowd of characters: while free it does not drive its members' bodies; its mover carries them.
/// </summary>
public class CrowdController : MonoBehaviour
{
    [SerializeField] private CrowdMoveController _moveController;

    public bool IsFree { get; set; }

    public CrowdMoveController MoveController => _moveController;
}

/// <summary>
/// Moves the crowd's root; members keep DistanceToTarget from the crowd's target while it moves.
/// </summary>
public class CrowdMoveController : MonoBehaviour
{
    [Serializable]
    public class CrowdMoveSettings
    {
        public float DistanceToTarget = 1f;
    }

    [SerializeField] private Transform _rootTransform;
    [SerializeField] private CrowdMoveSettings _settings = new CrowdMoveSettings();

    public bool IsMove { get; set; }

    public Transform RootTransform => _rootTransform;

    public CrowdMoveSettings Settings => _settings;
}
