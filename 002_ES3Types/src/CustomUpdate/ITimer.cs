/*
 * Contract for a timer with start, pause, resume and stop controls that raises tick and completion
 * events.
 */
using UnityEngine;
using System;
using CustomUpdate;

namespace CustomUpdate
{
	public interface ITimer
	{
		event Action OnComplete;
		event Action<float> OnTick;

		void Start();
		void Pause();
		void Resume();
		void Stop();
	}
}
