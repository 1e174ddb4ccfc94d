/*
 * Shows a key count as a row of switchable elements, turning the first count on and the rest off.
 */
using DG.Tweening;
using UnityEngine;

public class KeysRow : MonoBehaviour
{
    [SerializeField] private SwitchableUiElementBase[] _switchableKeysElements;

    public void SetKeysCount(int count, bool isAnimate = false)
    {
        // With isAnimate and count 2, element 1 grows in over 0.3 seconds; count 0 or beyond the
        // array animates nothing.
        for (int i = 0; i < _switchableKeysElements.Length; i++)
        {
            _switchableKeysElements[i].SwitchActivity(i < count);
            // An animated count grows the last key that is on from nothing.
            if (isAnimate && i == count - 1)
            {
                _switchableKeysElements[i].transform.localScale = Vector3.zero;
                _switchableKeysElements[i].transform.DOScale(1f, 0.3f);
            }
        }
    }
}
