// Helper of the SDK stand-ins (no library of its own): runs their callbacks on a later frame of the engine's loop,
// whatever thread asked for it, as the SDKs deliver on Unity's main thread; optionally after a delay in game time.
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class StandInFrames
{
	private static readonly List<Tuple<int, float, Action>> _waiting = new List<Tuple<int, float, Action>>();

	static StandInFrames()
	{
		Engine.onFrame += Run;
	}

	public static void Post(Action action, float delay = 0)
	{
		lock (_waiting)
			_waiting.Add(Tuple.Create(Time.frameCount, Time.time + delay, action));
	}

	private static void Run()
	{
		List<Tuple<int, float, Action>> due;
		lock (_waiting)
		{
			due = _waiting.FindAll(item => item.Item1 < Time.frameCount && item.Item2 <= Time.time);
			_waiting.RemoveAll(due.Contains);
		}
		foreach (Tuple<int, float, Action> item in due)
			item.Item3();
	}
}
