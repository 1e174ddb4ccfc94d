/*
 * A non-generic base that screens and buttons can hold without knowing a section's skin types. It
 * exposes the section key, counts and first-entry names that default to 0 or null,
 * SwitchSectionActivity and UnlockRandom as empty overridables, and four events that subclasses
 * raise through the protected Invoke helpers.
 */
using System;
using Belnetor.ResourcesFramework;
using UnityEngine;

public class ShopSectionBase : MonoBehaviour
{
    [SerializeField]
    private string _sectionKey;

    public event Action OnItemFinishUnlock;

    public event Action<ShopSectionBase> OnSectionSelectedEvent;

    public event Action OnPlayEvent;

    public event Action<string> OnSectionButtonSelected;

    /// <summary>
    /// Returns 0 unless overridden. UnlockRandomElementButton treats 0 as nothing left to unlock
    /// and switches itself off.
    /// </summary>
    public virtual int LockedButtonsCount
    {
        get
        {
            return 0;
        }
    }

    public virtual int OpenedButtonsCount
    {
        get
        {
            return 0;
        }
    }

    public virtual string FirstSubsectionName
    {
        get
        {
            return null;
        }
    }

    public virtual string FirstSkinType
    {
        get
        {
            return null;
        }
    }

    public string SectionKey
    {
        get
        {
            return _sectionKey;
        }
    }

    public virtual void SelectSection()
    {
        OnSectionSelectedEvent?.Invoke(this);
    }

    public virtual void SwitchSectionActivity(bool isActive)
    {
    }

    public virtual void UnlockRandom()
    {
    }

    protected void InvokePlay()
    {
        OnPlayEvent?.Invoke();
    }

    protected void InvokeFinishUnlock()
    {
        OnItemFinishUnlock?.Invoke();
    }

    protected void InvokeOnSectionButtonSelected(string type)
    {
        OnSectionButtonSelected?.Invoke(type);
    }
}
