/*
 * Marks one level in the location progress strip. Initialize picks a progress state by comparing
 * the level's index with the saved level index and the current level's analytics. It then finds
 * the entry for the level's type, giving a sprite and height, and the entry for the state, giving
 * colour, marker objects and offsets, and applies both. List.Find returns the first entry that
 * matches.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CommonLocationProgressUiElement : MonoBehaviour
{
	public void Initialize(CommonLevelInfo levelInfo, int index)
	{
		CommonLocationProgressUiElement.ProgressType progressType = this.CurrentProgressType(index);
		CommonLocationProgressUiElement.ElementLevelInfo elementLevelInfo = this._elementLevelInfos.Find((CommonLocationProgressUiElement.ElementLevelInfo x) => x.LevelType == levelInfo.Type);
		this._levelImage.sprite = elementLevelInfo.LevelImageSprite;
		CommonLocationProgressUiElement.ElementProgressInfo info = this._elementProgressInfos.Find((CommonLocationProgressUiElement.ElementProgressInfo x) => x.ProgressType == progressType);
		this.SwitchProgressVisibility(info, true);
		// World y is the root's y plus the type and state heights; x and z stay as they are.
		this._levelImageRoot.transform.position = new Vector3(this._levelImageRoot.transform.position.x, this._rootObject.position.y + elementLevelInfo.AdditionalHeight + info.AdditionalHeight, this._levelImageRoot.transform.position.z);
		// The state offset replaces the anchored y rather than adding to it, so repeated calls
		// don't accumulate.
		this._mainImage.rectTransform.anchoredPosition = new Vector2(this._mainImage.rectTransform.anchoredPosition.x, 0f + info.AncoredHeightOffset);
	}

	private CommonLocationProgressUiElement.ProgressType CurrentProgressType(int index)
	{
		// Example with saved index 2: indices 0 and 1 are Completed, and 3 and up are Disabled.
		if (index != StatisticsManager.Instance.CurrentLocationLevelIndex)
		{
			if (index >= StatisticsManager.Instance.CurrentLocationLevelIndex)
			{
				return CommonLocationProgressUiElement.ProgressType.Disabled;
			}
			return CommonLocationProgressUiElement.ProgressType.Completed;
		}
		else
		{
			// The saved index itself is Current before any attempt, Completed after a won attempt
			// and Disabled after a lost one.
			if (CommonLevelsManager.Instance.CurrentLevelAnalytics.AttemptsCount <= 0)
			{
				return CommonLocationProgressUiElement.ProgressType.Current;
			}
			if (CommonLevelsManager.Instance.CurrentLevelAnalytics.IsWon)
			{
				return CommonLocationProgressUiElement.ProgressType.Completed;
			}
			return CommonLocationProgressUiElement.ProgressType.Disabled;
		}
	}

	private void SwitchProgressVisibility(CommonLocationProgressUiElement.ElementProgressInfo info, bool isEnabled)
	{
		this._mainImage.color = info.ImageColor;
		foreach (GameObject marker in info.EnabledObjects)
		{
			// Every marker starts at 1.35; markers of other states tween down to 0.7 over 0.3
			// seconds, while Current markers keep 1.35 and are only toggled active.
			marker.transform.localScale = new Vector3(1.35f, 1.35f, 1f);
			if (info.ProgressType != CommonLocationProgressUiElement.ProgressType.Current)
			{
				marker.transform.DOScale(new Vector3(0.7f, 0.7f, 1f), 0.3f);
			}
			else
			{
				marker.SetActive(isEnabled);
			}
		}
		if (info.ProgressType == CommonLocationProgressUiElement.ProgressType.Current)
		{
			// Only the Current state touches the animator; other states leave its enabled flag as
			// it is.
			this._mainImageAnimator.enabled = isEnabled;
		}
	}

	[SerializeField]
	private RectTransform _rootObject;

	[SerializeField]
	private List<CommonLocationProgressUiElement.ElementLevelInfo> _elementLevelInfos;

	[SerializeField]
	private List<CommonLocationProgressUiElement.ElementProgressInfo> _elementProgressInfos;

	[SerializeField]
	private GameObject _levelImageRoot;

	[SerializeField]
	private Image _levelImage;

	[SerializeField]
	private Image _mainImage;

	[SerializeField]
	private Animator _mainImageAnimator;

	[Serializable]
	private struct ElementLevelInfo
	{
		[Enum(typeof(LevelTypes))]
		public string LevelType;

		public Sprite LevelImageSprite;

		public float AdditionalHeight;
	}

	private enum ProgressType
	{
		Current,
		Completed,
		Disabled
	}

	[Serializable]
	private struct ElementProgressInfo
	{
		public CommonLocationProgressUiElement.ProgressType ProgressType;

		public Color ImageColor;

		public GameObject[] EnabledObjects;

		public float AdditionalHeight;

		public float AncoredHeightOffset;
	}
}
