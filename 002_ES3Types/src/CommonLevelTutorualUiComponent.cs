/*
 * A screen component that turns on the tutorial objects whose serialized type matches the level's
 * tutorial type and turns the rest off. Initialize stores the show info and Show reads it later,
 * so Initialize must run before Show. Create and Hide do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CommonLevelTutorualUiComponent : MonoBehaviour, IScreenComponent
{
    [SerializeField] private List<LevelTutorialInfo> _levelTutorialInfos;

    private ScreenBaseShowInfo _showInfo;

    public void Create()
    {
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
        _showInfo = info;
    }

    public void Show()
    {
        // A show without the level's info (back from a lock screen) shows no hint.
        var tutorialType = (_showInfo as CommonLevelTutorialShowInfo)?.TutorialType;
        for (var i = 0; i < _levelTutorialInfos.Count; i++)
        {
            var levelTutorialInfo = _levelTutorialInfos[i];
            // If several entries share the matching type, all of them turn on.
            levelTutorialInfo.Tutorial.SetActive(levelTutorialInfo.Type == tutorialType);
        }
    }

    public void Hide()
    {
    }

    [Serializable]
    private struct LevelTutorialInfo
    {
        [Enum(typeof(TutorialType))] public string Type;
        public GameObject Tutorial;
    }
}
