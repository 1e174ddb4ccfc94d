/*
 * Switches skins on SkinnedMeshRenderers by toggling RendererSkinElement components. SetSkin picks
 * the container whose SkinType matches, enables the components whose Name equals the skin's Name
 * and, by default, disables the rest. It then remembers the skin so RefreshSkin can apply it
 * again. Initialize can also index the skeleton's bones by name for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CharacterSkinController : MonoBehaviour, IFullInititable, IInitable, IDisposable
{
	[Serializable]
	protected struct SkinContainerInfo
	{
		public SkinType SkinType;

		public SkinnedMeshRenderer Renderer;
	}

	[SerializeField]
	private bool _shouldCalculateBonesOnInitialize;

	[SerializeField]
	private Transform _skeletonRoot;

	[SerializeField]
	private List<Transform> _ignoredBones;

	[SerializeField]
	protected List<SkinContainerInfo> _skinContainers;

	protected SkinInfo _currentSkinInfo;

	public SkinInfo CurrentSkinInfo => _currentSkinInfo;

	private Dictionary<string, Transform> _allBones;

	protected Dictionary<string, Transform> AllBones => _allBones;

	public virtual void Initialize()
	{
		if (_shouldCalculateBonesOnInitialize)
		{
			// Bones listed in _ignoredBones are dropped before indexing, and ToDictionary throws
			// if two remaining bones share a name. With the flag off, _allBones stays null.
			_allBones = _skeletonRoot.GetBonesRecursive().Where((Transform x) => !_ignoredBones.Contains(x)).ToDictionary((Transform x) => x.name);
		}
	}

	public virtual void Dispose()
	{
	}

	public void RefreshSkin()
	{
		SetSkin(_currentSkinInfo);
	}

	public virtual void SetSkin(SkinInfo skinInfo, bool shouldDisableOther = true)
	{
		if (skinInfo == null)
		{
			return;
		}
		int containerIndex = _skinContainers.FindIndex((SkinContainerInfo x) => x.SkinType == skinInfo.SkinType);
		if (containerIndex < 0 || _skinContainers.Count <= containerIndex || _skinContainers[containerIndex].Renderer == null)
		{
			return;
		}
		// With false, components of other skins stay enabled alongside the new one.
		if (shouldDisableOther)
		{
			foreach (RendererSkinElement rendererSkinElement in _skinContainers[containerIndex].Renderer.GetComponents<RendererSkinElement>())
			{
				if (rendererSkinElement.Name != skinInfo.Name)
				{
					rendererSkinElement.BecomeDisabled();
				}
			}
		}
		var enumerableSkin = _skinContainers[containerIndex].Renderer.GetComponents<RendererSkinElement>().Where((RendererSkinElement x) => x.Name == skinInfo.Name).ToArray();
		foreach (var element in enumerableSkin)
		{
			element.BecomeEnabled();
		}
		// Set only after a matching renderer was found, so a call that returns early keeps the
		// previous skin.
		_currentSkinInfo = skinInfo;
	}
}
