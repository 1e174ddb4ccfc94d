/*
 * Holds one notification category as an editable asset, created from the Assets menu under Local
 * Notifications, and turns its serialized fields into the NotificationInfo value that the rest of
 * the code passes around.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Notification Category", menuName = "Local Notifications/Notification Category", order = 51)]
public class NotificationData : ScriptableObject
{
	[SerializeField] private string notificationId = "";
	[SerializeField] private string title = "";
	[SerializeField] private string subtitle = "";
	[SerializeField] private string body = "";
	[SerializeField] private string categoryIdentifier = "";
	[SerializeField] private string data = "";
	[SerializeField] private bool showBadge = true;
	/// <summary>
	/// The header only groups the four fields below in the inspector, and GetInfo still copies them
	/// on every platform.
	/// </summary>
	[Header("Android only")]
	[SerializeField] private string channelName = "";
	[SerializeField] private string channelDescription = "";
	[SerializeField] private string largeIconId = "";
	[SerializeField] private string smallIconId = "";

	/// <summary>
	/// Builds a new struct on each call, so edits to the returned value never reach the asset.
	/// </summary>
	public NotificationInfo GetInfo()
	{
		return new NotificationInfo
		{
			NotificationId = notificationId,
			Title = title,
			Subtitle = subtitle,
			Body = body,
			CategoryIdentifier = categoryIdentifier,
			Data = data,
			ShowBadge = showBadge,
			ChannelName = channelName,
			ChannelDescription = channelDescription,
			LargeIconId = largeIconId,
			SmallIconId = smallIconId
		};
	}
}
