using UnityEngine;
/// <summary>
/// Singleton component; one instance through SingletonMonoBehaviour.
/// </summary>
public partial class CustomUpdater : SingletonMonoBehaviour<CustomUpdater>
{
}
