using System.Reflection;
using UnityEngine;

/// <summary>
/// Editor checks run from OnValidate: warns about serialized references left empty.
/// </summary>
public static class OnValidateExtensions
{
    public static void Validate(Object target, params string[] fieldNames)
    {
        foreach (var fieldName in fieldNames)
        {
            var field = target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null && (field.GetValue(target) as Object) == null)
                Debug.LogWarning($"{target.name}: {fieldName} is not set");
        }
    }
}
