/*
 * Maps a skin type to the prefab used for it.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectSkinElement
{
	public SkinType Type;

	public GameObject SkinPrefab;
}
