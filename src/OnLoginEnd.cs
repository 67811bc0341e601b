/*
 * A callback type that takes no arguments and returns nothing, for the end of a login.
 */
namespace GameStores
{
    public delegate void OnLoginEnd();
}
