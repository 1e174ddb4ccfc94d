/*
 * Shows a given info's name in the Text and its sprite in the Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterCoutryUi : MonoBehaviour
{
    [SerializeField] private Text _name;
    [SerializeField] private Image _country;

    public void Initialize(CharacterCountryInfo info)
    {
        _name.text = info.Name;
        _country.sprite = info.Country;
    }
}
