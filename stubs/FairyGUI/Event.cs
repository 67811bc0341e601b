// Stand-in for FairyGUI's events: EventDispatcher, EventListener, EventContext.
// Call() raises an event as input would: touch and click events run the capture callbacks from the top
// ancestor down to the target, then bubble from the target up to GRoot and the Stage.
using System;
using System.Collections.Generic;

namespace FairyGUI
{
	public delegate void EventCallback0();
	public delegate void EventCallback1(EventContext context);

	public class EventDispatcher
	{
		private Dictionary<string, EventListener> _listeners;

		internal EventListener GetListener(string type, bool bubbles = false)
		{
			if (_listeners == null)
				_listeners = new Dictionary<string, EventListener>();
			EventListener listener;
			if (!_listeners.TryGetValue(type, out listener))
			{
				listener = new EventListener(this, type);
				listener.bubbles = bubbles;
				_listeners[type] = listener;
			}
			return listener;
		}

		internal EventListener FindListener(string type)
		{
			EventListener listener = null;
			if (_listeners != null)
				_listeners.TryGetValue(type, out listener);
			return listener;
		}

		// Where a bubbling event goes after this dispatcher.
		internal virtual EventDispatcher bubbleParent { get { return null; } }
	}

	public class EventContext
	{
		public object data;
		internal bool stopped;

		public EventDispatcher sender { get; internal set; }

		public void StopPropagation()
		{
			stopped = true;
		}
	}

	public class EventListener
	{
		private readonly List<Delegate> _callbacks = new List<Delegate>();
		private readonly List<Delegate> _captures = new List<Delegate>();
		private readonly EventDispatcher _owner;
		private readonly string _type;
		internal bool bubbles;

		public EventListener(EventDispatcher owner, string type)
		{
			_owner = owner;
			_type = type;
		}

		public void Add(EventCallback0 callback) { _callbacks.Add(callback); }
		public void Add(EventCallback1 callback) { _callbacks.Add(callback); }
		public void Remove(EventCallback0 callback) { RemoveLast(_callbacks, callback); }
		public void Remove(EventCallback1 callback) { RemoveLast(_callbacks, callback); }
		public void AddCapture(EventCallback1 callback) { _captures.Add(callback); }
		public void RemoveCapture(EventCallback1 callback) { RemoveLast(_captures, callback); }

		public void Call()
		{
			Call(null);
		}

		public void Call(object data)
		{
			EventContext context = new EventContext();
			context.data = data;
			if (!bubbles)
			{
				context.sender = _owner;
				Invoke(_callbacks, context);
				return;
			}
			List<EventDispatcher> chain = new List<EventDispatcher>();
			// The chain follows only the bubbleParent overrides, while FairyGUI walks a bubbling
			// event up the display-object parents.
			for (EventDispatcher d = _owner; d != null; d = d.bubbleParent)
				chain.Add(d);
			for (int i = chain.Count - 1; i >= 0 && !context.stopped; i--)
				Invoke(chain[i].FindListener(_type)?._captures, context, chain[i]);
			for (int i = 0; i < chain.Count && !context.stopped; i++)
				Invoke(chain[i].FindListener(_type)?._callbacks, context, chain[i]);
		}

		private static void Invoke(List<Delegate> callbacks, EventContext context, EventDispatcher sender = null)
		{
			if (callbacks == null || callbacks.Count == 0)
				return;
			if (sender != null)
				context.sender = sender;
			foreach (Delegate callback in callbacks.ToArray())
			{
				if (callback is EventCallback1)
					((EventCallback1)callback)(context);
				else
					((EventCallback0)callback)();
			}
		}

		private static void RemoveLast(List<Delegate> list, Delegate callback)
		{
			int i = list.LastIndexOf(callback);
			if (i >= 0)
				list.RemoveAt(i);
		}
	}
}
