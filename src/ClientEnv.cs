// The server environment a user was registered in, stored by its name.
public enum ClientEnv
{
    production,
    MTESTING,
}
