using UnityEngine;

public class ObstacleBase : MonoBehaviour
{
    [SerializeField]
    private MoveControllerBase _moveController;

    [SerializeField]
    private CustomPatrolBase _customPatrolBase;

    /// <summary>
    /// Each mover and patroller gets its own random value, so identical obstacles do not move in
    /// lockstep.
    /// </summary>
    private void Start()
    {
        if (_moveController != null)
        {
            _moveController.Invoke(Random.value);
        }

        if (_customPatrolBase != null)
        {
            _customPatrolBase.Invoke(Random.value);
        }
    }
}
