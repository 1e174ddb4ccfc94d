/*
 * Asset holding a serialized list of level infos, exposed as is, with a linear lookup by name.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New locations settings", menuName = "ScriptableObjects/Create locations settings asset", order = 0)]
public class LevelsSettings : ScriptableObject
{
	[SerializeField]
	private List<LevelInfo> _levelInfos;

	public List<LevelInfo> LevelInfos => _levelInfos;

	public LevelInfo LevelInfoByName(string levelName)
	{
		int i = 0;
		for (int count = _levelInfos.Count; i < count; i++)
		{
			if (_levelInfos[i].Name == levelName)
			{
				return _levelInfos[i];
			}
		}
		// No name matched; with duplicate names, the earliest entry was returned above.
		return null;
	}
}
