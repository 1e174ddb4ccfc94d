using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Singleton component; one instance through SingletonMonoBehaviour.
/// </summary>
public partial class DelayManager : SingletonMonoBehaviour<DelayManager>
{
}
