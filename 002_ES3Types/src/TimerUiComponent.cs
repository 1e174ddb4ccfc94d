/*
 * Screen component that shows a lock's remaining game time. Initialize subscribes to the lock
 * controller carried by LockScreenShowInfo, each change rewrites the text with the _gameTime
 * format, and Hide unsubscribes. Below _warningTime the text takes the warning color and the
 * animator's isActive flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerUiComponent : MonoBehaviour, IScreenComponent
{
    [SerializeField] protected Text _timeText;
    [SerializeField] protected string _gameTime;

    [SerializeField] protected float _warningTime;
    [SerializeField] protected Color _warningTextColor;
    [SerializeField] protected Color _defaultTextColor;

    [SerializeField] protected Animator _animatorText;

    protected BaseLockController _lockController;

    #region IScreenComponent

    public void Create()
    {
        gameObject.SetActive(true);
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
        // Follows the lock the screen is shown for; Hide unsubscribes, so each Initialize must be
        // paired with one Hide or updates arrive twice.
        if (!(info is LockScreenShowInfo lockInfo))
            return;

        _lockController = lockInfo.LockController;
        _lockController.OnGameTimeChanged += GameTimeChanged;
    }

    public void Show()
    {
    }

    public void Hide()
    {
        // The field is null only if no lock info has ever been given, in which case there is no
        // subscription to remove.
        if (_lockController != null)
            _lockController.OnGameTimeChanged -= GameTimeChanged;
    }

    #endregion


    private void GameTimeChanged(float time)
    {
        _timeText.text = time.ToString(_gameTime);

        // The comparison is strict: with _warningTime 10, a time of exactly 10 keeps the default
        // color.
        if (time < _warningTime)
        {
            _timeText.color = _warningTextColor;
            _animatorText.SetBool("isActive", true);
        }
        else
        {
            _timeText.color = _defaultTextColor;
            _animatorText.SetBool("isActive", false);
        }
    }
}
