/*
 * Pools notification payloads: Create pops a stored message or builds one and sets its fields,
 * Dispose nulls them and pushes the message back, and Clear empties the pool.
 */
using System.Collections.Generic;

namespace GameLib.NotificationCenter
{
    public class NotificationMessage
    {
        private static readonly Stack<NotificationMessage> _pool = new Stack<NotificationMessage>();

        public string Name { get; private set; }
        public object Source { get; private set; }
        public object UserInfo { get; private set; }

        public static NotificationMessage Create(string name, object source, object userInfo)
        {
            NotificationMessage msg = _pool.Count > 0 ? _pool.Pop() : new NotificationMessage();
            msg.Name = name;
            msg.Source = source;
            msg.UserInfo = userInfo;
            return msg;
        }

        public void Dispose()
        {
            Name = null;
            Source = null;
            UserInfo = null;
            // After this call another Create may hand out the same instance, so any reference
            // still held will see its fields change.
            _pool.Push(this);
        }

        public static void Clear()
        {
            _pool.Clear();
        }
    }
}
