/*
 * Tweens a target's scale with DOTween on press and release. Awake picks the down and up settings
 * from the shared scriptable asset or the local fields. Each pointer event kills any running tween
 * before starting one toward that setting's vector, with its duration and curve.
 */
using UnityEngine;
using DG.Tweening;

public class DynamicScaleComponent : DynamicComponentBase {
    protected override void Awake() {
        base.Awake();
        // Settings are resolved once here, so a later change to the flag or asset has no effect on
        // this instance.
        _downVectorInfo = _shouldUseScriptableSettings ? _scaleScriptableSettings.DownDynamicVectorInfo : _downScaleLocalSettings;
        _upVectorInfo = _shouldUseScriptableSettings ? _scaleScriptableSettings.UpDynamicVectorInfo : _upScaleLocalSettings;
    }

    protected override void OnPointerDown() {
		Scale(_downVectorInfo);
	}

    protected override void OnPointerUp() {
		Scale(_upVectorInfo);
	}

	private void Scale(DynamicVectorInfo info) {
		TryStopTweener();
		_tweener = _targetTransform.DOScale(info.TargetVector, info.Duration).SetEase(info.Curve);
	}
	
	private void TryStopTweener() {
		_tweener?.Kill();
		_tweener = null;
	}
	
	[SerializeField]
    private Transform _targetTransform;

    [SerializeField]
    private bool _shouldUseScriptableSettings;

    [Header("Vector Scale Settings from Scriptable Object")]
    [SerializeField]
    private VectorDynamicsSettings _scaleScriptableSettings;

    [Header("Vector Scale Settings")]
    [SerializeField]
    private DynamicVectorInfo _downScaleLocalSettings;

    [SerializeField]
    private DynamicVectorInfo _upScaleLocalSettings;
	
    private Tweener _tweener;

    private DynamicVectorInfo _upVectorInfo;

    private DynamicVectorInfo _downVectorInfo;
}
