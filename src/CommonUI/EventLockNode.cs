/*
 * Inner body of the event lock popup, binding a background component, four text fields, a
 * FoodUnlockNode2 and a list by child index. Only the children the code uses get fields.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class EventLockNode : GComponent
    {
        public GComponent bgNode;
        public GTextField titleLabel;
        public GTextField label1;
        public GTextField label2;
        public GTextField label3;
        public FoodUnlockNode2 foodNode;
        public GTextField label4;
        public GList list;

        public const string URL = "ui://qplaitbvmuf3tadiwc";

        public static EventLockNode CreateInstance()
        {
            return (EventLockNode)UIPackage.CreateObject("CommonUI", "EventLockNode");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);

            this.bgNode = (GComponent)this.GetChildAt(0);
            // Child 1 is skipped and gets no field; the title lives at index 2.
            this.titleLabel = (GTextField)this.GetChildAt(2);
            this.label1 = (GTextField)this.GetChildAt(3);
            this.label2 = (GTextField)this.GetChildAt(4);
            // Index 5 is skipped as well, so label3 comes from child 6 and every later field sits
            // one or two places past its field order.
            this.label3 = (GTextField)this.GetChildAt(6);
            this.foodNode = (FoodUnlockNode2)this.GetChildAt(7);
            this.label4 = (GTextField)this.GetChildAt(8);
            this.list = (GList)this.GetChildAt(9);
        }
    }
}
