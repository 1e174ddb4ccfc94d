using UnityEngine;

/// <summary>
/// The scene's bootstrap: creates and starts the game's services, then holds what the level asks of
/// it. Instance is null outside a scene that holds one.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    public Transform CheckPoint { get; private set; }

    private void Awake()
    {
        Instance = this;
        CustomUpdater.Instance.DummyCall();
        DelayManager.Instance.DummyCall();
        SessionManager.Instance.DummyCall();
        PoolManager.Instance.DummyCall();
        EffectsManager.Instance.DummyCall();
        // Deep links carry their keys in the query: "app://open?key=..&key2=..".
        Application.deepLinkActivated -= OnDeepLink;
        Application.deepLinkActivated += OnDeepLink;
    }

    private static void OnDeepLink(string url)
    {
        DeepLinkHandler.Instance.HandleDeepLink(url.Substring(url.IndexOf('?') + 1));
    }

    private void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    public void UpdateCheckPoint(Transform checkPoint)
    {
        CheckPoint = checkPoint;
    }
}
