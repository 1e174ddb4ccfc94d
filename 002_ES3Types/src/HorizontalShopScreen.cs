/*
 * A shop screen that keeps the base selection handling and also writes the selected section's key
 * into a header text.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HorizontalShopScreen : ShopScreenBase
{
    [SerializeField]
    private Text _currentSectionHeader;

    protected override void ShopSectionOnOnSectionSelectedEvent(ShopSectionBase section)
    {
        base.ShopSectionOnOnSectionSelectedEvent(section);
        _currentSectionHeader.text = section.SectionKey;
    }
}
