/// <summary>
/// Double-precision Max, Min and Pow; given a NaN input, Max and Min return b.
/// </summary>
public static class Mathd
{
    public static double Max(double a, double b)
    {
        return a > b ? a : b;
    }

    public static double Min(double a, double b)
    {
        return a < b ? a : b;
    }

    public static double Pow(double f, double p)
    {
        return System.Math.Pow(f, p);
    }
}
