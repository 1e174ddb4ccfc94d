/// <summary>
/// Update callback that receives the elapsed time from its caller as an argument.
/// </summary>
public interface ICustomUpdate
{
	void CustomUpdate(float deltaTime);
}
