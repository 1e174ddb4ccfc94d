using UnityEngine;

/// <summary>
/// Keeps the stars the player gave in the rate popup and passes the rating on to the store review.
/// </summary>
public static class GoogleReviewCheck
{
    public static int GoogleReviewStars
    {
        get { return PlayerPrefs.GetInt("GoogleReviewStars", 0); }
        set { PlayerPrefs.SetInt("GoogleReviewStars", value); }
    }

    public static void CheckAndAddToRewardGoogle()
    {
        RateManager.Instance.InvokeRateEvent(GoogleReviewStars, "rate_popup");
        RateManager.Instance.TryRateApp();
    }
}
