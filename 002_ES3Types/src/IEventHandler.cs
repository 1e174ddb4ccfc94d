/// <summary>
/// Receives events by string key, with any number of untyped arguments.
/// </summary>
public interface IEventHandler
{
	void OnEvent(string eventKey, params object[] pars);
}
