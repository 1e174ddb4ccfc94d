using System;
using UnityEngine;

/// <summary>
/// Inspector hint: the field holds a value of the given enum or of the named group of constants.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class EnumAttribute : PropertyAttribute
{
    public Type Type { get; set; }

    public string Name { get; set; }

    public string Tooltip { get; set; }

    public EnumAttribute()
    {
    }

    public EnumAttribute(Type type)
    {
        Type = type;
    }

    public EnumAttribute(string name)
    {
        Name = name;
    }
}
