/*
 * Wrapper contract for an analytics SDK. It covers activation with a config, announced through
 * OnActivation and held in the nullable ActivationConfig, and pausing or resuming the session. It
 * also handles event, error, revenue, referral, app-open and user profile reporting, location and
 * statistics switches, flushing the event buffer and library version queries.
 */
using System;
using System.Collections.Generic;

public interface IYandexAppMetrica
{
	event ConfigUpdateHandler OnActivation;

	YandexAppMetricaConfig? ActivationConfig { get; }

	void ActivateWithConfiguration(YandexAppMetricaConfig config);

	void ResumeSession();

	void PauseSession();

	void ReportEvent(string message);

	void ReportEvent(string message, Dictionary<string, object> parameters);

	void ReportError(string condition, string stackTrace);

	void SetLocationTracking(bool enabled);

	void SetLocation(YandexAppMetricaConfig.Coordinates? coordinates);

	string LibraryVersion { get; }

	int LibraryApiLevel { get; }

	void SetUserProfileID(string userProfileID);

	void ReportUserProfile(YandexAppMetricaUserProfile userProfile);

	void ReportRevenue(YandexAppMetricaRevenue revenue);

	void SetStatisticsSending(bool enabled);

	void SendEventsBuffer();

	/// <summary>
	/// The device ID comes back through the callback together with a nullable error, not as a
	/// return value.
	/// </summary>
	void RequestAppMetricaDeviceID(Action<string, YandexAppMetricaRequestDeviceIDError?> action);

	void ReportReferralUrl(string referralUrl);

	void ReportAppOpen(string deeplink);
}
