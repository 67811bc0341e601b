/*
 * Same four-text layout as SpeedUpPropNode1, two labels at children 0 and 1 and two counts at 2
 * and 3. It is created from its own package item.
 */
namespace CommonUI
{
    using FairyGUI;
    using FairyGUI.Utils;

    public class SpeedUpPropNode2 : GComponent
    {
        public GTextField speedLabel1;
        public GTextField speedLabel2;
        public GTextField speedCountLabel1;
        public GTextField speedCountLabel2;

        public const string URL = "ui://qplaitbvs823tah2";

        public static SpeedUpPropNode2 CreateInstance()
        {
            return (SpeedUpPropNode2)UIPackage.CreateObject("CommonUI", "SpeedUpPropNode2");
        }

        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The four casts throw InvalidCastException if any of the first four children is not a
            // GTextField.
            this.speedLabel1 = (GTextField)this.GetChildAt(0);
            this.speedLabel2 = (GTextField)this.GetChildAt(1);
            this.speedCountLabel1 = (GTextField)this.GetChildAt(2);
            this.speedCountLabel2 = (GTextField)this.GetChildAt(3);
        }
    }
}
