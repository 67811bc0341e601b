// Marks what ObjectKeyCount.Inst can be; nothing is called through it.
public interface IObject
{
}
