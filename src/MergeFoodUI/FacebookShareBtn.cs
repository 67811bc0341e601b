/*
 * Builds the MergeFoodUI item FacebookShareBtn as a FairyGUI button. After the button setup it
 * caches a gem image, a gem label and a reward group.
 */
namespace MergeFoodUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class FacebookShareBtn : GButton
    {
        public GImage gemIcon;
        public GTextField gemLabel;
        public GGroup rewardGroup;
        public const string URL = "ui://i3j9afomlg0v4";
        
        public static FacebookShareBtn CreateInstance()
        {
            return ((FacebookShareBtn)(UIPackage.CreateObject("MergeFoodUI", "FacebookShareBtn")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // The lookups start at child index 4, so children 0 to 3 are not bound here.
            this.gemIcon = ((GImage)(this.GetChildAt(4)));
            this.gemLabel = ((GTextField)(this.GetChildAt(5)));
            this.rewardGroup = ((GGroup)(this.GetChildAt(6)));
        }
    }
}
