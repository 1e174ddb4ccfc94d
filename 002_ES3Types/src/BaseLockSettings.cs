/// <summary>
/// Settings shared by lock types. The Serializable attribute lets them be edited and stored inside
/// the objects that contain them.
/// </summary>
[System.Serializable]
[Il2CppDummyDll.TokenAttribute(Token = "0x20001E3")]
public class BaseLockSettings
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x40006FF")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x10")]
    public float GameTime;

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000700")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x14")]
    public bool IsTutorial;
}
