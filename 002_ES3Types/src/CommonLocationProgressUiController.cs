/*
 * Builds and animates a progress strip for the current location under one root. The strip holds an
 * image for the current location, one for the next location, one element per level and a
 * background sized to fit them. Show clears the root's children, rebuilds the strip, scales it in
 * from zero and schedules Hide after six unscaled seconds. Hide scales the strip back to zero.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class CommonLocationProgressUiController : MonoBehaviour, IScreenComponent
{
	public void Create()
	{
		// A new list each Create; old elements go only through Show's clearing of the root.
		this._createdElements = new List<CommonLocationProgressUiElement>();
		CommonLocationInfo currentLocationInfo = CommonLevelsManager.Instance.CurrentLocationInfo;
		List<CommonLevelInfo> levelInfos = currentLocationInfo.LevelInfos;
		this._currentLocationImage = UnityEngine.Object.Instantiate<CommonLocationUiSideElement>(this._currentLocationImagePrefab, this._progressElementsRoot);
		this._currentLocationImage.Initialize(currentLocationInfo);
		this._nextLocationImage = UnityEngine.Object.Instantiate<CommonLocationUiSideElement>(this._nextLocationImagePrefab, this._progressElementsRoot);
		this._nextLocationImage.Initialize(CommonLevelsManager.Instance.CurrentLocationsSettings.NextLocation);
		RectTransform currentImageRect = this._currentLocationImage.Rect;
		RectTransform nextImageRect = this._nextLocationImage.Rect;
		// The number of levels beyond _maxNormalELementsCount, or zero when there are no more than
		// that.
		int scaleOffset = Mathf.Max(levelInfos.Count - this._maxNormalELementsCount, 0);
		float backgroundHeight = 0f;
		int index = 0;
		int count = levelInfos.Count;
		while (index < count)
		{
			// Scale falls linearly by index, shifted up by the excess. For example, with 7 levels,
			// a normal count of 5 and 0.1 per step, the offset is 2, so index 0 gets 1.2, index 2
			// gets 1 and index 6 gets 0.6.
			float scale = 1f - ((float)index - (float)scaleOffset) * this._downScalePerElement;
			float elementWidth = currentImageRect.sizeDelta.x * scale;
			float scaledWidth = nextImageRect.sizeDelta.x * scale;
			float scaledHeight = nextImageRect.sizeDelta.y * scale;
			backgroundHeight += scaledHeight;
			CommonLocationProgressUiElement progressUiElement = UnityEngine.Object.Instantiate<CommonLocationProgressUiElement>(this._progressUiElementPrefab, this._progressElementsRoot);
			((RectTransform)progressUiElement.transform).sizeDelta = new Vector2(elementWidth, nextImageRect.sizeDelta.y);
			this._createdElements.Add(progressUiElement);
			progressUiElement.Initialize(levelInfos[index], index);
			// For the last two elements, such as indices 3 and 4 of 5, the background also grows
			// by the scaled width.
			if (count - index <= 2)
			{
				backgroundHeight += scaledWidth;
			}
			index++;
		}
		Vector2 sizeDelta = this._background.sizeDelta;
		sizeDelta.y = backgroundHeight;
		this._background.sizeDelta = sizeDelta;
		// Moving the background down by half its height puts its top at its anchor.
		this._background.anchoredPosition = new Vector2(0f, -this._background.sizeDelta.y / 2f);
		// A copy of the current-location image is added to the root and widened by
		// _additionalWidthBackground; no field keeps it.
		RectTransform rectTransform = (RectTransform)UnityEngine.Object.Instantiate<Transform>(currentImageRect.transform, this._progressElementsRoot);
		rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x + this._additionalWidthBackground, rectTransform.sizeDelta.y);
	}

	public void Show()
	{
		// The screen stays loaded from level to level: the strip is built again for the current location and level.
		foreach (Transform built in this._progressElementsRoot)
		{
			UnityEngine.Object.DestroyImmediate(built.gameObject);
		}
		this.Create();
		// Starts at zero scale, with z kept at 1, so the OutBack ease pops the strip in with a
		// slight overshoot.
		base.gameObject.transform.localScale = new Vector3(0f, 0f, 1f);
		base.gameObject.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
		// An unscaled delay, so the hide still comes while Time.timeScale is zero.
		DelayManager.Instance.ExecuteInTimeUnscaled(6f, delegate
		{
			this.Hide();
		});
	}

	/// <summary>
	/// Required by IScreenComponent; the show info is not used.
	/// </summary>
	public void Initialize(ScreenBaseShowInfo info)
	{
	}

	public void Hide()
	{
		// Kills any running scale tween before shrinking, so the show tween cannot fight the hide
		// tween; the strip stays with its screen (which hides it at load), to pop in at the next show.
		base.gameObject.transform.DOKill(false);
		base.gameObject.transform.DOScale(new Vector3(0f, 0f, 0f), 0.3f).SetEase(Ease.InBack);
	}

	[SerializeField]
	private CommonLocationUiSideElement _currentLocationImagePrefab;

	[SerializeField]
	private CommonLocationUiSideElement _nextLocationImagePrefab;

	[SerializeField]
	private CommonLocationProgressUiElement _progressUiElementPrefab;

	[SerializeField]
	private RectTransform _progressElementsRoot;

	[SerializeField]
	private RectTransform _background;

	[SerializeField]
	private int _maxNormalELementsCount;

	/// <summary>
	/// Scale lost per index step in the scale formula of Create.
	/// </summary>
	[SerializeField]
	private float _downScalePerElement;

	[SerializeField]
	private float _additionalWidthBackground;

	private List<CommonLocationProgressUiElement> _createdElements;

	private CommonLocationUiSideElement _currentLocationImage;

	private CommonLocationUiSideElement _nextLocationImage;
}
