/*
 * A floating menu button that can be dragged across the canvas and raises OnClicked when tapped.
 * The click listener is attached only while the object is enabled. SwitchVisibility hides it
 * through alpha and raycast blocking but leaves it active, while SwitchActivity turns the whole
 * GameObject on or off.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Marketing
{
    public class MarketingMenuElement : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
    {
        [SerializeField]
        private Canvas _canvas;

        [SerializeField]
        private CanvasGroup _canvasGroup;

        [SerializeField]
        private RectTransform _rectTransform;

        [SerializeField]
        private Button _button;

        public event System.Action OnClicked;
        
        private void OnEnable()
        {
            _button.onClick.AddListener(OnButtonClicked);
        }

        private void OnDisable()
        {
            _button.onClick.RemoveListener(OnButtonClicked);
        }

        public void SwitchVisibility(bool isVisible)
        {
            _canvasGroup.alpha = isVisible ? 1f : 0f;
            // Turning off raycast blocking also stops taps and drags from reaching it while it is
            // hidden.
            _canvasGroup.blocksRaycasts = isVisible;
        }

        public void SwitchActivity(bool isActive)
        {
            // Disabling also runs OnDisable, which detaches the click listener.
            gameObject.SetActive(isActive);
        }

        private void OnButtonClicked()
        {
            OnClicked?.Invoke();
        }

        /// <summary>
        /// The pointer moves in screen pixels; dividing by the canvas scale keeps the button under
        /// the finger. The button takes no clicks while it is dragged.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            // With a scale factor of 2, a 10-pixel move shifts the button 5 canvas units.
            _rectTransform.anchoredPosition += eventData.delta / _canvas.scaleFactor;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            _button.interactable = true;
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
            _button.interactable = false;
        }
    }
}
