/// <summary>
/// Single parameterless Initialize call for objects that need setup.
/// </summary>
public interface IInitable
{
	void Initialize();
}
