namespace GameLib
{
    public static class UniqueString
    {
        // Emptied on restart with the other pools; nothing in this game interns strings.
        public static void Clear()
        {
        }
    }
}
