/*
 * Singleton that turns the screen safe area into RectTransform anchors or pixel offsets.
 * HandleArea first caches the screen size, because the SafeArea getter clamps against those cached
 * fields. It then converts the safe rectangle into 0..1 anchors with the vertical axis measured
 * from the top, and applies them according to the SafeAreaType.
 */
using UnityEngine;


public class SafeAreaManager : Singleton<SafeAreaManager>
{
  private float screenWidth;
  private float screenHeight;

  private Rect safeArea;

  /// <summary>
  /// Clamps the origin to the screen, and width and height never exceed the screen size.
  /// </summary>
  public Rect SafeArea
  {
    // Reads Screen.safeArea fresh on every call; before HandleArea has run, the cached sizes are
    // zero and every value clamps to zero.
    get
    {
      var rect = Screen.safeArea;
      rect.x = Mathf.Clamp(rect.x, 0, screenWidth);
      rect.y = Mathf.Clamp(rect.y, 0, screenHeight);
      rect.width = Mathf.Min(rect.width, screenWidth);
      rect.height = Mathf.Min(rect.height, screenHeight);
      return rect;
    }
  }

  public void HandleArea(RectTransform rectTransform, SafeAreaType type = SafeAreaType.Default)
  {
    screenWidth = Screen.width;
    screenHeight = Screen.height;
    var safeAreaRect = SafeArea;

    // Example: a 1000x2000 screen with a safe area of x=0, y=100, w=1000, h=1800 gives anchorMin
    // (0, 0.05) and anchorMax (1, 0.95).
    var anchorMin = new Vector2(safeAreaRect.x / screenWidth, (screenHeight - (safeAreaRect.y + safeAreaRect.height)) / screenHeight);
    var anchorMax = new Vector2((safeAreaRect.x + safeAreaRect.width) / screenWidth, (screenHeight - safeAreaRect.y) / screenHeight);

    if (anchorMax != Vector2.zero)
    {
      anchorMin.x = AdjustSafetyAreaWithOutBound(anchorMin.x, 0);
      anchorMin.y = AdjustSafetyAreaWithOutBound(anchorMin.y, 0);
      
      anchorMax.x = AdjustSafetyAreaWithOutBound(anchorMax.x, 1);
      anchorMax.y = AdjustSafetyAreaWithOutBound(anchorMax.y, 1);
    }

    switch (type)
    {
      case SafeAreaType.Default:
      {
        rectTransform.anchorMin = anchorMin;
        rectTransform.anchorMax = anchorMax;
        break;
      }
      // Stretches to the full parent and insets in screen pixels instead; with the example above,
      // offsetMin is (0,100) and offsetMax is (0,-100).
      case SafeAreaType.OnlyFit:
      {
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
        rectTransform.offsetMin = new Vector2(anchorMin.x * screenWidth, anchorMin.y * screenHeight);
        rectTransform.offsetMax = new Vector2((anchorMax.x - 1) * (screenWidth), (anchorMax.y - 1) * (screenHeight));
        break;
      }
      // Same full stretch, but only the left and right insets are applied and the vertical offsets
      // are zero.
      case SafeAreaType.OnlyFitLeft:
      {
        rectTransform.anchorMin = Vector2.zero;
        rectTransform.anchorMax = Vector2.one;
        rectTransform.offsetMin = new Vector2(anchorMin.x * screenWidth, 0);
        rectTransform.offsetMax = new Vector2((anchorMax.x - 1) * (screenWidth), 0);
        break;
      }

      // Keeps full width and takes only the vertical anchors; unlisted types change no anchors but
      // still reach the sibling move below.
      case SafeAreaType.OnlyFitHorizontal:
      {
        rectTransform.anchorMin = new Vector2(0, anchorMin.y);
        rectTransform.anchorMax = new Vector2(1, anchorMax.y);
        break;
      }
    }
    
    // Moves the object to the first child slot so it draws behind its siblings.
    rectTransform.SetAsFirstSibling();

    return;

    float AdjustSafetyAreaWithOutBound(float anchor, int boundCoefficient)
    {
      const float delta = 1f / 3f;

      var distanceToBound = Mathf.Abs(anchor - boundCoefficient);
      if (distanceToBound < delta)
      {
        return Mathf.Lerp(boundCoefficient, anchor, 2f);
      }
      if (distanceToBound < 2 * delta)
      {
        return Mathf.Lerp(boundCoefficient, anchor, 3f);
      }
      
      return anchor;
    }
  }
}
