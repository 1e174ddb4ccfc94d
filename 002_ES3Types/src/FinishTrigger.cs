using UnityEngine;

public class FinishTrigger : TriggerBase
{
    [SerializeField]
    private FinishContainer _finishContainer;

    [SerializeField]
    private float _runDelay;

    [SerializeField]
    private GameObjectsSwitcher _availableObjects;

    /// <summary>
    /// Subscribes on Start, which assumes GameManager and its current level exist; OnDestroy
    /// unsubscribes unless they are already gone (scene teardown).
    /// </summary>
    protected override void Start()
    {
        base.Start();
        GameManager.Instance.CurrentLevel.OnLevelFinished += CurrentLevelOnOnLevelFinished;
        if (_availableObjects != null)
        {
            _availableObjects.SetStateImmediate(false);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (GameManager.Instance != null && GameManager.Instance.CurrentLevel != null)
            GameManager.Instance.CurrentLevel.OnLevelFinished -= CurrentLevelOnOnLevelFinished;
    }

    public override void PlayerTeamTrigger(CharacterBase character)
    {
        // Each team member that reaches the finish is finished; the first one schedules the run
        // after _runDelay seconds, so the level is won once.
        character.FinishCharacter();
        if (!IsInvoking(nameof(RunContainer)) && !GameManager.Instance.CurrentLevel.IsLevelFinished)
            Invoke(nameof(RunContainer), _runDelay);
    }

    private void RunContainer()
    {
        // The finish row must already be set up by the time the delay ends; otherwise the run is
        // skipped and an error logged.
        if (_finishContainer.CurrentRow == null)
        {
            Debug.LogError("LEVEL ERROR!!! Can't run finish container because LOSER DIDN'T!!!");
            return;
        }

        _finishContainer.CurrentRow.Run();
        if (_availableObjects != null)
        {
            _availableObjects.Switch(true);
        }
    }

    private void CurrentLevelOnOnLevelFinished(CommonLevelFinishInfo info)
    {
        // Only a win moves the checkpoint to the finish; a loss comes without finish info.
        if (info != null && info.IsWin)
        {
            GameManager.Instance.UpdateCheckPoint(transform);
        }
    }
}
