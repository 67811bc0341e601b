/// <summary>
/// A data handler: reloading data, dropping its database, changing language, saving cached data.
/// </summary>
public interface IDataHandler
{
    void ReloadUserData();
    void ReloadConfigByPrefix();
    void ReloadUserDataByPrefix();
    void DropDB();
    void ChangeLanguage();
    void SaveCacheData();
}
