// Ids of the sounds the code plays by name.
public static class CommonDefine
{
    public const string FoodMergeSFX = "FoodMerge";
    public const string FoodOutputSFX = "FoodOutput";
    public const string PopupWindowSFX = "PopupWindow";
    public const string ShopBGMSFX = "ShopBGM";
}
