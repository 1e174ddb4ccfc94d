using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI pieces of one progress bar zone, in normal and completed form.
/// </summary>
[Serializable]
public struct ProgressBarZoneInfo
{
	public RectTransform Zone;

	public RectTransform ZoneCompleted;

	public Image ProgressImage;

	public Image CompleteImage;

	public Image BackgroundImage;
}
