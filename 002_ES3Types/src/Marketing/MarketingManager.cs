/*
 * Runs the marketing settings overlay: the menu button opens it, its close button hides it, and
 * each added element gets its own row. Initialize wires both events and starts closed.
 * SwitchSettingsActivity keeps the two exclusive, so the button shows only while the overlay is
 * hidden. AddElement instantiates the prefab registered for the element's feature type under the
 * elements root and hands it to the element, which binds it.
 */
using UnityEngine;

namespace Marketing
{
    public class MarketingManager : SingletonMonoBehaviour<MarketingManager>
    {
        [SerializeField]
        private MarketingSettingsElement _marketingSettingsElement;

        [SerializeField]
        private Transform _elementsRoot;
        [SerializeField]
        private UiElementsContainer _uiElementsContainer;

        [SerializeField]
        private MarketingMenuElement _marketingMenuElement;
        public MarketingMenuElement MarketingMenuElement => _marketingMenuElement;

        public override void Initialize()
        {
            _marketingMenuElement.OnClicked += MarketingMenuElementOnOnClicked;
            _marketingSettingsElement.OnClose += MarketingSettingsElementOnOnClose;
            SwitchSettingsActivity(false);
        }

        /// <summary>
        /// Adds one row of the element's feature type to the settings overlay and binds it.
        /// </summary>
        public void AddElement(ElementBase element)
        {
            element.UiElementBase = Instantiate(_uiElementsContainer.ElementByType(element.FeatureType), _elementsRoot);
        }

        private void SwitchSettingsActivity(bool isActive)
        {
            _marketingSettingsElement.SwitchActivity(isActive);
            // The button is hidden by alpha rather than deactivated.
            _marketingMenuElement.SwitchVisibility(!isActive);
        }

        private void MarketingSettingsElementOnOnClose()
        {
            SwitchSettingsActivity(false);
        }

        private void MarketingMenuElementOnOnClicked()
        {
            SwitchSettingsActivity(true);
        }
    }
}
