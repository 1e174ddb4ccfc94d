/// <summary>
/// Exposes a read-only integer amount.
/// </summary>
public interface IHasAmount
{
	int Amount { get; }
}
