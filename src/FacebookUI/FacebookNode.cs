/*
 * Builds the FacebookUI package item FacebookNode as a typed component. When FairyGUI constructs
 * it from XML, its first controller and its twelve children are cached in named fields. Those
 * fields stay null until ConstructFromXML has run.
 */
namespace FacebookUI
{
    using FairyGUI;
    using FairyGUI.Utils;
    
    public class FacebookNode : GComponent
    {
        public Controller loginStatus;
        public GImage titleNode;
        public GTextField titleLabel;
        public GImage bg1;
        public GTextField descLabel;
        public GTextField allDishesRaisedLabel;
        public GTextField coutLabel;
        public GGroup allDishesRaisedGroup;
        public GButton loginBtn;
        public GTextField tipsLabel;
        public GButton updateBtn;
        public GButton likeBtn;
        public GGroup buttonGroup;
        public const string URL = "ui://03iy8gtlzgq01";
        
        public static FacebookNode CreateInstance()
        {
            // CreateObject builds the item named FacebookNode. The cast works only if
            // FacebookUIBinder.BindAll has mapped URL to this class before creation; otherwise a
            // plain GComponent comes back and the cast throws.
            return ((FacebookNode)(UIPackage.CreateObject("FacebookUI", "FacebookNode")));
        }
        
        public override void ConstructFromXML(XML xml)
        {
            // The base call has to come first because it creates the children and controllers that
            // the index lookups below read.
            base.ConstructFromXML(xml);
            this.loginStatus = this.GetControllerAt(0);
            // The indices follow the child order stored in the package. If children are reordered
            // or removed there, these casts throw or pick up the wrong object.
            this.titleNode = ((GImage)(this.GetChildAt(0)));
            this.titleLabel = ((GTextField)(this.GetChildAt(1)));
            this.bg1 = ((GImage)(this.GetChildAt(2)));
            this.descLabel = ((GTextField)(this.GetChildAt(3)));
            this.allDishesRaisedLabel = ((GTextField)(this.GetChildAt(4)));
            this.coutLabel = ((GTextField)(this.GetChildAt(5)));
            this.allDishesRaisedGroup = ((GGroup)(this.GetChildAt(6)));
            this.loginBtn = ((GButton)(this.GetChildAt(7)));
            this.tipsLabel = ((GTextField)(this.GetChildAt(8)));
            this.updateBtn = ((GButton)(this.GetChildAt(9)));
            this.likeBtn = ((GButton)(this.GetChildAt(10)));
            this.buttonGroup = ((GGroup)(this.GetChildAt(11)));
        }
    }
}
