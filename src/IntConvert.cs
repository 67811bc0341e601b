/// <summary>
/// Gives a random index below count, or 0 when count is not positive; any negative index means not
/// found.
/// </summary>
public static class IntConvert
{
    private static readonly System.Random _random = new System.Random();

    public static int toCCRandomIndex(int count)
    {
        return count <= 0 ? 0 : _random.Next(count);
    }

    public static bool isNotFound(int index)
    {
        return index < 0;
    }
}
