/*
 * Base for screen buttons: Show adds Click to the Unity Button's onClick, Hide removes it,
 * subclasses override Click, and OnValidate fills a missing Button from this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBase : MonoBehaviour, IScreenComponent {
	
	public virtual void Create() {
	}

	public virtual void Initialize(ScreenBaseShowInfo info) {
	}

	public virtual void Show() {
		button.onClick.AddListener(Click);
	}

	public virtual void Hide() {
		button.onClick.RemoveListener(Click);
	}

	protected virtual void Click() {
	}

	private void OnValidate() {
		if (button == null) button = GetComponent<Button>();
	}
	
	[SerializeField]
	protected Button button;
}
