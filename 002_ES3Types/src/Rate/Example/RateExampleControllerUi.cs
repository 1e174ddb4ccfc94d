using UnityEngine;
using UnityEngine.UI;

namespace Rate.Example
{
    public class RateExampleControllerUi: MonoBehaviour
    {
        [SerializeField]
        private Button rateButton;
        void Start()
        {
            // Instance is read when the button is clicked, not in Start, so RateManager only
            // has to exist by the first click.
            rateButton.onClick.AddListener(() => RateManager.Instance.TryShowRatePopup());
        }
    }
}
