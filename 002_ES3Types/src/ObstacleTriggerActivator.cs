/*
 * Arms a linked damage trigger when a living character enters and shows the activation objects.
 * After _activeTime seconds it disarms the damage trigger and hides those objects again.
 */
using UnityEngine;

public class ObstacleTriggerActivator : ObstacleTriggerBase
{
    [SerializeField]
    private ObstacleTriggerBase _damageTrigger;

    [SerializeField]
    private float _activeTime;

    [SerializeField]
    private GameObjectsSwitcher _objectsSwitcherOnActivation;

    private Coroutine _activateCoroutine;

    protected override void Start()
    {
        base.Start();
        // The activation objects start hidden until the first activation.
        if (_objectsSwitcherOnActivation != null)
        {
            _objectsSwitcherOnActivation.SetStateImmediate(false);
        }
    }

    public override void AliveTrigger(CharacterBase character)
    {
        if (_damageTrigger != null)
        {
            _damageTrigger.Activate();
        }
        else
        {
            // Without a damage trigger the activator does nothing, not even showing its objects.
            return;
        }

        if (_objectsSwitcherOnActivation != null)
        {
            _objectsSwitcherOnActivation.Switch(true);
        }

        // Each new entry restarts the timer. For example, with _activeTime 3, entries at 0 s and 2
        // s keep the trap armed until 5 s.
        if (_activateCoroutine != null)
        {
            StopCoroutine(_activateCoroutine);
        }

        _activateCoroutine = StartCoroutine(DelayManager.Instance.DelayedCoroutine(new WaitForSeconds(_activeTime), () =>
        {
            _damageTrigger.Deactivate();
            if (_objectsSwitcherOnActivation != null)
            {
                _objectsSwitcherOnActivation.Switch(false);
            }
        }));
    }

    protected override void Dispose()
    {
        // Stops a pending timer so the deactivation callback cannot run after disposal.
        if (_activateCoroutine != null)
        {
            StopCoroutine(_activateCoroutine);
        }
        base.Dispose();
    }
}
