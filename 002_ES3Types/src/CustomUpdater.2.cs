using UnityEngine;
/// <summary>
/// Singleton component; one instance through SingletonMonoBehaviour.
/// </summary>
public class CustomUpdater : SingletonMonoBehaviour<CustomUpdater>
{
}
