using System;
using Belnetor.ResourcesFramework;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Screen component holding one section's select button; the owning section listens to
/// OnSectionButtonClicked to know it was picked.
/// </summary>
public class SelectShopSectionButton : MonoBehaviour, IScreenComponent
{
    [SerializeField]
    private Button _selectSectionButton;

    [SerializeField]
    private SwitchableUiElementBase _switchable;

    /// <summary>
    /// Subscribers are the section this button belongs to; a null check is needed since none may be
    /// attached.
    /// </summary>
    public event Action OnSectionButtonClicked;

    public void Create()
    {
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
    }

    public void Show()
    {
    }

    public void Hide()
    {
    }

    public void SwitchActivity(bool isActive)
    {
    }

    private void OnSectionSelected()
    {
    }
}
