/// <summary>
/// A project asset that stores the AppsFlyer setup values: the developer key, the Apple app ID and
/// the Android package name. The create-asset-menu attribute lets this asset be created from the
/// editor. The settings are entered there rather than written in code.
/// </summary>
[Il2CppDummyDll.TokenAttribute(Token = "0x2000030")]
[Il2CppDummyDll.AttributeAttribute(Name = "CreateAssetMenuAttribute", RVA = "0x62BF4C", Offset = "0x62BF4C")]
public class AppsFlyerAnalyticsData : UnityEngine.ScriptableObject
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x40000FC")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
    public string appsFlyerDevKey;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40000FD")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x20")]
    public string appleAppID;

    [Il2CppDummyDll.TokenAttribute(Token = "0x40000FE")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x28")]
    public string androidPackageName;
}
