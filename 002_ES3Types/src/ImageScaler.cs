using UnityEngine;
using UnityEngine.UI;

public class ImageScaler : MonoBehaviour
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private ScaleType scaleType;
    [SerializeField]
    private RectTransform rectTransform;

    private void Awake()
    {
    }

    public void Refresh()
    {
    }

    /// <summary>
    /// ContextMenu adds a "Refresh Image" entry to this component's inspector menu, so it can be
    /// run by hand in the editor.
    /// </summary>
    [ContextMenu("Refresh Image")]
    private void RefreshImage()
    {
    }

    private void OnValidate()
    {
    }

    private void OnRectTransformDimensionsChange()
    {
    }

    /// <summary>
    /// Picks one axis, width or height, through the serialized scaleType field.
    /// </summary>
    private enum ScaleType
    {
        Width,
        Height
    }
}
