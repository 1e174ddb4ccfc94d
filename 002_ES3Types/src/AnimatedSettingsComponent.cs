using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings menu that opens with animation and holds the music, sound effect and vibration toggles.
/// </summary>
public class AnimatedSettingsComponent : MonoBehaviour, IScreenComponent {

	public void Create() {
	}

	public void Initialize(ScreenBaseShowInfo info) {
	}

	public void Show() {
	}

	public void Hide() {
	}

	private void SwitchSettingsAvailability() {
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

	private IEnumerator SwitchOpening() {
		return null;
	}

	private bool _isCreated;
}
