using System;

/// <summary>
/// Nothing is scheduled: a registration is only logged, and neither event is ever raised, so
/// subscribers never receive any launch or runtime push.
/// </summary>
public class MockNotificationRegistrar : INotificationRegistrar
{
	// Events
	public event Action<string, string> AppLaunchFromPushDetected;
	public event Action<string, string> RuntimePushDetected;

	// Methods
	public void Initialize()
	{
	}

	public void Dispose()
	{
	}

	public void CheckAppLaunchFromPush()
	{
	}

	public void RegisterNotification(NotificationInfo info, NotificationTimeInfo timeInfo)
	{
		UnityEngine.Debug.Log("Notification " + info.CategoryIdentifier + " \"" + info.Title + "\" at " + timeInfo.FireDate.ToString("u"));
	}

	public void ResetCategory(string categoryId)
	{
	}

	public void OnApplicationFocused(bool focus)
	{
	}
}
