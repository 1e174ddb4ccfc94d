/*
 * The settings overlay shows or hides by enabling its Canvas and reports the close button through
 * OnClose, leaving the response to its listener.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Marketing
{
    public class MarketingSettingsElement : MonoBehaviour
    {
        [SerializeField]
        private Canvas _canvas;

        [SerializeField]
        private Button _closeButton;

        public event Action OnClose;

        private void OnEnable()
        {
            _closeButton.onClick.AddListener(OnCloseButtonClicked);
        }

        private void OnDisable()
        {
            _closeButton.onClick.RemoveListener(OnCloseButtonClicked);
        }

        public void SwitchActivity(bool isActive)
        {
            // Only the Canvas toggles, so the GameObject and its close listener stay active.
            _canvas.enabled = isActive;
        }

        private void OnCloseButtonClicked()
        {
            OnClose?.Invoke();
        }
    }
}
