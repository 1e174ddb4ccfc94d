/*
 * Stores privacy-policy acceptance as a 0/1 PlayerPrefs int. If the policy is not yet accepted, it
 * asks LocationManager for the player's location and shows the popup only when the lookup succeeds
 * and the country is in the settings list. The popup's accept callback stores acceptance, raises
 * OnAccepted, then hides the popup.
 */
using UnityEngine;

public class PrivacyPolicyManager : SingletonMonoBehaviour<PrivacyPolicyManager>
{
    public const string AcceptStorageKey = "is_privacy_policy_accepted";
    public event System.Action OnAccepted;

    [SerializeField] private PrivacyPolicySettings privacyPolicySettings;

    public bool IsAccepted
    {
        get
        {
            // A missing key reads as 0, so after RemoveData the policy counts as not accepted
            // again.
            return PlayerPrefs.GetInt(AcceptStorageKey, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(AcceptStorageKey, value ? 1 : 0);
        }
    }

    
    public void CheckPrivacyPolicy<T>() where T : PrivacyPolicyPopup
    {
        if (IsAccepted)
            return;
        LocationManager.Instance.GetGeographicalCoordinates(OnLocationCheckCompleted<T>);

        void ShowPopup<T>() where T : PrivacyPolicyPopup
        {
            ScreensManager.Instance.ShowPopup<T>(new PrivacyPolicyPopupInfo
            {
                AcceptCallback = AcceptInvoke,
                Texts = privacyPolicySettings.PolicyTexts
            });
        }
        void OnLocationCheckCompleted<T>(GeoDataInfo geoData) where T : PrivacyPolicyPopup
        {
            if (geoData.IsSuccess && privacyPolicySettings.ContainsCountry(geoData.country))
                ShowPopup<T>();
        }
    }

    public void RemoveData()
    {
        PlayerPrefs.DeleteKey(AcceptStorageKey);
    }

    private void AcceptInvoke()
    {
        IsAccepted = true;
        OnAccepted?.Invoke();
        ScreensManager.Instance.HidePopup<PrivacyPolicyPopup>();
    }
}
