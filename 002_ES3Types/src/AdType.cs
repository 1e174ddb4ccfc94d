/// <summary>
/// Lists the ad formats. None comes first, so an AdType field that was never set reads as None.
/// </summary>
[Il2CppDummyDll.TokenAttribute(Token = "0x2000038")]
public enum AdType
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x400011F")]
    None,

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000120")]
    Interstitial,

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000121")]
    Rewarded,

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000122")]
    Banner
}
