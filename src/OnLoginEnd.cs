namespace GameStores
{
    public delegate void OnLoginEnd();

    public delegate void OnFacebookLoginEnd();
}
