/*
 * Scene-wide notification front end. Awake publishes this instance through I, creates a mock
 * registrar, and initializes the data provider before the registrar. It then forwards the
 * registrar's two push events to its own events, passing the category id and data unchanged. To
 * register a notification, a caller gives a category id, and the provider turns it into
 * notification info for the registrar. OnDestroy detaches the handlers, disposes the registrar and
 * clears I.
 */
using UnityEngine;

/// <summary>
/// Immutable schedule holding the first fire date, how many times to show (default 1) and the
/// repeat interval (default a zero TimeSpan).
/// </summary>
public struct NotificationTimeInfo
{
    public System.DateTime FireDate { get; }
    public System.TimeSpan RepeatInterval { get; }
    public int TimesToShowCount { get; }
    public NotificationTimeInfo(System.DateTime fireDate, int timesToShow = 1, System.TimeSpan repeatInterval = default(System.TimeSpan))
    {
        FireDate = fireDate;
        RepeatInterval = repeatInterval;
        TimesToShowCount = timesToShow;
    }
}

public class NotificationManager : MonoBehaviour
{
    public static NotificationManager I { get; private set; }
    [SerializeField] private NotificationDataProvider dataProvider;
    public event System.Action<string, string> AppLaunchFromPushDetected;

    private INotificationRegistrar _notificationRegistrar;
    public event System.Action<string, string> RuntimePushDetected;

    private void Awake()
    {
        I = this;
        _notificationRegistrar = new MockNotificationRegistrar();
        dataProvider.Initialize();
        _notificationRegistrar.Initialize();
        _notificationRegistrar.AppLaunchFromPushDetected += OnAppLaunchFromPushDetected;
        _notificationRegistrar.RuntimePushDetected += OnRuntimePushDetected;
    }

    private void OnDestroy()
    {
        _notificationRegistrar.AppLaunchFromPushDetected -= OnAppLaunchFromPushDetected;
        _notificationRegistrar.RuntimePushDetected -= OnRuntimePushDetected;
        _notificationRegistrar.Dispose();
        if (I == this)
            I = null;
    }

    #region Events

     public void CheckAppLaunchFromPush()
    {
        _notificationRegistrar.CheckAppLaunchFromPush();
    }

    private void OnAppLaunchFromPushDetected(string categoryId, string data)
    {
        AppLaunchFromPushDetected?.Invoke(categoryId, data);
    }

    private void OnRuntimePushDetected(string categoryId, string data)
    {
        RuntimePushDetected?.Invoke(categoryId, data);
    }

    #endregion

    public void RegisterNotification(string categoryId, NotificationTimeInfo timeInfo)
    {
        _notificationRegistrar.RegisterNotification(dataProvider.GetNotificationInfo(categoryId), timeInfo);
    }

    public void ClearPushCategoryData(string categoryId)
    {
        _notificationRegistrar.ResetCategory(categoryId);
    }

    private void OnApplicationFocus(bool hasFocus)
    {
        _notificationRegistrar.OnApplicationFocused(hasFocus);
    }
}
