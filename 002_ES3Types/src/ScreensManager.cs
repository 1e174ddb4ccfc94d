using System;
using System.Collections;
using System.Collections.Generic;
using Source;
using UnityEngine;

public class ScreensManager : SingletonMonoBehaviour<ScreensManager>
{
    [SerializeField]
    private ScreenBase universalScreenPrefab;

    [SerializeField]
    private PopupBase uiBlockerPrefab;

    [SerializeField] [ResourceLink(typeof(ScreenBase))]
    private List<AssetLink> screensAssets;

    [SerializeField] [ResourceLink(typeof(ScreenBase))]
    private List<AssetLink> screensAssetsWithUniversalScreen;

    [SerializeField] private Transform screensTransform;
    [SerializeField] private Camera     guiCamera;
    [SerializeField] private Canvas     mainCanvas;
    [SerializeField] private CanvasGroup mainCanvasGroup;

    private List<ScreenBase>       existedScreens;
    private List<PopupBase>        showedPopups;
    private List<string>           screensNamesWithUniversalScreen;
    private ScreenBase             universalScreen;
    private ScreenBase             currentScreen;
    private ScreenBase             previousScreen;
    private PopupBase              uiBlocker;

    public Camera GuiCamera
    {
        get => guiCamera;
    }

    public Canvas MainCanvas
    {
        get => mainCanvas;
    }

    public CanvasGroup MainCanvasGroup
    {
        get => mainCanvasGroup;
    }

    private void Awake()
    {
        existedScreens = new List<ScreenBase>();
        showedPopups = new List<PopupBase>();
        screensNamesWithUniversalScreen = screensAssetsWithUniversalScreen.ConvertAll(item => item.Name);

        if (screensTransform == null)
        {
            screensTransform = transform;
        }
    }

    public T GetScreen<T>() where T : ScreenBase
    {
        return existedScreens.Find(x => x is T) as T;
    }

    public T ShowScreen<T>(T screen, ScreenBaseShowInfo data = null) where T : ScreenBase
    {
        screen.Show(data);

        return screen;
    }

    /// <summary>
    /// Shows again the full screen that the current one replaced.
    /// </summary>
    public void SwitchToPreviousScreen()
    {
        if (previousScreen != null) ShowScreen(previousScreen);
    }

    public T ShowScreen<T>(ScreenBaseShowInfo data = null) where T : ScreenBase
    {
        var screen = existedScreens.Find(item => item is T);
        if (screen == null)
        {
            return null;
        }
        
        return ShowScreen(screen as T, data);
    }

    public void HideScreen<T>(ScreenBaseHideInfo data = null) where T : ScreenBase
    {
        var screen = existedScreens.Find(s => s is T);
        screen?.Hide(data);
    }

    /// <summary>
    /// Takes the exact type before a subclass, in the order the assets are registered, and never the
    /// blocker. A popup is destroyed when it hides, so one that is not loaded is made again from its
    /// asset; when none of type T is registered, popup is null and Show throws.
    /// </summary>
    public T ShowPopup<T>(ScreenBaseShowInfo data = null) where T : PopupBase
    {
        var prefabs = screensAssets.ConvertAll(link => ScreenPrefab(link.GetAsset()) as T);
        var prefab = prefabs.Find(p => p != null && p.GetType() == typeof(T)) ?? prefabs.Find(p => p != null);
        var type = prefab != null ? prefab.GetType() : typeof(T);
        var popup = existedScreens.Find(s => s.GetType() == type && s.ScreenType != ScreenType.UI_BLOCKER) as T;
        if (popup == null && prefab != null) popup = InitializeScreen(prefab) as T;

        ShowPopup(popup, data);
        return popup;
    }

    public void ShowPopup(PopupBase popup, ScreenBaseShowInfo data = null)
    {
        popup.Show(data);
    }

    /// <summary>
    /// Looks the popup up in existedScreens; a T that is not a PopupBase turns into null and is
    /// ignored.
    /// </summary>
    public void HidePopup<T>() where T : ScreenBase
    {
        HidePopup(GetScreen<T>() as PopupBase);
    }

    public void HidePopup(PopupBase popup, ScreenBaseHideInfo data = null)
    {
        popup?.Hide(data);
    }

    public void HideCurrentScreen(Action callback = null, ScreenBaseHideInfo data = null)
    {
        // Hiding each popup lets FinishScreenHide remove it from showedPopups, so the loop runs from
        // the end.
        for (int i = showedPopups.Count - 1; i >= 0; i--)
        {
            HidePopup(showedPopups[i], data);
        }

        currentScreen.Hide(data);
        callback?.Invoke();
    }

    public T GetUniversalScreen<T>() where T : ScreenBase
    {
        return universalScreen as T;
    }

    public T GetCurrentScreen<T>() where T : ScreenBase
    {
        return currentScreen as T;
    }

    /// <summary>
    /// Moving the blocker last puts it over every sibling and stops input to them; UnBlockUi sends
    /// it back behind them instead of hiding it.
    /// </summary>
    public void BlockUi()
    {
        uiBlocker.transform.localScale = Vector3.one;
        uiBlocker.transform.SetAsLastSibling();
    }

    public void UnBlockUi()
    {
        uiBlocker.transform.SetAsFirstSibling();
    }

    public void LoadAllScreensAsync(Action callback = null)
    {
        StartCoroutine(LoadAllScreensAsyncCoroutine(callback));
    }

