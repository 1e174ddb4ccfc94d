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
        
        /// <summary>
        /// The listener is added on enable and removed on disable, so repeated enable/disable
        /// cycles never leave more than one registration.
        /// </summary>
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
        }

        public void SwitchActivity(bool isActive)
        {
        }

        private void OnButtonClicked()
        {
            // Does nothing when no handler has subscribed.
            OnClicked?.Invoke();
        }

        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnEndDrag(PointerEventData eventData)
        {
        }

        public void OnBeginDrag(PointerEventData eventData)
        {
        }
    }
}
