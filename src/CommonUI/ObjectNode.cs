/*
 * Pooled carrier for one item icon: a GLoader whose url LocusAnimationNode sets from
 * objectData.FullUrl, plus the config it came from, which LocusAnimationNode reads again when the
 * flight ends.
 */
using FairyGUI;

namespace CommonUI
{
    public class ObjectNode : GComponent
    {
        public ObjectConfig objectData { get; set; }
        #region GCOM属性
        public GLoader node;
        public const string URL = "ui://qplaitbvnge3tahb";
        #endregion
        public ObjectNode() : base()
        {
        }

        public override void ConstructFromResource()
        {
            base.ConstructFromResource();
            #region 变量空间
            #endregion
            #region 变量初始化
            Awake();
            #endregion
        }
        public override void Dispose()
        {
            OnDestroy();
            base.Dispose();
        }
        void Awake()
        {
        }
        void OnDestroy()
        {
        }

        public static ObjectNode CreateInstance()
        {
            return (ObjectNode)UIPackage.CreateObject("CommonUI", "ObjectNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            // The loader is bound by child index 0, so the package layout must keep it first.
            node = (GLoader)GetChildAt(0);
        }
    }
}
