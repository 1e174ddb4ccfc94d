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
        _selectSectionButton.onClick.AddListener(OnSectionSelected);
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void SwitchActivity(bool isActive)
    {
        _switchable.SwitchActivity(isActive);
    }

    private void OnSectionSelected()
    {
        OnSectionButtonClicked?.Invoke();
    }
}
