/// <summary>
/// Marks a button as stepping backward or forward. NotDefined is zero, so a button that was never
/// set is NotDefined.
/// </summary>
[Il2CppDummyDll.TokenAttribute(Token = "0x2000033")]
public enum ButtonTypes
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x4000109")]
    NotDefined,

    [Il2CppDummyDll.TokenAttribute(Token = "0x400010A")]
    Previous,

    [Il2CppDummyDll.TokenAttribute(Token = "0x400010B")]
    Next
}
