using MyScripts.Obstacle;
using MyScripts.Sound;
using UnityEngine;
using UnityEngine.UI;
using MyScripts.Character;
using MyScripts.Game;
using MyScripts.Lock;
using MyScripts.Rewards;

/// <summary>
/// Carries the skin reward shown by the progress skin controller.
/// </summary>
public class FinishWinScreenInfo : ScreenBaseShowInfo, IUiProgressSkinInfo
{
    public ISkinReward Reward { get; set; }
}

public class FinishWinScreen : ScreenBase
{
    [SerializeField] private ProgressSkinUiController _skinUiController;
    [SerializeField] private Button _specialRewardButton;
    [SerializeField] private Button _nextButton;
    [SerializeField] private Text _finishedCharactersCountText;
    [SerializeField] private Text _finishedCharactersCurrencyText;
    [SerializeField] private Image _finishedCharactersImage;
    [SerializeField] private float _delayToHide;
    [SerializeField] private string _countTextFormat;
    [SerializeField] private string _rewardCurrencyTextFormat;
    [SerializeField] private string _showSound;

    private int _finishedCharactersReward;

    public override void Show()
    {
        
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        TutorialCtrl.Instance.HideNextShowOnceStep();
        base.Hide(data);
    }


    /// <summary>
    /// multiplier scales the payout; 1 is the plain reward.
    /// </summary>
    private void CollectRewards(int multiplier = 1)
    {
        
    }

    private void ContinueLevel()
    {
        
    }

    private void OnNextButtonClicked()
    {
        CollectRewards();
    }

    private void OnSpecialRewardButtonClicked()
    {
        // The special reward pays three times the plain amount, e.g. 50 becomes 150.
        CollectRewards(3);
        // Both buttons are hidden so the reward cannot be collected again.
        _specialRewardButton.gameObject.SetActive(false);
        _nextButton.gameObject.SetActive(false);
    }
}
