/// <summary>
/// Notification names posted and observed through a notification center in the education scene.
/// They cover quick buy, the speed and shop buttons, food compounding, the food drag, circle, stay
/// and activation steps, gem taps in the prop and shop windows, chef purchase success and failure,
/// and moves to the event scene or event window. Each constant's value is identical to its own
/// name, so a string literal used elsewhere matches the constant only if spelled exactly the same.
/// </summary>
public class EducationNotification
{
	public const string QuickBuyNotification                               = "QuickBuyNotification";

	public const string SpeedBtnNotification                               = "SpeedBtnNotification";
	public const string ShopBtnNotification                                = "ShopBtnNotification";
	public const string FoodCompoundSuccessNotification                    = "FoodCompoundSuccessNotification";
	public const string FoodStartDragNotification                          = "FoodStartDragNotification";
	public const string FoodStopDragNotification                           = "FoodStopDragNotification";
	public const string FoodStartCircleNotification                        = "FoodStartCircleNotification";
	public const string FoodStartStayNotification                          = "FoodStartStayNotification";
	public const string FoodGetCirleOutputNotification                     = "FoodGetCirleOutputNotification";
	public const string FoodActivatePrepareOverNotification                = "FoodActivatePrepareOverNotification";
	public const string FoodActivateStayNotification                       = "FoodActivateStayNotification";
	public const string PropWindowTapGemNotification                       = "PropWindowTapGemNotification";
	public const string ShopWindowTapChefGemNotification                   = "ShopWindowTapChefGemNotification";
	public const string ShopWindowBuyChefSuccessNotification               = "ShopWindowBuyChefSuccessNotification";
	public const string ShopWindowBuyChefFailNotification                  = "ShopWindowBuyChefFailNotification";

	public const string GoEventSceneNotification                           = "GoEventSceneNotification";
	public const string GoEventWindowNotification                          = "GoEventWindowNotification";
}
