/*
 * A settings asset listing WeaponInfo entries that caches their names into an array;
 * ValidateInEditor rebuilds the cache, and the static accessor returns it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(fileName = "WeaponSettings", menuName = "Tools/WeaponSettings", order = 0)]
public class WeaponSettings : ScriptableSingleton<WeaponSettings>
{
    /// <summary>
    /// Holds the static method's name as text, so renaming that method also requires changing this
    /// string.
    /// </summary>
    public const string WeaponMethod = "AvailableWeaponsNames";
    [SerializeField] private List<WeaponInfo> _weaponsInfos;
    [SerializeField, HideInInspector] private string[] _availableWeaponsNames;
    
    
    public List<WeaponInfo> WeaponsInfos => _weaponsInfos;
    
    
    public static string[] AvailableWeaponsNames()
    { 
        // Returns the last cached array, which does not reflect list edits until ValidateInEditor
        // runs again.
        return Instance._availableWeaponsNames;
    }
    
    public string[] ValidateInEditor()
    {
        _availableWeaponsNames = _weaponsInfos.Select(w => w.Name).ToArray();

        return _availableWeaponsNames;
    }

    /// <summary>
    /// Matches exact names and returns the first hit, or the default value if none match.
    /// </summary>
    public WeaponInfo GetWeaponInfo(string name) => _weaponsInfos.FirstOrDefault(w => w.Name == name);
}
