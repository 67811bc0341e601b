/*
 * Progress bar for PropUI that binds child 0 and child 2 as images once the base bar has parsed
 * its XML, leaving child 1 unbound.
 */
using FairyGUI;

namespace PropUI
{
    public class ActionBarNode : GProgressBar
    {
		public GImage bg;
		public GImage cutLine;
		public const string URL = "ui://4f2p2pe0rj3j2";

		public static ActionBarNode CreateInstance()
		{
			return (ActionBarNode)UIPackage.CreateObject("PropUI", "ActionBarNode");
		}
		
		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);
			
			bg = (GImage)GetChildAt(0);
			cutLine = (GImage)GetChildAt(2);
		}
	}
}
