using Belnetor.ResourcesFramework.Demo;
using MonetizationFramework.SoundManager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries the skin reward shown by the progress skin controller.
/// </summary>
public class FinishWinScreenInfo : ScreenBaseShowInfo, IUiProgressSkinInfo
{
    public ISkinReward Reward { get; set; }
    public int FinishedCharactersCount { get; set; }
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
    [SerializeField] private int _rewardForCharacter;

    private int _finishedCharactersReward;

    public override void Show()
    {
        base.Show();
        SoundManager.Instance.PlaySfx(_showSound);
        var info = showData as FinishWinScreenInfo;
        // Each character that reached the finish brings the same reward.
        _finishedCharactersReward = info.FinishedCharactersCount * _rewardForCharacter;
        _finishedCharactersCountText.text = string.Format(_countTextFormat, info.FinishedCharactersCount);
        _finishedCharactersCurrencyText.text = string.Format(_rewardCurrencyTextFormat, _finishedCharactersReward);
        _specialRewardButton.gameObject.SetActive(true);
        _nextButton.gameObject.SetActive(true);
        _specialRewardButton.onClick.AddListener(OnSpecialRewardButtonClicked);
        _nextButton.onClick.AddListener(OnNextButtonClicked);
        _skinUiController.ProgressScreenCallback = OnProgressScreenClosed;
    }

    public override void Hide(ScreenBaseHideInfo data = null)
    {
        _specialRewardButton.onClick.RemoveListener(OnSpecialRewardButtonClicked);
        _nextButton.onClick.RemoveListener(OnNextButtonClicked);
        TutorialCtrl.Instance.HideNextShowOnceStep();
        base.Hide(data);
    }


    /// <summary>
    /// multiplier scales the payout; 1 is the plain reward.
    /// </summary>
    private void CollectRewards(int multiplier = 1)
    {
        MainMoneyHandler.Instance.AddResource(_finishedCharactersReward * multiplier);
        // Both buttons are hidden so the reward cannot be collected again, and the bar's add-skin
        // button with them; the skin screen follows in ContinueLevel.
        _specialRewardButton.gameObject.SetActive(false);
        _nextButton.gameObject.SetActive(false);
        _skinUiController.gameObject.SetActive(false);
        DelayManager.Instance.ExecuteInTime(_delayToHide, ContinueLevel);
    }

    /// <summary>
    /// A filled skin progress opens the skin screen first; the next level follows it.
    /// </summary>
    private void ContinueLevel()
    {
        if (_skinUiController.IsCompleted)
            _skinUiController.ShowProgressScreen(GameManager.Instance.ShowNextLevel);
        else
            GameManager.Instance.ShowNextLevel();
    }

    /// <summary>
    /// The skin screen opened from the bar in place of Next goes on as Next does: the reward is paid
    /// and the next level follows.
    /// </summary>
    private void OnProgressScreenClosed()
    {
        MainMoneyHandler.Instance.AddResource(_finishedCharactersReward);
        GameManager.Instance.ShowNextLevel();
    }

    private void OnNextButtonClicked()
    {
        CollectRewards();
    }

    private void OnSpecialRewardButtonClicked()
    {
        // The special reward pays three times the plain amount, e.g. 50 becomes 150.
        CollectRewards(3);
    }
}
