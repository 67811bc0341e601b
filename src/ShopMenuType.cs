/// <summary>
/// Names the shop's two menus: one for food, one for chefs.
/// </summary>
public enum ShopMenuType
{
    Food,
    Chef,
}
