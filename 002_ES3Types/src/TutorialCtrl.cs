using UnityEngine;

/// <summary>
/// Tutorial steps that are shown once: the hint at the finish screens' Next button shows on the
/// first finish only and is remembered in PlayerPrefs.
/// </summary>
public class TutorialCtrl : SingletonMonoBehaviour<TutorialCtrl>
{
    private const string NextShowOnceStepKey = "Tutorial/NextShowOnceStep";

    [SerializeField] private GameObject _nextShowOnceStep;

    public void ShowNextShowOnceStep()
    {
        bool isFirstShow = PlayerPrefs.GetInt(NextShowOnceStepKey) == 0;
        PlayerPrefs.SetInt(NextShowOnceStepKey, 1);
        _nextShowOnceStep.SetActive(isFirstShow);
    }

    public void HideNextShowOnceStep()
    {
        _nextShowOnceStep.SetActive(false);
    }
}
