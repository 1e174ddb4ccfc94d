/// <summary>
/// Groups three positions and an int count for a Bezier path. Because this is a struct, each
/// assignment or call argument copies all the fields. Changing a copy never changes the original.
/// </summary>
[Il2CppDummyDll.TokenAttribute(Token = "0x20000F1")]
public struct BezierDataInfo
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x4000396")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
    public UnityEngine.Vector3 Point1;

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000397")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xC")]
    public UnityEngine.Vector3 Point2;

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000398")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
    public UnityEngine.Vector3 Point3;

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000399")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x24")]
    public int Amount;
}
