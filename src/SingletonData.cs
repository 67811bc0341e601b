/// <summary>
/// Lazily makes one shared T on the first read of Instance; OnInit runs from this base constructor,
/// before any subclass constructor body.
/// </summary>
public class SingletonData<T> where T : new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }

    public SingletonData()
    {
        OnInit();
    }

    protected virtual void OnInit()
    {
    }
}
