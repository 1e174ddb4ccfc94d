using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds per-skin-type lists of attach points and the objects created on them; every member body is
/// empty here.
/// </summary>
public class CharacterObjectsSkinController : MonoBehaviour, IFullInititable, IInitable, IDisposable
{
	[Serializable]
	private class SkinContainerInfo
	{
		public SkinType SkinType;

		public List<Transform> SkinPoint;

		private List<GameObject> _createdObjects;

		public void ClearAll()
		{
		}

		public void AddCreated(GameObject obj)
		{
		}

		private void Check()
		{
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
	}

	private void OnValidate()
	{
	}
}
