/*
 * Runs the idle-income pop-up. SetPopUp writes the income as dollar text. Show sets the shared
 * lock flag, hooks the two collect buttons so they raise CollectEvent or CollectIncreaseEvent,
 * hides the no-thanks button and starts the rewarded-option routine. That routine shows the
 * increased-collect button through the multicall lock keyed by the class name, and showTime
 * seconds later reveals and enables the no-thanks button. Hide clears the flag and removes the
 * listeners that Show added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class IdlePopUp : PopupBase
{
    public event Action CollectEvent;
    public event Action CollectIncreaseEvent;

    [SerializeField] 
    private float beforeShowTime;
    [SerializeField]
    private float showTime;

    [SerializeField] 
    private Transform currencySpawnPoint;
    public Transform CurrencySpawnPoint => currencySpawnPoint;

    public Button collectButton;
    public CanvasGroup noThanksButtonCanvasGroup;
    public Button collectIncreaseButton;
    public Text incomeText;

    /// <summary>
    /// Set while an idle pop-up is open, so other pop-ups can wait for it.
    /// </summary>
    public static bool isPopupGlobalLock;

    public void SetPopUp(int income)
    {
        // For example, an income of 150 shows "$150".
        incomeText.text = "$" + income;
    }

    public override void Show()
    {
        isPopupGlobalLock = true;

        collectButton.onClick.AddListener(OnCollectDefaultClicked);
        collectIncreaseButton.onClick.AddListener(OnCollectSpecialClicked);
        // No-thanks starts invisible and ignores clicks until the delayed reveal.
        noThanksButtonCanvasGroup.alpha = 0;
        noThanksButtonCanvasGroup.blocksRaycasts = false;
        noThanksButtonCanvasGroup.interactable = false;

        base.Show();
        StartCoroutine(ShowRewardedTypeRoutine());
    }
    public override void Hide([Optional] ScreenBaseHideInfo data)
    {
        isPopupGlobalLock = false;

        collectButton.onClick.RemoveListener(OnCollectDefaultClicked);
        collectIncreaseButton.onClick.RemoveListener(OnCollectSpecialClicked);

        base.Hide(data);
    }

    private IEnumerator ShowRewardedTypeRoutine()
    {
        // TryPlay skips this callback while the "IdlePopUp" key is still locked by an earlier
        // call, so neither the button nor the reveal happens then.
        new MulticallInfo { Key = nameof(IdlePopUp) }.TryPlay(() =>
        {
            collectIncreaseButton.gameObject.SetActive(true);

            StartCoroutine(DelayManager.Instance.DelayedCoroutine(new WaitForSeconds(showTime), () =>
            {
                noThanksButtonCanvasGroup.gameObject.SetActive(true);
                noThanksButtonCanvasGroup.blocksRaycasts = true;
                noThanksButtonCanvasGroup.interactable = true;
                noThanksButtonCanvasGroup.alpha = 1;
            }));
        });
        // The routine finishes at once; the wait happens in the nested delayed coroutine.
        yield break;
    }

    private void OnCollectDefaultClicked()
    {
        CollectEvent?.Invoke();
    }
    private void OnCollectSpecialClicked()
    {
        CollectIncreaseEvent?.Invoke();
    }
}
