/// <summary>
/// A config handler that reports whether its config is loaded, loads it, and changes its language.
/// </summary>
public interface IConfigHandler
{
    bool configLoaded { get; }
    void LoadConfig();
    void ChangeLanguage();
}
