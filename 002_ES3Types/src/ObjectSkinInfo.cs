/*
 * A serializable SkinInfo that adds a list of object skin elements.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class ObjectSkinInfo : SkinInfo
{
	public List<ObjectSkinElement> SkinElements;
}
