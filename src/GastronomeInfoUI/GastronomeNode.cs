/*
 * Builds the GastronomeNode package item and, during XML construction, caches its first controller
 * and its nine children. These include labels, a group, an ads button, a reward icon component and
 * a get button. GastronomeMainNode embeds one of these as its mainNode.
 */
namespace GastronomeInfoUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class GastronomeNode : GComponent
    {
        public Controller status;
        public GLabel titleNode;
        public GImage bg1;
        public GTextField descLabel;
        public GButton adsBtn;
        public GTextField allDishesRaisedLabel;
        public GTextField allDishesRaisedCountLabel;
        public GGroup allDishersRaisedGroup;
        public GComponent rewardIconNode;
        public GButton getBtn;
        public const string URL = "ui://53tvk1qqpvl93";
        
        public static GastronomeNode CreateInstance()
        {
            // The cast to GastronomeNode only succeeds after GastronomeInfoUIBinder.BindAll has
            // registered URL.
            return ((GastronomeNode)(UIPackage.CreateObject("GastronomeInfoUI", "GastronomeNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Controller 0 is kept as status. Children are read by fixed index, so the package's
            // child order must stay as listed here.
            this.status = this.GetControllerAt(0);
            this.titleNode = ((GLabel)(this.GetChildAt(0)));
            this.bg1 = ((GImage)(this.GetChildAt(1)));
            this.descLabel = ((GTextField)(this.GetChildAt(2)));
            this.adsBtn = ((GButton)(this.GetChildAt(3)));
            this.allDishesRaisedLabel = ((GTextField)(this.GetChildAt(4)));
            this.allDishesRaisedCountLabel = ((GTextField)(this.GetChildAt(5)));
            // The field name allDishersRaisedGroup is kept exactly as spelled, since other code
            // may refer to it by that name.
            this.allDishersRaisedGroup = ((GGroup)(this.GetChildAt(6)));
            this.rewardIconNode = ((GComponent)(this.GetChildAt(7)));
            this.getBtn = ((GButton)(this.GetChildAt(8)));
        }
    }
}
