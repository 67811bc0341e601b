/*
 * A registry of observers keyed by notification name, with two shared instances, Default and
 * Battle, that keep separate registrations. Register appends an observer and handler pair under a
 * name, and RemoveRegister drops pairs by observer and an optional handler. Post takes a pooled
 * NotificationMessage, calls the handlers in registration order, and then returns the message to
 * the pool.
 */
using System.Collections.Generic;

namespace GameLib.NotificationCenter
{
    public delegate void NotificationDelegate(NotificationMessage msg);

    public class NotificationCenter
    {
        private static readonly NotificationCenter _default = new NotificationCenter();
        private static readonly NotificationCenter _battle = new NotificationCenter();

        private class Observer
        {
            public object observer;
            public NotificationDelegate handler;
        }

        private readonly Dictionary<string, List<Observer>> _observers = new Dictionary<string, List<Observer>>();

        public static NotificationCenter Default
        {
            get { return _default; }
        }

        public static NotificationCenter Battle
        {
            get { return _battle; }
        }

        public void Register(string name, object observer, NotificationDelegate handler)
        {
            List<Observer> list;
            if (!_observers.TryGetValue(name, out list))
            {
                list = new List<Observer>();
                _observers[name] = list;
            }
            // Duplicates are not checked, so registering the same pair twice makes Post call it
            // twice.
            list.Add(new Observer { observer = observer, handler = handler });
        }

        public void RemoveRegister(string name, object observer, NotificationDelegate handler = null)
        {
            List<Observer> list;
            if (_observers.TryGetValue(name, out list))
            {
                // Observers are compared by reference, and a null handler removes every handler of
                // that observer under this name.
                list.RemoveAll(item => item.observer == observer && (handler == null || item.handler == handler));
            }
        }

        public void RemoveRegister(object observer)
        {
            foreach (List<Observer> list in _observers.Values)
            {
                list.RemoveAll(item => item.observer == observer);
            }
        }

        // Handlers run at once; a handler registered or removed while posting takes effect from the next post.
        public void Post(string name, object source = null, object userInfo = null, bool recycle = true)
        {
            List<Observer> list;
            if (!_observers.TryGetValue(name, out list) || list.Count == 0)
            {
                return;
            }
            NotificationMessage msg = NotificationMessage.Create(name, source, userInfo);
            // Iterating over a copy lets handlers register or remove during a post; the Contains
            // check skips any pair removed before its turn.
            foreach (Observer item in list.ToArray())
            {
                if (list.Contains(item))
                {
                    item.handler(msg);
                }
            }
            // With recycle false the caller keeps the message and disposes it later; with true, no
            // handler may keep the message, since it is cleared and reused.
            if (recycle)
            {
                msg.Dispose();
            }
        }

        public void Clear()
        {
            _observers.Clear();
        }
    }
}
