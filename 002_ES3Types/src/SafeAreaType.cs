/// <summary>
/// Seven safe-area modes, from default and none to axis and fit variants.
/// </summary>
public enum SafeAreaType {
	Default,
	None,
	Horizontal,
	Vertical,
	OnlyFit,
	OnlyFitLeft,
	OnlyFitHorizontal
}
