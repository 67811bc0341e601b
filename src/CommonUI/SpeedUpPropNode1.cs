/*
 * Speed-up item display with four text fields at children 0 through 3: two labels followed by two
 * count texts. Each is bound by index after the base construction.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class SpeedUpPropNode1 : GComponent
    {
        public GTextField speedLabel1;
        public GTextField speedLabel2;
        public GTextField speedCountLabel1;
        public GTextField speedCountLabel2;

        public const string URL = "ui://qplaitbvs823tah1";

        public static SpeedUpPropNode1 CreateInstance()
        {
            return (SpeedUpPropNode1)UIPackage.CreateObject("CommonUI", "SpeedUpPropNode1");
        }

        public override void ConstructFromXML(XML xml)
        {
            // GetChildAt has nothing to return until this base call has built the children.
            base.ConstructFromXML(xml);

            this.speedLabel1 = (GTextField)this.GetChildAt(0);
            this.speedLabel2 = (GTextField)this.GetChildAt(1);
            // Counts start at index 2, so speedCountLabel1 pairs with speedLabel1 by position.
            this.speedCountLabel1 = (GTextField)this.GetChildAt(2);
            this.speedCountLabel2 = (GTextField)this.GetChildAt(3);
        }
    }
}
