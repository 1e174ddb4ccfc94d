/*
 * Keeps a UI Text showing the localized string for its key, optionally formatted with values
 * passed to AddValues. It fills the text on Awake. While enabled it subscribes to
 * LocalizationManager.LocalizationUpdated to refresh on language changes, and it unsubscribes on
 * disable and destroy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MonetizationFramework.Localization {
    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour {

        [SerializeField]
        private Text text;
        [SerializeField]
        private string localizationKey;
        [SerializeField]
        private CaseType caseType;

        /// <summary>
        /// Format arguments from AddValues; null means the localized string is shown as is.
        /// </summary>
        private object[] _values;

        private void Awake() {
            // Reads LocalizationManager.I directly, so the manager's Awake must already have run.
            UpdateLocalization();
        }

        private void OnEnable() {
            var manager = LocalizationManager.I;
            if (manager != null) {
                manager.LocalizationUpdated += UpdateLocalization;
            }
        }

        private void OnDisable() {
            var manager = LocalizationManager.I;
            if (manager != null) {
                // Removing a handler that was never added does nothing, so calling this again from
                // OnDestroy is harmless.
                manager.LocalizationUpdated -= UpdateLocalization;
            }
        }

        private void OnDestroy() {
            var manager = LocalizationManager.I;
            if (manager != null) {
                manager.LocalizationUpdated -= UpdateLocalization;
            }
        }

        private void UpdateLocalization() {
            var localizedText = LocalizationManager.I.GetString(localizationKey, caseType);
            if (_values == null) {
                text.text = localizedText;
            } else {
                // For example, a localized "Score: {0}" with values {42} shows "Score: 42".
                text.text = string.Format(localizedText, _values);
            }
        }

        /// <summary>
        /// Replaces any previous values and refreshes the text at once.
        /// </summary>
        public void AddValues(params object[] values) {
            _values = values;
            UpdateLocalization();
        }
        
        private void OnValidate() {
            // In edit mode LocalizationManager.I is usually unset, and then the text is left as it
            // is.
            if(Application.isPlaying == false && localizationKey != null && LocalizationManager.I != null) {
                UpdateLocalization();
            }
        }
    }
}
