/*
 * An asset holding pools of names and country sprites. Each read of RandomInfo builds a new info
 * whose name and sprite are picked independently.
 */
using UnityEngine;

[CreateAssetMenu]
public class CharacterCountrySettings : ScriptableObject
{
    [SerializeField] private string[] _names;
    [SerializeField] private Sprite[] _availableCountries;
    
    public CharacterCountryInfo RandomInfo => new CharacterCountryInfo()
    {
        Name = RandomName(),
        Country = RandomCountry
    };

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the index runs from 0 to Length - 1.
    /// </summary>
    public Sprite RandomCountry => _availableCountries[UnityEngine.Random.Range(0, _availableCountries.Length)];

    public string RandomName() => _names[Random.Range(0, _names.Length)];
}
