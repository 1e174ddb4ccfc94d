/*
 * Contract for one analytics backend, told apart by Type, with setup, plain and parameterized
 * events, and a call to push all pending sends.
 */
using System.Collections.Generic;

public interface IAnalyticsImplementation
{
	AnalyticsType Type { get; }

	void Initialize();

	void SendEvent(string eventName);

	void SendEvent(string eventName, Dictionary<string, object> dictionary);

	void ForceSendAll();
}
