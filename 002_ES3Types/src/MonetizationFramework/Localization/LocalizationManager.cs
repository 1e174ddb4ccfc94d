/*
 * Loads one table of localized strings for the device language and serves lookups by key. On Awake
 * the first instance becomes the persistent singleton. It then picks the container entry for
 * Application.systemLanguage, falling back to English, and parses that entry's text asset into a
 * dictionary of tab-separated key/value lines. GetString reads the dictionary and applies a case
 * transform. During play, OnValidate reloads the table and raises LocalizationUpdated when the
 * system language has changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MonetizationFramework.Localization {

    public class LocalizationManager : MonoBehaviour {

        [SerializeField]
        private LocalizationDataContainer dataContainer;

        private SystemLanguage _currentLanguage;

        /// <summary>
        /// Key-to-text table built from the selected asset; it is null until FillLocalization runs,
        /// so GetString depends on Awake having run first.
        /// </summary>
        private Dictionary<string, string> _commonLocalization;

        /// <summary>
        /// Starts with an empty handler, so raising it works even when nothing has subscribed.
        /// </summary>
        public event Action LocalizationUpdated = () => { };

        public static LocalizationManager I { get; private set; }

        private void Awake() {
            // A later manager, for example one placed in another loaded scene, destroys its own
            // object so only the first instance stays as I.
            if (I != null) {
                Destroy(gameObject);
                return;
            }
            I = this;
            DontDestroyOnLoad(gameObject);
            FillLocalization();
        }

        private void FillLocalization() {
            _currentLanguage = Application.systemLanguage;
            var commonAsset = GetLocalizationData().CommonAsset;
            _commonLocalization = GetLocalizationDictionary(commonAsset.text);
        }

        private LocalizationData GetLocalizationData() {
            var container = dataContainer;
            // Takes the first entry for the current language; if none matches, the English entry
            // is used instead.
            var data = container.localizations.FirstOrDefault(c => c.Language == _currentLanguage);

            if (data != null) { 
                return data;
            } else {
                data = container.localizations.FirstOrDefault(c => c.Language == SystemLanguage.English);
                return data;
            }
        }

        private Dictionary<string, string> GetLocalizationDictionary(string text) {
            var localization = SplitTsvToDictionary(text);
            return localization;
        }

        public string GetString(string localizationKey, CaseType caseType = CaseType.Original) {
            string translate;
            _commonLocalization.TryGetValue(localizationKey, out translate);

            // A missing key falls back to the key text itself, so the UI shows the key instead of
            // nothing, and the miss is logged.
            if (translate == null) {
                translate = localizationKey;
                Debug.LogError($"Localization was not found: '{localizationKey}'");
            }

            var result = TextCaseController.GetStringWithCase(translate, caseType);
            return result;
        }

        private string[] SplitToLines(string text) {
            // Splitting on both '\n' and '\r' with empty entries removed handles \r\n endings and
            // drops blank lines, so "a\tA\r\n\r\nb\tB" yields two lines.
            var lines = text.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
            return lines;
        }

        private Dictionary<string, string> SplitLines(string[] lines) {
            var dictionary = new Dictionary<string, string>();
            foreach (var line in lines) {
                var separateText = line.Split('\t');
                // A line with more than two tab fields is logged but still added from its first
                // two fields, and a line with fewer is logged and skipped; "a\tb\tc" maps a to b,
                // while "a" is dropped.
                if (separateText.Length != 2) {
                    Debug.LogError($"Wrong split text: {line}");
                    if (separateText.Length < 2) {
                        continue;
                    }
                }
                // Dictionary.Add throws on a duplicate key, so each key may appear only once per
                // asset.
                dictionary.Add(separateText[0], separateText[1]);
            }
            return dictionary;
        }

        private Dictionary<string, string> SplitTsvToDictionary(string text) {
            var lines = SplitToLines(text);
            var localization = SplitLines(lines);
            return localization;
        }

        private void OnValidate() {
            // Editor-time validation is ignored; reloading happens only during play.
            if (!Application.isPlaying) {
                return;
            }
            // Reloads only when the device language differs from the one the table was built for,
            // then notifies subscribers such as LocalizedText.
            if (_currentLanguage != Application.systemLanguage) {
                FillLocalization();
                LocalizationUpdated?.Invoke();
            }
        }
    }
}
