// Stand-in for Unity's player loop: the host and the tests run frames through Engine.RunFrame,
// in simulated time; other stand-ins (FairyGUI timers, tweens, the SDKs' callbacks) hook onto Engine.onFrame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

		public static event Action onFrame;

		public static void RunFrame(float deltaTime)
		{
			Time.Advance(deltaTime);
			Input.BeginFrame();
			UnityEngine.SceneManagement.SceneManager.ProcessPending();

			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (!behaviour.started && !behaviour.destroyed && behaviour.isActiveAndEnabled)
				{
					behaviour.started = true;
					behaviour.SendMessage("Start");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (behaviour.started && !behaviour.destroyed && behaviour.isActiveAndEnabled)
					behaviour.SendMessage("Update");
			}
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				foreach (Coroutine coroutine in behaviour.coroutines.ToArray())
				{
					if (!behaviour.destroyed && behaviour.isActiveAndEnabled)
						coroutine.Step();
				}
			}
			if (onFrame != null)
			{
				// each hook stands for a behaviour's Update: an exception in it is logged, as Unity does
				foreach (Action hook in onFrame.GetInvocationList())
				{
					try
					{
						hook();
					}
					catch (Exception e)
					{
						Debug.LogException(e);
					}
				}
			}
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (behaviour.started && !behaviour.destroyed && behaviour.isActiveAndEnabled)
					behaviour.SendMessage("OnGUI");
			}
		}

		// Runs frames of the given length until the given game time has passed.
		public static void Run(float seconds, float frameTime = 1f / 30f)
		{
			float end = Time.time + seconds - frameTime / 2;
			while (Time.time < end && !Application.isQuitting)
				RunFrame(frameTime);
		}

		// Sends an application message (OnApplicationPause, OnApplicationFocus, OnApplicationQuit) to every behaviour.
		public static void Broadcast(string message, params object[] args)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (!behaviour.destroyed)
					behaviour.SendMessage(message, args);
			}
		}
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		/// <summary>
		/// One step of simulated time moves every clock by the same amount. With no timeScale, the
		/// scaled and unscaled times stay equal, and realtimeSinceStartup counts simulated seconds
		/// where Unity's counts wall-clock time.
		/// </summary>
		internal static void Advance(float delta)
		{
			deltaTime = unscaledDeltaTime = delta;
			time += delta;
			unscaledTime += delta;
			realtimeSinceStartup += delta;
			frameCount++;
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Only 0 before the load and 1 after it, where Unity reports progress between them while
		/// loading.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		private readonly MonoBehaviour _owner;
		private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		private object _waiting;
		private float _resumeTime;
		private int _lastFrame = -1;
		internal readonly string methodName;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			_owner = owner;
			_stack.Push(routine);
			this.methodName = methodName;
		}

		internal void Stop()
		{
			done = true;
			_owner.coroutines.Remove(this);
		}

		internal void Step()
		{
			if (done || _lastFrame == Time.frameCount || !Ready())
				return;
			_lastFrame = Time.frameCount;
			while (_stack.Count > 0)
			{
				IEnumerator top = _stack.Peek();
				if (!top.MoveNext())
				{
					_stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					_stack.Push((IEnumerator)current);
					continue;
				}
				_waiting = current;
				if (current is WaitForSeconds)
					_resumeTime = Time.time + ((WaitForSeconds)current).seconds;
				return;
			}
			Stop();
		}

		private bool Ready()
		{
			object waiting = _waiting;
			if (waiting is WaitForSeconds)
				return Time.time >= _resumeTime;
			if (waiting is AsyncOperation)
				return ((AsyncOperation)waiting).isDone;
			if (waiting is Coroutine)
				return ((Coroutine)waiting).done;
			return true;
		}
	}
}
