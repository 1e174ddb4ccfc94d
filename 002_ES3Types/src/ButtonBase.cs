using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for screen buttons that hold a Unity UI Button and follow the screen component lifecycle.
/// </summary>
public class ButtonBase : MonoBehaviour, IScreenComponent {
	
	public virtual void Create() {
		button.onClick.AddListener(Click);
	}

	public virtual void Initialize(ScreenBaseShowInfo info) {
	}

	public virtual void Show() {
	}

	public virtual void Hide() {
	}

	protected virtual void Click() {
	}

	/// <summary>
	/// Called by the Unity editor when inspector values change; it is not called in builds.
	/// </summary>
	private void OnValidate() {
	}
	
	[SerializeField]
	protected Button button;
}
