/// <summary>
/// Where data is saved: PlayerPref (0, the default) or DB (1).
/// </summary>
public enum DataSaveType
{
    PlayerPref,
    DB,
}
