/*
 * A serializable shop subsection with a name, a height and skin reward assets. Its generic
 * constraints tie the three type parameters together.
 */
using System;
using UnityEngine;

[Serializable]
public class ShopSubsectionBaseInfo<
	U,
	SR,
	SI> 
	where U : SkinsResourcesHandler<U>, new() 
	where SR : SkinRewardSOBase<U, SI> 
	where SI : SkinInfo {
	public string SubsectionName;
	public SR[] SubsectionSkins;
	public float Height;
}
