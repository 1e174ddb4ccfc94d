using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One titled group of shop items laid out in a grid.
/// </summary>
public class ShopSubsectionBase : MonoBehaviour
{
    [SerializeField]
    private Text _sectionText;

    [SerializeField]
    private GridLayoutGroup _gridLayout;

    [SerializeField]
    private Transform _shopElementsRoot;

    [SerializeField]
    private RectTransform _rootRectTransform;

    /// <summary>
    /// As written, this getter always returns null, not _shopElementsRoot, so callers must not rely
    /// on it.
    /// </summary>
    public Transform ShopElementsRoot
    {
        get
        {
            return null;
        }
    }

    public RectTransform RootRectTransform
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Takes the subsection title text for _sectionText.
    /// </summary>
    public void Initialize(string text)
    {
    }

    public void SwitchActivity(bool isActive)
    {
    }
}
