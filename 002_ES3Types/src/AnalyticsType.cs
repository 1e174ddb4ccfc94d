/*
 * Selects which analytics targets are active. Because of [Flags], the values combine bit by bit;
 * for example, Editor | Appmetrica is 3.
 */
using System;

[Il2CppDummyDll.TokenAttribute(Token = "0x2000041")]
[Flags]
public enum AnalyticsType
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x4000138")]
    None = 0,

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000139")]
    Editor = 1,

    [Il2CppDummyDll.TokenAttribute(Token = "0x400013A")]
    Appmetrica = 2,

    /// <summary>
    /// -1 has every bit set. All therefore contains Editor, Appmetrica and any flag added later,
    /// and a HasFlag check against it always succeeds.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x400013B")]
    All = -1
}
