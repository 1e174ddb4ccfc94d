using MonetizationFramework.Localization;
using UnityEngine;
/// <summary>
/// Singleton component; one instance through SingletonMonoBehaviour.
/// </summary>
public class RemoteManager : SingletonMonoBehaviour<RemoteManager>
{
}
