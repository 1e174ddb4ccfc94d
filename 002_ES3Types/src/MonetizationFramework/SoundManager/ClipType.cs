/*
 * Two clip kinds; AudioTrack is zero, so an unset field means AudioTrack.
 */
namespace MonetizationFramework.SoundManager
{
	public enum ClipType
	{
		AudioTrack,
		Sfx
	}
}
