/*
 * Dialogue step that opens the first guide by hiding the speed and shop buttons, the handbook and
 * world map buttons, the three gastronome lists and the right button list; Guide1GuideStep9 shows
 * them again.
 */
using FairyGUI;
using GameLib.NotificationCenter;
using UnityEngine;
using DG.Tweening;

public class Guide1GuideStep1 : NPCDialogueStep
{
	public Guide1GuideStep1() : base()
	{
	}
	public override void Start()
	{
		base.Start();

		var educationNode =  EducationUI.EducationNode.Instance;
		educationNode.tableNode.speedBtn.visible = false;
		educationNode.tableNode.shopBtn.visible = false;
		educationNode.handbookBtn.visible = false;
		educationNode.worldMapBtn.visible = false;
        educationNode.gastronomeList.visible = false;
        educationNode.gastronomeList1.visible = false;
        educationNode.gastronomeList2.visible = false;
        educationNode.rightBtnList.visible = false;
	}
}
