/*
 * Places skin prefabs on attach points. SetSkin accepts only an ObjectSkinInfo. For each of its
 * elements it finds the first container with the same SkinType, destroys what that container
 * created before, and instantiates the element's prefab as a child of each of its points. Other
 * SkinInfo kinds are ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds per-skin-type lists of attach points and the objects created on them; a skin puts its
/// prefab on every attach point of its type.
/// </summary>
public class CharacterObjectsSkinController : MonoBehaviour, IFullInititable, IInitable, IDisposable
{
	[Serializable]
	private class SkinContainerInfo
	{
		public SkinType SkinType;

		public List<Transform> SkinPoint;

		/// <summary>
		/// Not serialized, so it may be null after loading; Check creates it before any use.
		/// </summary>
		private List<GameObject> _createdObjects;

		public void ClearAll()
		{
			Check();
			_createdObjects.ForEach(Destroy);
			_createdObjects.Clear();
		}

		public void AddCreated(GameObject createdObject)
		{
			Check();
			_createdObjects.Add(createdObject);
		}

		private void Check()
		{
			if (_createdObjects == null)
			{
				_createdObjects = new List<GameObject>();
			}
		}
	}

	[SerializeField]
	private List<SkinContainerInfo> _skinContainers;

	public void Initialize()
	{
	}

	public void Dispose()
	{
	}

	public void SetSkin(SkinInfo skinInfo)
	{
		if (!(skinInfo is ObjectSkinInfo objectSkinInfo))
		{
			return;
		}
		foreach (ObjectSkinElement element in objectSkinInfo.SkinElements)
		{
			// If two elements share a type, the later one clears the objects the earlier one
			// created.
			SkinContainerInfo container = _skinContainers.Find((SkinContainerInfo x) => x.SkinType == element.Type);
			if (container == null)
			{
				continue;
			}
			container.ClearAll();
			foreach (Transform point in container.SkinPoint)
			{
				container.AddCreated(Instantiate(element.SkinPrefab, point));
			}
		}
	}

	private void OnValidate()
	{
	}
}
