/*
 * Starts an obstacle's optional mover and patrol on Start. Each one begins after its own random
 * delay of 0 to 1 second from Random.value, so copies of an obstacle do not begin in step.
 */
using UnityEngine;

public class ObstacleBase : MonoBehaviour
{
    [SerializeField]
    private MoveControllerBase _moveController;

    [SerializeField]
    private CustomPatrolBase _customPatrolBase;

    private void Start()
    {
        if (_moveController != null)
        {
            Invoke(nameof(StartMoving), Random.value);
        }

        if (_customPatrolBase != null)
        {
            Invoke(nameof(StartPatrol), Random.value);
        }
    }

    private void StartMoving()
    {
        _moveController.Initialize();
        _moveController.SetActive(true);
    }

    private void StartPatrol()
    {
        _customPatrolBase.Initialize();
    }
}
