/*
 * A serializable SkinInfo that adds a list of renderer skin elements.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class RendererSkinInfo : SkinInfo
{
	public List<RendererSkinElement> SkinElements;
}
