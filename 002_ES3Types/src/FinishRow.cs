using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One finish row: running it plays its actions and wins the current level.
/// </summary>
public class FinishRow : MonoBehaviour
{
    [SerializeField]
    private UnityEvent _onRun = new UnityEvent();

    public void Run()
    {
        _onRun.Invoke();
        CommonLevelsManager.Instance.CurrentLevel.FinishLevel(true);
    }
}
