using System.Linq;
using Obi;
using UnityEngine;

public class UnrecruitTrigger : MonoBehaviour
{
	/// <summary>
	/// Removes front recruitable characters when a tracked character leaves this zone.
	/// </summary>
	private void OnTriggerExit(Collider other)
	{
		if (CharactersComponent.CharactersList.Any((CharacterBase x) => x.ObjectTransform == other.GetComponentInParent<CharacterBase>()?.ObjectTransform))
		{
			CharactersComponent.RemoveFrontCharacterExcept(this);
		}
	}
}
