using UnityEngine;

[CreateAssetMenu(fileName = "Rate Settings", menuName = "Configs/Rate/Rate Settings")]
public class RateSettings : ScriptableObject
{
    public string AppLink
    {
        get
        {
            if (TestShow)
            {
                return UnityAppIDs.GameAppLink;
            }
#if UNITY_ANDROID && !UNITY_EDITOR
        return androidAppLink;
#elif UNITY_IOS && !UNITY_EDITOR
        return iOSAppLink;
#else
            return UnityAppIDs.GameAppLink;
#endif
        }
    }

    public bool TestShow;
    [SerializeField] private string androidAppLink;
    [SerializeField] private string iOSAppLink;
}
