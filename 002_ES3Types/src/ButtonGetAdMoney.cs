/*
 * Offers a currency reward for watching a video ad. The label shows the reward text, and the
 * switchable element is on only while a video is ready. A successful view collects the reward.
 */
using Belnetor.ResourcesFramework.Demo;
using UnityEngine;
using UnityEngine.UI;

public class ButtonGetAdMoney : ButtonBase
{
    [SerializeField]
    private MainCurrencyRewardSO _adReward;

    [SerializeField]
    private Text _adMoneyText;

    [SerializeField]
    private string _adPlacement = "default";

    [SerializeField]
    private SwitchableUiElementBase _switchable;

    public override void Show()
    {
        base.Show();
        Refresh();
    }

    protected override void Click()
    {
        AdvertisementManager.Instance.ShowVideo(isSuccess =>
        {
            if (isSuccess)
                _adReward.Collect();
            // Runs after every outcome, so the label and the video-ready state update even when
            // the view fails.
            Refresh();
        }, _adPlacement);
    }

    private void Refresh()
    {
        _adMoneyText.text = _adReward.Text;
        _switchable.SwitchActivity(AdvertisementManager.Instance.CurrentAdvertisement.IsVideoReady);
    }
}
