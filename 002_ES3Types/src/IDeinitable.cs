/// <summary>
/// Single Disable call for objects that can be switched off.
/// </summary>
public interface IDeinitable
{
	void Disable();
}
