/// <summary>
/// Three rounding modes: normal rounding, rounding up and rounding down.
/// </summary>
public enum ValueRoundType {
	Round, RoundUp, RoundDown
}
