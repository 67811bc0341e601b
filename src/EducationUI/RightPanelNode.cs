/*
 * An empty subclass of FairyGUI's GComponent; it adds nothing to the base.
 */
namespace EducationUI
{
	public class RightPanelNode: FairyGUI.GComponent
	{
	}
}
