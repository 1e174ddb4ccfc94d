/*
 * Rating popup. On first Show it spawns _starsCount stars, and clicking one sets the rate to its
 * 1-based position and lights that many stars. The rate button works only once a star is chosen;
 * it passes the rate to GoogleReviewCheck and marks the popup as rated in PlayerPrefs. The other
 * button reports a zero rate to RateManager.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

public class RatePopup : PopupBase
{
	[SerializeField]
	private Button _rateButton;

	[SerializeField]
	private Button _notRateButton;

	[SerializeField]
	private RateStarUiElement _starPrefab;

	[SerializeField]
	private Transform _starRoot;

	[SerializeField]
	private int _starsCount;

	[SerializeField]
	private int _minStarsCountToCompleteRate;

	[SerializeField]
	private GameObjectsSwitcher _rateSwitcher;

	[SerializeField]
	private CanvasGroup _notRatedCanvasGroup;

	[SerializeField]
	private float _timeToShowNotRated;

	private bool _isRated;

	private int _currentRate;

	private Tweener _showNotRatedTweener;

	private List<RateStarUiElement> _starUiElements;

	private bool IsRated
	{
		get
		{
			return PlayerPrefs.GetInt("IsRatePopupRated", 0) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("IsRatePopupRated", value ? 1 : 0);
		}
	}

	private void Awake()
	{
		_rateButton.onClick.AddListener(RateClicked);
		_notRateButton.onClick.AddListener(NotRateClicked);
	}

	public override void Show()
	{
		base.Show();
		// Stars are built once and kept, so later Shows only refresh them, and _currentRate is not
		// reset between shows.
		if (_starUiElements == null)
		{
			_starUiElements = new List<RateStarUiElement>();
			for (int index = 0; index < _starsCount; index++)
			{
				RateStarUiElement star = Instantiate(_starPrefab, _starRoot);
				_starUiElements.Add(star);
				_starUiElements[_starUiElements.Count - 1].OnStarClicked += StarUiElementOnOnStarClicked;
			}
		}
		RefreshRateElements();
	}

	public override void Hide([Optional] ScreenBaseHideInfo data)
	{
		base.Hide(data);
	}

	protected override void CloseButtonClicked()
	{
		base.CloseButtonClicked();
	}

	private void RefreshRateElements()
	{
		for (int starNumber = 1; starNumber <= _starUiElements.Count; starNumber++)
		{
			// For example, with five stars and _currentRate 3, stars 1 to 3 get the enabled sprite
			// and stars 4 and 5 the disabled one.
			_starUiElements[starNumber - 1].Refresh(starNumber <= _currentRate);
		}
		_rateButton.interactable = _currentRate > 0;
	}

	private void RateClicked()
	{
		GoogleReviewCheck.GoogleReviewStars = _currentRate;
		GoogleReviewCheck.CheckAndAddToRewardGoogle();
		IsRated = true;
		Hide();
	}

	private void NotRateClicked()
	{
		RateManager.Instance.InvokeRateEvent(0, "not_rated");
		Hide();
	}

	private void StarUiElementOnOnStarClicked(RateStarUiElement star)
	{
		for (int index = 0; index < _starUiElements.Count; index++)
		{
			if (_starUiElements[index] == star)
			{
				// Clicking the third star (index 2) gives a rate of 3.
				_currentRate = index + 1;
				break;
			}
		}
		RefreshRateElements();
	}
}
