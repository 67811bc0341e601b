/*
 * Unlock button body: a background image, two text fields and a FoodUnlockNode between them, bound
 * by child index 0 through 3 after the base construction.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class EventUnlockBtnNode : GComponent
    {
        public GImage bg;
        public GTextField label1;
        public FoodUnlockNode foodNode;
        public GTextField label2;

        public const string URL = "ui://qplaitbvr1cetadiw9";

        public static EventUnlockBtnNode CreateInstance()
        {
            return (EventUnlockBtnNode)UIPackage.CreateObject("CommonUI", "EventUnlockBtnNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.bg = (GImage)this.GetChildAt(0);
            this.label1 = (GTextField)this.GetChildAt(1);
            // The cast succeeds only if child 2 was created as FoodUnlockNode; another class
            // throws InvalidCastException.
            this.foodNode = (FoodUnlockNode)this.GetChildAt(2);
            this.label2 = (GTextField)this.GetChildAt(3);
        }
    }
}
