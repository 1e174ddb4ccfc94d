/*
 * Patrol modes with values 0, 2 and 5; an unset field reads as Rewind.
 */
namespace BelneVik.StealthLOS
{
	public enum EnemyPatrolType
	{
		Rewind,
		Loop = 2,
		FacingOnly = 5
	}
}
