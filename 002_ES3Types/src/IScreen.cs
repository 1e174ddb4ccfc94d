/*
 * Screen contract: Initialize takes show data, then Show and Hide; because of Optional, callers
 * may omit Hide's data and the default value is passed.
 */
using System.Runtime.InteropServices;

public interface IScreen
{
	void Initialize(ScreenBaseShowInfo data);

	void Show();

	void Hide([Optional] ScreenBaseHideInfo data);
}
