using System.Collections.Generic;

public class ExtendList<T> : List<T>
{
    // A snapshot, so that callers can change the list while they walk it.
    public new T[] ToArray
    {
        get { return base.ToArray(); }
    }
}
