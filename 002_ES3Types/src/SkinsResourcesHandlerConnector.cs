/*
 * Scene component whose ResetToDefault raises OnReset; a skins handler subscribed to it then
 * resets to its default skin.
 */
using System;
using UnityEngine;

public class SkinsResourcesHandlerConnector : MonoBehaviour
{
    #region Events

    public event Action<bool> OnReset;

    #endregion


    #region Methods

    public void ResetToDefault(bool shouldResetIncompatible = true)
    {
        OnReset?.Invoke(shouldResetIncompatible);
    }
    #endregion
}
