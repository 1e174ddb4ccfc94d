/*
 * Level snapshot: checkpoint data for each character and for the crowd controller.
 */
using System.Collections.Generic;

public class LevelCheckpointData
{
	public List<CheckpointData> CharactersDatas;

	public CheckpointData CrowdControllerData;
}
