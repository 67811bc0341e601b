// Stand-in for the Spine runtime (Spine): AnimationState, TrackEntry, Skeleton, Bone and Event for a blank skeleton.
// Any animation name plays for a short fixed time; events come only from a placeholder data file's list.
using System;
using System.Collections.Generic;

namespace Spine
{
	public class AnimationState
	{
		// Every animation of a blank skeleton lasts this long, in simulated seconds.
		internal const float AnimationDuration = 0.1f;

		public delegate void TrackEntryDelegate(TrackEntry trackEntry);
		public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Spine.Event e);

		private readonly List<TrackEntry> _tracks = new List<TrackEntry>();
		// The events (time, name) of an animation, from the skeleton's data; null when it has none.
		internal Func<string, List<KeyValuePair<float, string>>> events;

		public event TrackEntryDelegate Complete;
		public event TrackEntryDelegate End;
		public event TrackEntryEventDelegate Event;

		// Plays the animation now, in place of what the track played and had queued.
		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			while (_tracks.Count <= trackIndex)
				_tracks.Add(null);
			TrackEntry entry = NewEntry(animationName, loop, 0);
			TrackEntry old = _tracks[trackIndex];
			_tracks[trackIndex] = entry;
			if (old != null)
				OnEnd(old);
			return entry;
		}

		// Plays the animation after those the track has (delay seconds after the last one completes), or now on an empty track.
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			if (trackIndex >= _tracks.Count || _tracks[trackIndex] == null)
			{
				TrackEntry first = SetAnimation(trackIndex, animationName, loop);
				first.Delay = delay;
				return first;
			}
			TrackEntry last = _tracks[trackIndex];
			while (last.next != null)
				last = last.next;
			return last.next = NewEntry(animationName, loop, delay);
		}

		public void ClearTracks()
		{
			for (int i = 0; i < _tracks.Count; i++)
			{
				TrackEntry entry = _tracks[i];
				_tracks[i] = null;
				if (entry != null)
					OnEnd(entry);
			}
		}

		// Advances the tracks; an animation fires its events as its time passes them, then completes
		// (a looping one each cycle), and then ends unless it loops with nothing queued after it.
		public void Update(float delta)
		{
			for (int i = 0; i < _tracks.Count; i++)
			{
				TrackEntry entry = _tracks[i];
				if (entry == null)
					continue;
				entry.trackTime += delta;
				float time = entry.trackTime - entry.Delay - entry.cycles * entry.AnimationEnd;
				if (time < 0)
					continue;
				while (entry.events != null && entry.fired < entry.events.Count && Math.Min(entry.events[entry.fired].Key, entry.AnimationEnd) <= time)
				{
					Spine.Event e = new Spine.Event(entry.events[entry.fired++].Value);
					if (Event != null)
						Event(entry, e);
					if (_tracks[i] != entry)
						break;
				}
				if (_tracks[i] != entry || time < entry.AnimationEnd)
					continue;
				entry.cycles++;
				entry.fired = 0;
				if (Complete != null)
					Complete(entry);
				entry.OnComplete();
				if (_tracks[i] != entry || (entry.loop && entry.next == null))
					continue;
				_tracks[i] = entry.next;
				OnEnd(entry);
			}
		}

		private TrackEntry NewEntry(string animationName, bool loop, float delay)
		{
			return new TrackEntry
			{
				loop = loop, Delay = delay, AnimationEnd = AnimationDuration,
				events = events == null ? null : events(animationName)
			};
		}

		private void OnEnd(TrackEntry entry)
		{
			if (End != null)
				End(entry);
			entry.OnEnd();
		}
	}

	// One animation played on a track: it waits Delay seconds, then each cycle lasts AnimationEnd.
	public class TrackEntry
	{
		internal List<KeyValuePair<float, string>> events;
		internal int fired, cycles;
		internal float trackTime;
		internal bool loop;
		internal TrackEntry next;

		public float Delay { get; set; }
		public float AnimationEnd { get; internal set; }

		public event AnimationState.TrackEntryDelegate Complete;
		public event AnimationState.TrackEntryDelegate End;

		internal void OnComplete()
		{
			if (Complete != null)
				Complete(this);
		}

		internal void OnEnd()
		{
			if (End != null)
				End(this);
		}
	}

	public class Event
	{
		private readonly string _name;

		internal Event(string name)
		{
			_name = name;
		}

		public override string ToString()
		{
			return _name;
		}
	}

	// A blank skeleton: any bone is found, at its origin.
	public class Skeleton
	{
		public float A { get; set; } = 1;

		public Bone FindBone(string boneName)
		{
			return new Bone();
		}

		public void SetToSetupPose()
		{
		}
	}

	public class Bone
	{
		public float WorldX { get; private set; }
		public float WorldY { get; private set; }
	}
}
