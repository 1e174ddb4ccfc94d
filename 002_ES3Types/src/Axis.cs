/// <summary>
/// The two axes a caller can choose. X comes first, so it is the default value.
/// </summary>
[Il2CppDummyDll.TokenAttribute(Token = "0x2000232")]
public enum Axis
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x4000869")]
    X,

    [Il2CppDummyDll.TokenAttribute(Token = "0x400086A")]
    Y
}
