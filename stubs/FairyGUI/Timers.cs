// Stand-in for FairyGUI's Timers and GTween, run by the engine stand-in's frames (Engine.onFrame) in simulated time;
// each frame also runs OnUpdate of the components on GRoot.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
	public delegate void TimerCallback(object param);

	public class Timers
	{
		private class Entry
		{
			public float interval, elapsed;
			public int repeat;
			public object param;
			public TimerCallback callback;
			public bool removed;
		}

		private static Timers _inst;
		private readonly List<Entry> _items = new List<Entry>();

		public static Timers inst
		{
			get
			{
				if (_inst == null)
				{
					_inst = new Timers();
					Engine.onFrame += _inst.Tick;
				}
				return _inst;
			}
		}

		// repeat 0 runs until removed; adding a callback again resets it.
		public void Add(float interval, int repeat, TimerCallback callback)
		{
			Add(interval, repeat, callback, null);
		}

		public void Add(float interval, int repeat, TimerCallback callback, object callbackParam)
		{
			Entry entry = _items.Find(e => e.callback == callback);
			if (entry == null)
			{
				entry = new Entry();
				entry.callback = callback;
				_items.Add(entry);
			}
			entry.interval = interval;
			entry.repeat = repeat;
			entry.param = callbackParam;
			entry.elapsed = 0;
		}

		public void AddUpdate(TimerCallback callback)
		{
			Add(0, 0, callback);
		}

		public void Remove(TimerCallback callback)
		{
			int i = _items.FindIndex(e => e.callback == callback);
			if (i >= 0)
			{
				_items[i].removed = true;
				_items.RemoveAt(i);
			}
		}

		private void Tick()
		{
			foreach (Entry entry in _items.ToArray())
			{
				if (entry.removed)
					continue;
				entry.elapsed += Time.deltaTime;
				if (entry.elapsed < entry.interval)
					continue;
				entry.elapsed = Math.Min(entry.elapsed - entry.interval, entry.interval);
				if (entry.repeat > 0 && --entry.repeat == 0)
					Remove(entry.callback);
				entry.callback(entry.param);
			}
			GRoot.inst.Update();
		}
	}

	/// <summary>
	/// Only four of FairyGUI's ease types exist here; any other ease name is not available.
	/// </summary>
	public enum EaseType { Linear, SineInOut, QuartOut, QuintOut }

	public delegate void GTweenCallback();
	public delegate void GTweenCallback1(GTweener tweener);

	public static class GTween
	{
		public static bool catchCallbackExceptions;
		private static readonly List<GTweener> _active = new List<GTweener>();

		internal static GTweener To(GObject target, Vector2 start, Vector2 end, float duration, Action<Vector2> setter)
		{
			GTweener tweener = new GTweener(target, start, end, duration, setter);
			_active.Add(tweener);
			return tweener;
		}

		internal static void Kill(GObject target)
		{
			foreach (GTweener tweener in _active.ToArray())
			{
				if (tweener.target == target)
					tweener.Kill();
			}
		}

		internal static void Remove(GTweener tweener)
		{
			_active.Remove(tweener);
		}
	}

	// A tween from its value at creation to the end value, after its delay, over its duration; it ends on a later frame.
	public class GTweener
	{
		private readonly Vector2 _start, _end;
		private readonly float _duration, _startTime;
		private readonly int _frame;
		private readonly Action<Vector2> _setter;
		private float _delay;
		/// <summary>
		/// Starts as Linear because SetEase was not called, whereas a FairyGUI tween eases with
		/// QuadOut by default.
		/// </summary>
		private EaseType _ease;
		private GTweenCallback _onComplete;
		private GTweenCallback1 _onComplete1, _onUpdate;

		internal GTweener(GObject target, Vector2 start, Vector2 end, float duration, Action<Vector2> setter)
		{
			this.target = target;
			_start = start;
			_end = end;
			_duration = duration;
			_setter = setter;
			_startTime = Time.time;
			_frame = Time.frameCount;
			Timers.inst.AddUpdate(Step);
		}

		internal object target { get; private set; }

		public GTweener SetDelay(float value) { _delay = value; return this; }
		public GTweener SetEase(EaseType value) { _ease = value; return this; }
		public GTweener OnComplete(GTweenCallback callback) { _onComplete = callback; return this; }
		public GTweener OnComplete(GTweenCallback1 callback) { _onComplete1 = callback; return this; }
		public GTweener OnUpdate(GTweenCallback1 callback) { _onUpdate = callback; return this; }

		internal void Kill()
		{
			GTween.Remove(this);
			Timers.inst.Remove(Step);
		}

		private void Step(object param)
		{
			float t = Time.time - _startTime - _delay;
			if (Time.frameCount == _frame || t < 0)
				return;
			float r = _duration <= 0 ? 1 : Math.Min(1, t / _duration);
			float e = r;
			if (_ease == EaseType.SineInOut)
				e = (float)(1 - Math.Cos(Math.PI * r)) / 2;
			else if (_ease == EaseType.QuartOut)
				e = 1 - (float)Math.Pow(1 - r, 4);
			else if (_ease == EaseType.QuintOut)
				e = 1 - (float)Math.Pow(1 - r, 5);
			_setter(_start + (_end - _start) * e);
			if (_onUpdate != null)
				Invoke(() => _onUpdate(this));
			if (r < 1)
				return;
			Kill();
			if (_onComplete1 != null)
				Invoke(() => _onComplete1(this));
			if (_onComplete != null)
				Invoke(() => _onComplete());
		}

		private static void Invoke(Action callback)
		{
			if (!GTween.catchCallbackExceptions)
			{
				callback();
				return;
			}
			try
			{
				callback();
			}
			catch (Exception e)
			{
				Debug.LogWarning("FairyGUI: error in tween callback > " + e);
			}
		}
	}
}