    private IEnumerator LoadAllScreensAsyncCoroutine(Action callback)
    {
        bool canMoveNext = false;

        // The universal screen and the blocker are prefab references, loaded with this object.
        universalScreen = InitializeScreen(universalScreenPrefab);

        // The blocker has to exist before any screen shows, since FinishShowScreen and
        // RefreshSiblingIndexes touch it unguarded.
        uiBlocker = InitializeScreen(uiBlockerPrefab) as PopupBase;

        foreach (var screenLink in screensAssets)
        {
            canMoveNext = false;

            // The link reports through its callback; the coroutine polls this flag so each asset
            // is finished, or has failed, before the next load starts.
            screenLink.GetAssetAsync((loadedAsset) =>
            {
                if (ScreenPrefab(loadedAsset) is ScreenBase screen) InitializeScreen(screen);
                else Debug.Log("Can not load " + screenLink.Name);
                canMoveNext = true;
            });

            yield return new WaitWhile(() => !canMoveNext);
        }

        callback?.Invoke();
    }

    /// <summary>
    /// A link whose name is no type of the game (a class in a namespace) loads the prefab's object.
    /// </summary>
    private static ScreenBase ScreenPrefab(UnityEngine.Object asset)
    {
        return asset as ScreenBase ?? (asset as GameObject)?.GetComponent<ScreenBase>();
    }

    private ScreenBase InitializeScreen(ScreenBase screenPrefab)
    {
        // Popups are parented to this object and full screens to screensTransform, so popup
        // sibling order sits apart from the screen hierarchy.
        var screen = Instantiate(screenPrefab,
            screenPrefab is PopupBase ? transform : screensTransform);
        // Named as its asset, which the universal-screen list holds.
        screen.name = screenPrefab.name;
        // Each instance starts hidden and registered; it becomes visible only through Show, which
        // calls FinishShowScreen.
        screen.StopAllCoroutines();
        screen.Create();
        screen.Hide();
        ((RectTransform) screen.transform).SetSizeToParent();

        existedScreens.Add(screen);

        screen.OnHideAnimStarted += FinishScreenHide;
        screen.OnShowStarted += FinishShowScreen;

        return screen;
    }

    /// <summary>
    /// A popup is destroyed as soon as its hide animation starts. A full screen being swapped for
    /// another screen in the universal list is left alone. Any other hidden screen makes the
    /// universal screen appear in its place.
    /// </summary>
    private void FinishScreenHide(ScreenBase screen, ScreenBaseHideInfo data)
    {
        if (screen is PopupBase popup)
        {
            // Popups are one-shot: unhooked, unregistered and destroyed here, so later lookups by
            // type will not find this instance.
            showedPopups.Remove(popup);

            screen.OnHideAnimStarted -= FinishScreenHide;
            screen.OnShowStarted -= FinishShowScreen;
            existedScreens.Remove(screen);
            Destroy(screen.gameObject);
        }
        else if (screensNamesWithUniversalScreen.Contains(screen.name)
                 && screensNamesWithUniversalScreen.Contains(data?.NewPreferableScreen
                     ?.GetType().GetConvertedName() ?? ""))
        {
            
        }
        else
        {
            // Skipping this when the universal screen hides or is already current stops it from
            // being shown again on top of itself.
            if (screen.name != universalScreen.name && currentScreen != universalScreen)
            {
                universalScreen.Show();
                currentScreen = universalScreen;
            }
        }
    }

    /// <summary>
    /// A newly shown full screen hides the previous one and passes itself as NewPreferableScreen,
    /// which FinishScreenHide reads when choosing what to show next.
    /// </summary>
    private void FinishShowScreen(ScreenBase screen, ScreenBaseShowInfo data)
    {
        if (screen is PopupBase popup)
        {
            showedPopups.Add(popup);
        }
        else if (currentScreen == null)
        {
            currentScreen = screen;
        }
        else if (screen.name != currentScreen.name)
        {
            // The new screen is current before the old one hides, so a universal screen shown in
            // its place does not hide the old one again.
            previousScreen = currentScreen;
            currentScreen = screen;
            previousScreen.Hide(new CommonUniversalScreenHideInfo
            {
                AnimationType = CommonUniversalScreenHideType.DEFAULT,
                NewPreferableScreen = screen
            });
        }

        RefreshSiblingIndexes();
    }

    /// <summary>
    /// The blocker goes to the end first, then each open popup after it in show order, so popups
    /// stay above the blocker and the latest popup ends up on top.
    /// </summary>
    private void RefreshSiblingIndexes()
    {
        uiBlocker.transform.SetAsLastSibling();
        if (showedPopups.Count > 0)
        {
            for (int i = 0; i < showedPopups.Count; i++)
            {
                showedPopups[i].transform.SetAsLastSibling();
            }
        }
    }

    private ScreenBaseHideInfo GetDefaultHideInfo()
    {
        return new ScreenBaseHideInfo();
    }

    private ScreenBaseHideInfo TrySetDefaultHideInfo(ScreenBaseHideInfo hideInfo)
    {
        if (hideInfo == null)
        {
            hideInfo = GetDefaultHideInfo();
        }

        return hideInfo;
    }

    private ScreenBaseShowInfo GetDefaultShowInfo()
    {
        return new ScreenBaseShowInfo();
    }

    private ScreenBaseShowInfo TrySetDefaultShowInfo(ScreenBaseShowInfo showInfo)
    {
        if (showInfo == null)
        {
            showInfo = GetDefaultShowInfo();
        }

        return showInfo;
    }
}
