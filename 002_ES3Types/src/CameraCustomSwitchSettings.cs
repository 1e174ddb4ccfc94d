/*
 * Holds the settings for a custom camera switch. It gives the camera types the switch applies to
 * when coming from them, how long the switch takes, and the follow and look speeds used during it.
 * Because this is a struct with a List field, copies share the same list object. In a default
 * instance the list is null.
 */
using System.Collections.Generic;

[System.Serializable]
[Il2CppDummyDll.TokenAttribute(Token = "0x200005C")]
public struct CameraCustomSwitchSettings
{
    /// <summary>
    /// This list of strings comes from an enum-style attribute. The code does not stop empty or
    /// repeated entries.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x4000191")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
    [Il2CppDummyDll.AttributeAttribute(Name = "EnumAttribute", RVA = "0x63323C", Offset = "0x63323C")]
    public List<string> PrevCameraTypes;

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000192")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x8")]
    public float SwitchDuration;

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000193")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xC")]
    public float SwitchFollowSpeed;

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000194")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
    public float SwitchLookSpeed;
}
