/*
 * Input source that raises fire, jump and throw-obstacle events, and exposes axis values, an input
 * height, a current direction and flags for whether control input is active overall or on each
 * axis.
 */
using System;

public interface IInputHandler
{
	event Action OnFireEvent;

	event Action OnJumpEvent;

	event Action OnThrowObstacleEvent;

	float InputHeight { get; }

	DirectionInfo CurrentDirection { get; }

	float HorizontalAxis { get; }

	float VerticalAxis { get; }

	bool IsControlInputActive { get; }

	bool IsControlXInputActive { get; }

	bool IsControlYInputActive { get; }
}
