// The design size of the views (a 750x1334 portrait phone), the iPhone X insets at that scale, and the guide layer's order,
// over the windows and under the flying rewards, network loading and maintenance layers (Global's orders from 100000).
public static class ScreenParams
{
	public const float Width = 750f;
	public const float Height = 1334f;
	public const float IphoneXTopHeight = 88f;
	public const float IphoneXBottomHeight = 68f;
	public const int GuideLayerSortingOrder = 99999;
}
