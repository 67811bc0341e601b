/*
 * A callback type that takes no arguments and returns nothing, for the end of a Facebook login.
 */
namespace GameStores
{
    public delegate void OnFacebookLoginEnd();
}
