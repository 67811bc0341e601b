/// <summary>
/// isZero treats any magnitude below 1e-6 as zero. The random helpers share one System.Random and
/// scale a value in [0,1) or [-1,1) by scale.
/// </summary>
public static class FloatConvert
{
    private static readonly System.Random _random = new System.Random();

    public static bool isZero(float value)
    {
        return System.Math.Abs(value) < 1e-6f;
    }

    public static float toCCRandom01(float scale = 1)
    {
        return (float)_random.NextDouble() * scale;
    }

    public static float toCCRandomMINUS11(float scale = 1)
    {
        return ((float)_random.NextDouble() * 2 - 1) * scale;
    }
}
