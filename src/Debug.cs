namespace Utility
{
    // The project's logger, which files alias for UnityEngine.Debug; nothing logs through it now.
    public static class Debug
    {
    }
}
