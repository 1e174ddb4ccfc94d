using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New keycards settings", menuName = "ScriptableObjects/Create keycards settings asset", order = 0)]
public class KeyCardsSettings : ScriptableObject
{
	[SerializeField]
	private List<KeyCardInfo> _keyCardInfos;

	public KeyCardInfo GetKeyCardInfo(KeyCardType type)
	{
		// Returns the first match by type, or a default entry (no sprite) when none is listed.
		return _keyCardInfos.Find((KeyCardInfo x) => x.CardType == type);
	}
}
