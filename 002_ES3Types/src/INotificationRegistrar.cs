/*
 * Notification registrar with Initialize and Dispose, scheduling from info plus time, a category
 * reset and focus handling. It also has two events that each carry a pair of strings, one for an
 * app launch from a push and one for a push while running.
 */
using System;

public interface INotificationRegistrar
{
	event Action<string, string> AppLaunchFromPushDetected;

	event Action<string, string> RuntimePushDetected;

	void Initialize();

	void Dispose();

	void RegisterNotification(NotificationInfo info, NotificationTimeInfo timeInfo);

	void ResetCategory(string categoryId);

	void OnApplicationFocused(bool focus);

	void CheckAppLaunchFromPush();
}
