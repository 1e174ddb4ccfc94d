/*
 * Grants a reward through a deep link once per device. When _shouldUse is set and the flag is not
 * yet stored, Apply shows a reward popup and records collection in PlayerPrefs.
 */
using Belnetor.ResourcesFramework;
using UnityEngine;

[CreateAssetMenu]
public class ResourceDeepLinkImplementation : DeepLinkImplementation
{
    private const string CollectedPostfix = "_deeplink_collected";
    [SerializeField] private RewardSO _reward;
    [SerializeField] private bool _shouldUse;
    
    public RewardSO Reward => _reward;
    public bool IsResourceCollected

    {
        // A missing PlayerPrefs key reads as 0, so a reward never claimed counts as not collected.
        get => PlayerPrefs.GetInt(SaveKey) == 1;
        set
        {
            if (value)
                PlayerPrefs.SetInt(SaveKey, 1);
            else
                PlayerPrefs.SetInt(SaveKey, 0);
        }
    }

    private string _saveKey;

    private string SaveKey
    {
        get
        {
            // The key is built once and cached; for example, a reward asset named "Gems" gives
            // "Gems_deeplink_collected". Implementations sharing one reward asset therefore share
            // one flag.
            if (string.IsNullOrEmpty(_saveKey))
            {
                var globalId = _reward.name;
                _saveKey = globalId + CollectedPostfix;
            }

            return _saveKey;
        }
    }

    public override void Apply()
    {
        if (!_shouldUse)
        {
            return;
        }
        if (IsResourceCollected)
            return;

        var reward = _reward;
        var count = _reward.Text;
        Debug.Log($"Player received {count} of {reward.GetType()}");
		ScreensManager.Instance.ShowPopup<RewardPopupBase>(new RewardPopupShowInfo { mainReward = reward });
		// Set only after the popup is shown; an exception above leaves the link claimable.
		IsResourceCollected = true;
    }
}
