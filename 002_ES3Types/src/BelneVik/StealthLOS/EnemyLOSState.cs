/*
 * Four enemy states with values 0, 5, 10 and 15; renumbering changes their integer casts.
 */
namespace BelneVik.StealthLOS
{
	public enum EnemyLOSState
	{
		Patrol,
		Alert = 5,
		Chase = 10,
		Confused = 15
	}
}
