// Stand-in for the Amplify Color asset's camera effect and volume bases. No grading is rendered: the
// effect keeps the volume whose local grading it uses. A volume reaches the effect that owns the
// trigger proxy (the proxy sits under the effect's camera).
using UnityEngine;

public class AmplifyColorBase : MonoBehaviour
{
    /// <summary>The volume whose local grading is in use; null for the global one.</summary>
    public AmplifyColorVolumeBase LocalVolume { get; private set; }

    public void EnterVolume(AmplifyColorVolumeBase volume) => LocalVolume = volume;

    public void ExitVolume(AmplifyColorVolumeBase volume)
    {
        if (LocalVolume == volume) LocalVolume = null;
    }
}

public class AmplifyColorVolumeBase : MonoBehaviour
{
    public float EnterBlendTime = 1f;

    public void SetLocal(Component proxy) => proxy.GetComponentInParent<AmplifyColorBase>()?.EnterVolume(this);

    public void ResetLocal(Component proxy) => proxy.GetComponentInParent<AmplifyColorBase>()?.ExitVolume(this);
}
