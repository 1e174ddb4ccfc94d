/*
 * Star button that swaps its Image between enabled and disabled sprites and raises OnStarClicked
 * with itself, so the popup can find its position.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RateStarUiElement : MonoBehaviour
{
	[SerializeField]
	private Button _startButton;

	[SerializeField]
	private Sprite _enableStarSprite;

	[SerializeField]
	private Sprite _disableStarSprite;

	public event Action<RateStarUiElement> OnStarClicked;

	/// <summary>
	/// Adding the listener here and removing it in OnDisable keeps a single listener however often
	/// the star is toggled.
	/// </summary>
	private void OnEnable()
	{
		_startButton.onClick.AddListener(OnStarButtonClicked);
	}

	private void OnDisable()
	{
		_startButton.onClick.RemoveListener(OnStarButtonClicked);
	}

	public void Initialize()
	{
		_startButton.GetComponent<Image>().sprite = _disableStarSprite;
	}

	public void Refresh(bool isActive)
	{
		_startButton.GetComponent<Image>().sprite = (isActive ? _enableStarSprite : _disableStarSprite);
	}

	private void OnStarButtonClicked()
	{
		this.OnStarClicked?.Invoke(this);
	}
}
