/*
 * A property attribute that can record a resource Type; the parameterless constructor leaves
 * ResourceType null.
 */
using System;
using UnityEngine;

public class ResourceLinkAttribute : PropertyAttribute {
    public Type ResourceType;

    public ResourceLinkAttribute() { }

    public ResourceLinkAttribute(Type resourceType) {
        ResourceType = resourceType;
    }
}
