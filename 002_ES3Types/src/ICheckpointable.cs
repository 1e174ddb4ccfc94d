/// <summary>
/// Lets an object hand out its state as CheckpointData and restore itself from such data.
/// </summary>
public interface ICheckpointable
{
	CheckpointData CheckpointData { get; }

	void ApplyCheckpointData(CheckpointData data);
}
