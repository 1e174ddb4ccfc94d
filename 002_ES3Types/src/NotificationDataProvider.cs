/*
 * Copies the serialized category assets into NotificationInfo values once, in Initialize, then
 * looks them up by category identifier.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NotificationDataProvider
{
	[SerializeField] private List<NotificationData> localCategories;
	public List<NotificationInfo> LocalCategoriesInfo { get; private set; }

	public void Initialize()
	{
		LocalCategoriesInfo = localCategories.ConvertAll(category => category.GetInfo());
	}

	public NotificationInfo GetNotificationInfo(string categoryId)
	{
		// Returns a default NotificationInfo, with null strings, when no category matches;
		// Initialize must run first.
		return LocalCategoriesInfo.Find(info => info.CategoryIdentifier == categoryId);
	}
}
