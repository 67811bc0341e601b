/*
 * Component class for the TransitionNode package item; once the base has built it from XML, status
 * and bg take its first controller and its first child.
 */
using FairyGUI;

namespace TransitionUI
{
	public class TransitionNode : GComponent
	{
		public Controller status;
		public GLoader bg;
		public const string URL = "ui://tr4n5ui0tn0";

		public static TransitionNode CreateInstance()
		{
			return (TransitionNode)UIPackage.CreateObject("TransitionUI", "TransitionNode");
		}

		public override void ConstructFromXML(FairyGUI.Utils.XML xml)
		{
			base.ConstructFromXML(xml);

			status = GetControllerAt(0);
			bg = (GLoader)GetChildAt(0);
		}
	}
}
