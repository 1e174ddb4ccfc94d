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
        // Moves a tenth of the way to each new frame time, so the shown rate does not flicker.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
        text.text = Mathf.RoundToInt(1f / deltaTime) + " FPS";
    }
}
