// Marks a counted IObject; nothing is called through it.
public interface IObjectCount
{
}
