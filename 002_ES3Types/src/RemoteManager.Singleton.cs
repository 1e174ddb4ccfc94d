using MonetizationFramework.Localization;
using UnityEngine;
/// <summary>
/// Singleton component; one instance through SingletonMonoBehaviour.
/// </summary>
public partial class RemoteManager : SingletonMonoBehaviour<RemoteManager>
{
}
