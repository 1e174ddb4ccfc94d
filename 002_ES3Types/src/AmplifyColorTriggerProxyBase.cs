/// <summary>
/// A component that only holds two references, a Transform and its owning AmplifyColorBase. Any
/// behaviour that uses them lives in other types.
/// </summary>
[Il2CppDummyDll.TokenAttribute(Token = "0x2000009")]
[Il2CppDummyDll.AttributeAttribute(Name = "AddComponentMenu", RVA = "0x62BD10", Offset = "0x62BD10")]
public class AmplifyColorTriggerProxyBase : UnityEngine.MonoBehaviour
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x4000056")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
    public UnityEngine.Transform Reference;

    [Il2CppDummyDll.TokenAttribute(Token = "0x4000057")]
    [Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x20")]
    public AmplifyColorBase OwnerEffect;
}
