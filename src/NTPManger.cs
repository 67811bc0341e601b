using System;

// The server's clock, in Unix seconds: the time the server last sent, moving on with this machine's clock; before the
// server sent one, this machine's UTC time.
public class NTPManger : SingletonData<NTPManger>
{
    public static readonly DateTime UnixDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    private double _offset;

    private static double localTime
    {
        get { return (DateTime.UtcNow - UnixDateTime).TotalSeconds; }
    }

    public int ServerTime
    {
        get { return time; }
        set { _offset = value - localTime; }
    }

    public double doubleTime
    {
        get { return localTime + _offset; }
    }

    public float floatTime
    {
        get { return (float)doubleTime; }
    }

    public int time
    {
        get { return (int)doubleTime; }
    }
}
