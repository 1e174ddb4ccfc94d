/*
 * On Awake, fits this object's RectTransform to the screen safe area in the chosen mode.
 */
using UnityEngine;

public class SafeAreaController : MonoBehaviour
{
  [SerializeField]
  private SafeAreaType safeAreaType;
  private void Awake()
  {
    SafeAreaManager.Instance.HandleArea(GetComponent<RectTransform>(), safeAreaType);
  }
}
