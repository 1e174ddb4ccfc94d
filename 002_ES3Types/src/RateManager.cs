using UnityEngine;

public class RateManager : SingletonMonoBehaviour<RateManager>
{
    [SerializeField] private RateSettings _rateSettings;

    public RateSettings RateSettings => _rateSettings;
    
    [SerializeField] private int _hoursBetweenShows;
    [SerializeField] private int _minutesIngameBeforeFirstShow;
    
    /// <summary>
    /// Default DateTime.MinValue makes the cooldown part pass before the first show.
    /// </summary>
    public System.DateTime LastShowedRateDate
    {
        get { return new System.DateTime(long.Parse(PlayerPrefs.GetString("LastShowedRateDate", "0"))); }
        set { PlayerPrefs.SetString("LastShowedRateDate", value.Ticks.ToString()); }
    }
    public int ShowsCount
    {
        get { return PlayerPrefs.GetInt("RateShowsCount", 0); }
        set { PlayerPrefs.SetInt("RateShowsCount", value); }
    }
    public bool CanShow
    {
        get
        {
            // Needs both a cooldown since the last show and enough time since startup; e.g. 5
            // minutes requires Time.time above 300 seconds.
            return (System.DateTime.Now - LastShowedRateDate).TotalHours > _hoursBetweenShows
                   && Time.time > _minutesIngameBeforeFirstShow * 60;
        }
    }

    public bool IsGameRated
    {
        get { return PlayerPrefs.GetInt("IsGameRated", 0) == 1; }
        set { PlayerPrefs.SetInt("IsGameRated", value ? 1 : 0); }
    }
    
    public void TryShowRatePopup()
    {
        if (IsGameRated || !CanShow)
            return;
        LastShowedRateDate = System.DateTime.Now;
        ShowsCount++;
        ScreensManager.Instance.ShowPopup<RatePopup>();
    }

    public void TryRateApp(bool force = false)
    {
        if (IsGameRated && !force)
            return;
        IsGameRated = true;
#if UNITY_IOS && !UNITY_EDITOR
        iOSReviewRequest.Request();
#else
        Application.OpenURL(_rateSettings.AppLink);
#endif
    }

    public void InvokeRateEvent(int mark, string showReason = "")
    {
        AnalyticsManager.Instance.SendEvent(AnalyticsKeys.RateUs.RateUsEvent, new System.Collections.Generic.Dictionary<string, object>
        {
            {AnalyticsKeys.RateUs.Parameters.Reason, showReason},
            {AnalyticsKeys.RateUs.Parameters.Result, mark},
        });
    }
}
