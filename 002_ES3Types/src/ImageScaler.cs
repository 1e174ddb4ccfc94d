/*
 * Resizes a RectTransform to its Image sprite's aspect ratio. This happens on Awake, whenever its
 * dimensions change, and from an editor context menu entry.
 */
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
        Refresh();
    }

    /// <summary>
    /// Keeps the sprite's proportions: the chosen axis stays and the other follows it.
    /// </summary>
    public void Refresh()
    {
        // With no sprite, the size is left untouched.
        if (image.sprite == null) return;
        // For example, a 200 by 100 sprite gives aspect 2. With Width chosen and a rect 300 wide,
        // the size becomes 300 by 150; with Height chosen and a rect 80 high, it becomes 160 by
        // 80.
        float aspect = image.sprite.rect.width / image.sprite.rect.height;
        Vector2 size = rectTransform.rect.size;
        // sizeDelta equals the rect size only when the anchors meet at a point.
        rectTransform.sizeDelta = scaleType == ScaleType.Width ? new Vector2(size.x, size.x / aspect) : new Vector2(size.y * aspect, size.y);
    }

    [ContextMenu("Refresh Image")]
    private void RefreshImage()
    {
        Refresh();
    }

    private void OnValidate()
    {
        // In the editor, fills both references from this object when they are empty.
        if (rectTransform == null) rectTransform = GetComponent<RectTransform>();
        if (image == null) image = GetComponent<Image>();
    }

    private void OnRectTransformDimensionsChange()
    {
        Refresh();
    }

    private enum ScaleType
    {
        Width,
        Height
    }
}
