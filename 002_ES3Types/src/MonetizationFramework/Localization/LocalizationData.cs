/*
 * Serializable pairing of a language with the text asset holding its tab-separated common strings,
 * which LocalizationManager reads.
 */
using UnityEngine;

namespace MonetizationFramework.Localization {

    [System.Serializable]
    public class LocalizationData {

        [SerializeField]
        private SystemLanguage language;

        [SerializeField]
        private TextAsset commonAsset;

        public SystemLanguage Language => language;
        public TextAsset CommonAsset => commonAsset;

    }
}
