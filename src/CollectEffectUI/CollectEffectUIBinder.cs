/*
 * Binds GemEffectNode, whose only field is the component's first transition, to its
 * CollectEffectUI item; BindAll must run before CreateInstance or the cast there fails.
 */
using FairyGUI;
using FairyGUI.Utils;

namespace CollectEffectUI
{
	public class GemEffectNode: GComponent
	{
		public Transition ani;
		public const string URL = "ui://hv7nq2ycwj3vj";

		public static GemEffectNode CreateInstance()
		{
			return (GemEffectNode)UIPackage.CreateObject("CollectEffectUI", "GemEffectNode");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			ani = GetTransitionAt(0);
		}
	}

	public class CollectEffectUIBinder
	{
		public static void BindAll()
		{
			UIObjectFactory.SetPackageItemExtension(GemEffectNode.URL, typeof(GemEffectNode));
		}
	}
}
