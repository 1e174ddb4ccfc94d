/// <summary>
/// Holds the name of an animation event, kept as a constant so the string is typed only once.
/// </summary>
[Il2CppDummyDll.TokenAttribute(Token = "0x2000056")]
public class AnimationEventKeys
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x4000184")]
    public const string TransitionAnimationShowed = "TransitionAnimationShowed";
}
