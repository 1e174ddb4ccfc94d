/// <summary>
/// Four action ratings: none, then perfect, medium and bad.
/// </summary>
public enum SuccessfulActionType {
	None,
	Perfect,
	Medium,
	Bad
}
