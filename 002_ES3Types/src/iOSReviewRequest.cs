/*
 * Request is a static method whose body does nothing when called.
 */
using UnityEngine;

public class iOSReviewRequest : MonoBehaviour
{
	public static void Request()
	{
	}
}
