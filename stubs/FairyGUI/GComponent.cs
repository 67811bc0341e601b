// Stand-in for FairyGUI's GComponent, Controller and Transition: children in order, controllers with pages,
// transitions that have no art (each cycle ends on a later frame, then its hooks and its callback run).
using System;
using System.Collections.Generic;
using System.Linq;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
	public class GComponent : GObject
	{
		internal readonly List<GObject> _children = new List<GObject>();
		internal readonly List<Controller> _controllers = new List<Controller>();
		internal readonly List<Transition> _transitions = new List<Transition>();
		internal XML xml;
		internal UIPackage package;
		private ScrollPane _scrollPane;

		internal override DisplayObject CreateDisplayObject()
		{
			return new Container();
		}

		public Container container { get { return (Container)displayObject; } }
		public int numChildren { get { return _children.Count; } }

		// Every component has one (the views do not say which scroll); it keeps within the children's bounds.
		public ScrollPane scrollPane
		{
			// FairyGUI gives null for a component that does not scroll, but this stub makes a pane
			// on first use.
			get { return _scrollPane ?? (_scrollPane = new ScrollPane(this)); }
		}

		internal Vector2 scrollOffset
		{
			get { return _scrollPane == null ? Vector2.zero : new Vector2(0, _scrollPane.posY); }
		}

		public GObject AddChild(GObject child)
		{
			return AddChildAt(child, _children.Count);
		}

		public virtual GObject AddChildAt(GObject child, int index)
		{
			// An index past the end puts the child last. FairyGUI throws for an index outside 0 to
			// numChildren.
			if (child.parent == this)
			{
				_children.Remove(child);
				_children.Insert(Math.Min(index, _children.Count), child);
			}
			else
			{
				child.RemoveFromParent();
				child.parent = this;
				_children.Insert(Math.Min(index, _children.Count), child);
			}
			SortChildren();
			if (onStage)
				child.SetStage(true);
			return child;
		}

		internal void SortChildren()
		{
			if (!_children.Exists(c => c.sortingOrder != 0))
				return;
			List<GObject> sorted = _children.Where(c => c.sortingOrder == 0).Concat(_children.Where(c => c.sortingOrder != 0).OrderBy(c => c.sortingOrder)).ToList();
			_children.Clear();
			_children.AddRange(sorted);
		}

		public GObject RemoveChild(GObject child)
		{
			return RemoveChild(child, false);
		}

		public GObject RemoveChild(GObject child, bool dispose)
		{
			int index = _children.IndexOf(child);
			if (index >= 0)
				RemoveChildAt(index, dispose);
			return child;
		}

		internal virtual GObject RemoveChildAt(int index, bool dispose = false)
		{
			GObject child = _children[index];
			_children.RemoveAt(index);
			child.parent = null;
			child.SetStage(false);
			if (dispose)
				child.Dispose();
			return child;
		}

		public GObject GetChildAt(int index)
		{
			return _children[index];
		}

		public GObject GetChild(string name)
		{
			return _children.Find(c => c.name == name);
		}

		public int GetChildIndex(GObject child)
		{
			return _children.IndexOf(child);
		}

		public GObject[] GetChildren()
		{
			return _children.ToArray();
		}

		public Controller GetControllerAt(int index)
		{
			return _controllers[index];
		}

		internal Controller GetController(string name)
		{
			return _controllers.Find(c => c.name == name);
		}

		public Transition GetTransitionAt(int index)
		{
			return _transitions[index];
		}

		internal void SetChildText(string childName, string value)
		{
			GObject child = GetChild(childName);
			if (child != null)
				child.text = value;
		}

		internal void SetChildIcon(string childName, string value)
		{
			GObject child = GetChild(childName);
			if (child != null)
				child.icon = value;
		}

		// Builds the controllers, children and transitions of the component's view, then lets its class bind them.
		public virtual void ConstructFromResource()
		{
			if (xml != null)
				UIPackage.Construct(this);
			ConstructFromXML(xml);
		}

		public virtual void ConstructFromXML(XML xml)
		{
		}

		// Runs every frame while the component is on the stage and visible.
		protected virtual void OnUpdate()
		{
		}

		internal void Update()
		{
			OnUpdate();
			foreach (GObject child in _children.ToArray())
			{
				if (child.visible && child.parent == this && child is GComponent)
					((GComponent)child).Update();
			}
		}

		internal override void SetStage(bool value)
		{
			if (onStage == value)
				return;
			base.SetStage(value);
			foreach (GObject child in _children.ToArray())
			{
				if (child.parent == this && onStage == value)
					child.SetStage(value);
			}
		}

		public override void Dispose()
		{
			if (isDisposed)
				return;
			foreach (Transition transition in _transitions)
				transition.Stop();
			base.Dispose();
			foreach (GObject child in _children.ToArray())
				child.Dispose();
		}
	}

	public class Controller : EventDispatcher
	{
		internal string name;
		internal List<string> pageNames = new List<string>();
		private int _selectedIndex = -1;

		public EventListener onChanged { get { return GetListener("onChanged"); } }

		public int selectedIndex
		{
			get { return _selectedIndex; }
			set
			{
				if (_selectedIndex == value)
					return;
				if (value < -1 || value >= pageNames.Count)
					throw new IndexOutOfRangeException("Invalid selected index " + value + " of controller " + name);
				_selectedIndex = value;
				onChanged.Call();
			}
		}

		// An unknown page name selects the first page.
		public string selectedPage
		{
			get { return _selectedIndex < 0 ? null : pageNames[_selectedIndex]; }
			set { selectedIndex = Math.Max(0, pageNames.IndexOf(value)); }
		}
	}

	public delegate void PlayCompleteCallback();
	public delegate void TransitionHook();

	public class Transition
	{
		internal string name;
		internal GComponent owner;
		internal bool showsOwner; // the art's Visible keyframe on the owner at the start (view attribute visible="true")
		private bool _playing;
		public bool invalidateBatchingEveryFrame;
		private readonly List<KeyValuePair<string, TransitionHook>> _hooks = new List<KeyValuePair<string, TransitionHook>>();
		private PlayCompleteCallback _onComplete;
		private int _times, _frame, _play;
		private float _startTime;
		private bool _paused;

		public void Play()
		{
			Play(1, 0, null);
		}

		public void Play(PlayCompleteCallback onComplete)
		{
			Play(1, 0, onComplete);
		}

		public void Play(int times, float delay)
		{
			Play(times, delay, null);
		}

		// times <= 0 plays until stopped. A new play ends the one running, whose callback then runs.
		public void Play(int times, float delay, PlayCompleteCallback onComplete)
		{
			if (_playing)
				End();
			_times = times;
			_startTime = Time.time + delay;
			_frame = Time.frameCount;
			_onComplete = onComplete;
			_play++;
			_playing = true;
			_paused = false;
			if (showsOwner)
				owner.visible = true;
			Timers.inst.AddUpdate(Step);
		}

		public void Stop()
		{
			_playing = false;
			_onComplete = null;
			Timers.inst.Remove(Step);
		}

		public void SetPaused(bool paused)
		{
			_paused = paused;
		}

		// The hooks run, in the order they were set, at the end of each cycle.
		public void SetHook(string label, TransitionHook callback)
		{
			_hooks.RemoveAll(h => h.Key == label);
			if (callback != null)
				_hooks.Add(new KeyValuePair<string, TransitionHook>(label, callback));
		}

		private void Step(object param)
		{
			if (_paused || Time.frameCount == _frame || Time.time < _startTime)
				return;
			int play = _play;
			// FairyGUI calls a hook when play reaches its label in the timeline. This stub has no
			// timeline, so the end of each cycle stands for every label.
			foreach (KeyValuePair<string, TransitionHook> hook in _hooks.ToArray())
			{
				hook.Value();
				if (!_playing || play != _play)
					return;
			}
			if (_times > 0 && --_times == 0)
				End();
		}

		private void End()
		{
			PlayCompleteCallback callback = _onComplete;
			Stop();
			if (callback != null)
				callback();
		}
	}
}
