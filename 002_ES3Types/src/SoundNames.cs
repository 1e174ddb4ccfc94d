/// <summary>
/// Clip names the game's sounds are played by (clips of the sound service's database); the
/// inspector lists each class's names.
/// </summary>
public static class SoundType
{
}

public static class SoundEvents
{
}

public static class SoundDataSfx
{
    public const string Sfx = "Sfx";
}

public static class SFX
{
}

public static class SoundData
{
    public static class Music
    {
    }
}

public static class EAudioClips
{
}

public static class ClipName
{
    public const string DefaultAttack = "DefaultAttack";
    public const string DefaultDeath = "DefaultDeath";
}
