/*
 * A base for components that react to presses on their ButtonListeners: the virtual pointer
 * handlers are subscribed on enable and removed on disable, so overriding subclasses must call
 * these base methods.
 */
using UnityEngine;

public class DynamicComponentBase : MonoBehaviour {
	
	protected virtual void Awake() {
	}

	protected virtual void OnEnable() {
		foreach (ButtonListener listener in _buttonListeners) {
			listener.EventPointerDown += OnPointerDown;
			listener.EventPointerUp += OnPointerUp;
			listener.EventPointerClick += OnPointerClick;
		}
	}

	protected virtual void OnDisable() {
		foreach (ButtonListener listener in _buttonListeners) {
			listener.EventPointerDown -= OnPointerDown;
			listener.EventPointerUp -= OnPointerUp;
			listener.EventPointerClick -= OnPointerClick;
		}
	}

	protected virtual void OnPointerUp() {
	}

	protected virtual void OnPointerDown() {
	}

	protected virtual void OnPointerClick() {
	}
	
	[SerializeField]
	private ButtonListener[] _buttonListeners;
}
