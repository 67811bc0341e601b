// Stand-in for DOTween (DG.Tweening): tweens and sequences run by the engine's frame loop in simulated time.
// Sequence's building calls are its own methods, so they bind without the namespace's extensions.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	public enum LogBehaviour { Default, Verbose, ErrorsOnly }

	public interface IDOTweenInit
	{
		IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
	}

	public static class DOTween
	{
		private sealed class Settings : IDOTweenInit
		{
			/// <summary>
			/// Both capacities are ignored here; DOTween sets its tweener and sequence pool
			/// capacities to these sizes.
			/// </summary>
			public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity)
			{
				return this;
			}
		}

		private static readonly List<Tween> _playing = new List<Tween>();
		private static bool _hooked;

		/// <summary>
		/// All three settings are ignored here; DOTween applies recycling, safe mode and log level
		/// from them.
		/// </summary>
		public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
		{
			Hook();
			return new Settings();
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Play(new Tweener(duration, () => getter(), t => setter((float)t)) { end = endValue });
		}

		public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
		{
			return Play(new Tweener(duration, () => getter(), t => setter((Vector2)t)) { end = endValue });
		}

		public static Sequence Sequence()
		{
			return Play(new Sequence());
		}

		// Kills the tweens whose target is this object; returns how many.
		public static int Kill(object target, bool complete = false)
		{
			int count = 0;
			foreach (Tween tween in _playing.ToArray())
			{
				if (tween.target == target)
				{
					tween.Kill(complete);
					count++;
				}
			}
			return count;
		}

		private static T Play<T>(T tween) where T : Tween
		{
			Hook();
			_playing.Add(tween);
			return tween;
		}

		internal static void Remove(Tween tween)
		{
			_playing.Remove(tween);
		}

		private static void Hook()
		{
			if (_hooked)
				return;
			_hooked = true;
			Engine.onFrame += () =>
			{
				foreach (Tween tween in _playing.ToArray())
				{
					if (!tween.killed)
						tween.Advance(Time.deltaTime);
				}
			};
		}
	}

	public abstract class Tween
	{
		internal bool killed;
		internal float elapsed;
		internal int loops = 1;
		internal TweenCallback onComplete;
		internal TweenCallback onUpdate;

		public object target { get; set; }

		internal abstract float length { get; }

		// Puts the tween at this time of its current loop.
		internal abstract void Goto(float time, bool restart);

		public float Duration(bool includeLoops = true)
		{
			if (!includeLoops)
				return length;
			return loops < 0 ? float.PositiveInfinity : length * loops;
		}

		public void Kill(bool complete = false)
		{
			if (killed)
				return;
			if (complete)
			{
				Goto(length, false);
				if (onComplete != null)
					onComplete();
			}
			killed = true;
			DOTween.Remove(this);
		}

		internal void Advance(float delta)
		{
			int loop = length > 0 ? (int)(elapsed / length) : 0;
			elapsed += delta;
			float total = Duration(true);
			float time = Math.Min(elapsed, total);
			int newLoop = length > 0 ? (int)(time / length) : 0;
			if (newLoop > loop && time < total)
			{
				Goto(length, false);
				Goto(time - newLoop * length, true);
			}
			else
			{
				Goto(time >= total ? length : time - newLoop * length, false);
			}
			if (onUpdate != null)
				onUpdate();
			if (elapsed >= total)
			{
				killed = true;
				DOTween.Remove(this);
				if (onComplete != null)
					onComplete();
			}
		}
	}

	public class Tweener : Tween
	{
		private readonly float _duration;
		private readonly Func<object> _getter;
		private readonly Action<object> _setter;
		private object _start;
		internal object end;

		internal Tweener(float duration, Func<object> getter, Action<object> setter)
		{
			_duration = duration;
			_getter = getter;
			_setter = setter;
		}

		internal override float length { get { return _duration; } }

		internal override void Goto(float time, bool restart)
		{
			if (_start == null)
				_start = _getter();
			// Progress here is linear in time, while DOTween eases with OutQuad by default:
			// halfway through a tween this code sets the midpoint, where DOTween is already at
			// three quarters (1 - 0.5², which is 0.75).
			float t = _duration > 0 ? Mathf.Clamp01(time / _duration) : 1f;
			if (end is float)
				_setter((float)_start + ((float)end - (float)_start) * t);
			else
				_setter((Vector2)_start + ((Vector2)end - (Vector2)_start) * t);
		}
	}

	public sealed class Sequence : Tween
	{
		private sealed class Entry
		{
			public float at;
			public Tween tween;
			public TweenCallback callback;
			public bool fired;
		}

		private readonly List<Entry> _entries = new List<Entry>();
		private float _end;
		private float _lastStart;

		internal override float length { get { return _end; } }

		public Sequence Append(Tween t)
		{
			DOTween.Remove(t);
			_lastStart = _end;
			_entries.Add(new Entry { at = _end, tween = t });
			_end += t.Duration(true);
			return this;
		}

		public Sequence Join(Tween t)
		{
			DOTween.Remove(t);
			_entries.Add(new Entry { at = _lastStart, tween = t });
			_end = Math.Max(_end, _lastStart + t.Duration(true));
			return this;
		}

		public Sequence AppendInterval(float interval)
		{
			_lastStart = _end;
			_end += interval;
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback)
		{
			_entries.Add(new Entry { at = _end, callback = callback });
			return this;
		}

		public Sequence OnComplete(TweenCallback action)
		{
			onComplete = action;
			return this;
		}

		public Sequence OnUpdate(TweenCallback action)
		{
			onUpdate = action;
			return this;
		}

		public Sequence SetLoops(int loops)
		{
			this.loops = loops;
			return this;
		}

		internal override void Goto(float time, bool restart)
		{
			foreach (Entry entry in _entries.ToArray())
			{
				if (restart)
					entry.fired = false;
				if (time < entry.at || killed)
					continue;
				if (entry.tween != null)
					entry.tween.Goto(Math.Min(time - entry.at, entry.tween.length), restart);
				else if (!entry.fired)
				{
					entry.fired = true;
					entry.callback();
				}
			}
		}
	}
}
