/// <summary>
/// Whether the city list drops up or down; ShowUp is 0, the default.
/// </summary>
public enum CityListDropDownType
{
    ShowUp,
    ShowDown,
}
