/*
 * Builds the InterstitialUI item InterstitialNode. During XML construction it caches two
 * controllers, seven children and one transition. Three of those children are typed InterstitialUI
 * nodes: GoldPlateNode, MoneyNode and SpeedUpNode.
 */
namespace InterstitialUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class InterstitialNode : GComponent
    {
        public Controller status;
        public Controller aniStatus;
        public GImage gourmentIcon;
        public GImage bg;
        public GoldPlateNode goldPlateNode;
        public MoneyNode moneyNode;
        public SpeedUpNode speedUpNode;
        public GImage waiterIconNode;
        public GTextField waiterLabel;
        public Transition showAni;
        public const string URL = "ui://68qdzcxgtxbt4";
        
        public static InterstitialNode CreateInstance()
        {
            return ((InterstitialNode)(UIPackage.CreateObject("InterstitialUI", "InterstitialNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            base.ConstructFromXML(xml);
            // Controllers are indexed in package order: 0 is status and 1 is aniStatus.
            this.status = this.GetControllerAt(0);
            this.aniStatus = this.GetControllerAt(1);
            this.gourmentIcon = ((GImage)(this.GetChildAt(0)));
            this.bg = ((GImage)(this.GetChildAt(1)));
            // Children 2 to 4 are cast to custom classes, so InterstitialUIBinder must have mapped
            // all three before this item is built.
            this.goldPlateNode = ((GoldPlateNode)(this.GetChildAt(2)));
            this.moneyNode = ((MoneyNode)(this.GetChildAt(3)));
            this.speedUpNode = ((SpeedUpNode)(this.GetChildAt(4)));
            this.waiterIconNode = ((GImage)(this.GetChildAt(5)));
            this.waiterLabel = ((GTextField)(this.GetChildAt(6)));
            // showAni is only stored here; playing it is left to callers.
            this.showAni = this.GetTransitionAt(0);
        }
    }
}
