/// <summary>
/// A plain value copied out of a NotificationData asset; being a struct, it is copied on
/// assignment, and its default has null strings and ShowBadge false.
/// </summary>
public struct NotificationInfo
{
	public string NotificationId { get; set; }
	public string Title { get; set; }
	public string Subtitle { get; set; }
	public string Body { get; set; }
	public string CategoryIdentifier { get; set; }
	public string Data { get; set; }
	public bool ShowBadge { get; set; }
	public string ChannelName { get; set; }
	public string ChannelDescription { get; set; }
	public string LargeIconId { get; set; }
	public string SmallIconId { get; set; }
}
