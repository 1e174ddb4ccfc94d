using System.Collections;
using MonetizationFramework.SoundManager;
using TapticPlugin;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings menu that opens with animation and holds the music, sound effect and vibration toggles.
/// </summary>
public class AnimatedSettingsComponent : MonoBehaviour, IScreenComponent {

	/// <summary>
	/// Each toggle switches its service, then shows the service's new state.
	/// </summary>
	public void Create() {
		if (_isCreated) return;
		_isCreated = true;
		foreach (SwitchableUiImage settingsButton in _settingsButtons)
			settingsButton.Initialize(SwitchSettingsAvailability, () => IsOpen);
		_trackButton.Initialize(() => { SoundManager.Instance.SwitchTracksAvailability(); _trackButton.Refresh(); }, () => SoundManager.Instance.IsAudioEnabled);
		_sfxButton.Initialize(() => { SoundManager.Instance.SwitchSfxAvailability(); _sfxButton.Refresh(); }, () => SoundManager.Instance.IsSfxEnabled);
		_tapticButton.Initialize(() => { TapticManager.Instance.SwitchTapticAvailability(); _tapticButton.Refresh(); }, () => TapticManager.Instance.IsTapticEnabled);
	}

	public void Initialize(ScreenBaseShowInfo info) {
	}

	/// <summary>
	/// The panel starts closed, with the toggles showing the services' saved states.
	/// </summary>
	public void Show() {
		SetOpen(false);
		_trackButton.Refresh();
		_sfxButton.Refresh();
		_tapticButton.Refresh();
	}

	public void Hide() {
		SetOpen(false);
	}

	/// <summary>
	/// Opens a closed panel and closes an open one, with the show animation either way.
	/// </summary>
	public void SwitchSettingsAvailability() {
		if (_openCoroutine != null) StopCoroutine(_openCoroutine);
		IsOpen = !IsOpen;
		foreach (SwitchableUiImage settingsButton in _settingsButtons) settingsButton.Refresh();
		_openCoroutine = StartCoroutine(SwitchOpening());
	}

	private void SetOpen(bool isOpen) {
		if (_openCoroutine != null) StopCoroutine(_openCoroutine);
		_openCoroutine = null;
		IsOpen = isOpen;
		foreach (SwitchableUiImage settingsButton in _settingsButtons) settingsButton.Refresh();
		_buttonsRoot.SetActive(isOpen);
		_background.enabled = isOpen;
		foreach (SwitchableUiImage button in _animatedShowButtons) button.transform.localScale = isOpen ? Vector3.one : Vector3.zero;
	}

	[SerializeField]
	private GameObject _buttonsRoot;

	[SerializeField]
	private SwitchableUiImage[] _settingsButtons;

	[SerializeField]
	private SwitchableUiImage _trackButton;

	[SerializeField]
	private SwitchableUiImage _sfxButton;

	[SerializeField]
	private SwitchableUiImage _tapticButton;

	[SerializeField]
	private SwitchableUiImage[] _animatedShowButtons;

	[SerializeField]
	private Image _background;

	/// <summary>
	/// Length of each button's scaling animation.
	/// </summary>
	[SerializeField]
	private float _scalingDuration;

	/// <summary>
	/// Delay between successive buttons in the show animation.
	/// </summary>
	[SerializeField]
	private float _delayBetweenShowButtons;

	/// <summary>
	/// Curve that shapes the opening animation.
	/// </summary>
	[SerializeField]
	private AnimationCurve _openCurve;

	private bool _isOpen;

	/// <summary>
	/// The opening coroutine currently running, kept so it can be stopped or replaced.
	/// </summary>
	private Coroutine _openCoroutine;

	private bool IsOpen {
		get { return _isOpen; }
		set { _isOpen = value; }
	}

	/// <summary>
	/// Scales the buttons in one after another along the curve, or out when closing; the root is
	/// hidden after the last one.
	/// </summary>
	private IEnumerator SwitchOpening() {
		bool isOpening = IsOpen;
		_buttonsRoot.SetActive(true);
		_background.enabled = isOpening;
		foreach (SwitchableUiImage button in _animatedShowButtons) {
			Transform buttonTransform = button.transform;
			for (float time = 0f; time < _scalingDuration; time += Time.deltaTime) {
				float value = _openCurve.Evaluate(time / _scalingDuration);
				buttonTransform.localScale = Vector3.one * (isOpening ? value : 1f - value);
				yield return null;
			}
			buttonTransform.localScale = isOpening ? Vector3.one : Vector3.zero;
			yield return new WaitForSeconds(_delayBetweenShowButtons);
		}
		_buttonsRoot.SetActive(isOpening);
		_openCoroutine = null;
	}

	private bool _isCreated;
}
