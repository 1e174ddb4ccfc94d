using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What a skin reward puts on the model: the slot it fills, the name of its elements and its shop
/// colours.
/// </summary>
[Serializable]
public class SkinInfo
{
	public SkinType SkinType;

	public string Name;

	public List<Color> ColorInfo = new List<Color>();
}
