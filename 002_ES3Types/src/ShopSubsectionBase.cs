/*
 * One titled block of a shop section. Initialize sets its title, ShopElementsRoot is where item
 * buttons are parented, and RootRectTransform lets the owner set the block's height.
 */
using UnityEngine;
using UnityEngine.UI;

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

    public Transform ShopElementsRoot
    {
        get
        {
            return _shopElementsRoot;
        }
    }

    public RectTransform RootRectTransform
    {
        get
        {
            return _rootRectTransform;
        }
    }

    public void Initialize(string text)
    {
        _sectionText.text = text;
    }

    /// <summary>
    /// Toggles the whole block, so the title and its buttons change together.
    /// </summary>
    public void SwitchActivity(bool isActive)
    {
        gameObject.SetActive(isActive);
    }
}
