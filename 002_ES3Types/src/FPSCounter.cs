using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{
    /// <summary>
    /// Unity UI Text component chosen in the inspector.
    /// </summary>
    [SerializeField] private Text text;
    private float deltaTime;

    private void Update()
    {
    }
}
