using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI pieces of one progress bar zone, in normal and completed form, and where the zone lies on
/// the dial (in lock steps).
/// </summary>
[Serializable]
public struct ProgressBarZoneInfo
{
	public RectTransform Zone;

	public RectTransform ZoneCompleted;

	public Image ProgressImage;

	public Image CompleteImage;

	public Image BackgroundImage;

	public SimpleLockController.StageType Type;

	public float StartPoint;

	public float RangeFrom;

	public float Range;
}
