using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class CommonLocationProgressUiController : MonoBehaviour, IScreenComponent
{
	public void Create()
	{
		this._createdElements = new List<CommonLocationProgressUiElement>();
		CommonLocationInfo currentLocationInfo = CommonLevelsManager.Instance.CurrentLocationInfo;
		List<CommonLevelInfo> levelInfos = currentLocationInfo.LevelInfos;
		this._currentLocationImage = UnityEngine.Object.Instantiate<CommonLocationUiSideElement>(this._currentLocationImagePrefab, this._progressElementsRoot);
		this._currentLocationImage.Initialize(currentLocationInfo);
		this._nextLocationImage = UnityEngine.Object.Instantiate<CommonLocationUiSideElement>(this._nextLocationImagePrefab, this._progressElementsRoot);
		this._nextLocationImage.Initialize(CommonLevelsManager.Instance.CurrentLocationsSettings.NextLocation);
		RectTransform rect = this._currentLocationImage.Rect;
		RectTransform rect2 = this._nextLocationImage.Rect;
		// Number of leading elements that are not scaled down; with 10 levels and a max of 7 it is
		// 3.
		int num = Mathf.Max(levelInfos.Count - this._maxNormalELementsCount, 0);
		float num2 = 0f;
		int num3 = 0;
		int count = levelInfos.Count;
		while (num3 < count)
		{
			// Scale factor per element; index 5 with offset 3 and a step of 0.1 gives 1 - 0.2 =
			// 0.8. Elements below the offset get factors above 1.
			float num4 = 1f - ((float)num3 - (float)num) * this._downScalePerElement;
			float num5 = rect.sizeDelta.x * num4;
			float num6 = rect2.sizeDelta.x * num4;
			float num7 = rect2.sizeDelta.y * num4;
			// Background height grows by each element's scaled height, and the last two elements
			// also add their scaled width.
			num2 += num7;
			CommonLocationProgressUiElement progressUiElement = UnityEngine.Object.Instantiate<CommonLocationProgressUiElement>(this._progressUiElementPrefab, this._progressElementsRoot);
			((RectTransform)progressUiElement.transform).sizeDelta = new Vector2(num5, rect2.sizeDelta.y);
			this._createdElements.Add(progressUiElement);
			progressUiElement.Initialize(levelInfos[num3], num3);
			if (count - num3 <= 2)
			{
				num2 += num6;
			}
			num3++;
		}
		Vector2 sizeDelta = this._background.sizeDelta;
		sizeDelta.y = num2;
		this._background.sizeDelta = sizeDelta;
		// Shifts the background down by half its height so its top edge sits at the anchor.
		this._background.anchoredPosition = new Vector2(0f, (0f - this._background.sizeDelta.y) / 2f);
		// A copy of the current-location image's transform is added last and widened by the
		// configured extra width.
		RectTransform rectTransform = (RectTransform)UnityEngine.Object.Instantiate<Transform>(rect.transform, this._progressElementsRoot);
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
		// Pops in from zero scale, then hides itself after 6 unscaled seconds, so it also runs
		// while the game is paused.
		base.gameObject.transform.localScale = new Vector3(0f, 0f, 1f);
		base.gameObject.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
		DelayManager.Instance.ExecuteInTimeUnscaled(6f, delegate
		{
			this.Hide();
		});
	}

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

	[SerializeField]
	private float _downScalePerElement;

	[SerializeField]
	private float _additionalWidthBackground;

	private List<CommonLocationProgressUiElement> _createdElements;

	private CommonLocationUiSideElement _currentLocationImage;

	private CommonLocationUiSideElement _nextLocationImage;
}
