/*
 * Highlights the Object-status food with the highest id and plays a move animation toward the
 * table's start node, guiding the player to drag that food there.
 */
using FairyGUI;
using UnityEngine;

public class Guide3GuideStep4 : NPCGuideStep
{
    public Guide3GuideStep4()
    {
    }

    public override void StepProcess()
    {
        base.StepProcess();
        EducationUI.EducationNode node = EducationUI.EducationNode.Instance;
        Food food = null;
        int currentMaxId = 0;
        Unit[] units = node.unitMgr.foods;

        // This is the same highest-id scan as in Guide2Trigger's check; the food it finds serves
        // as target, area and background.
        foreach (Food f in units)
        {
            if (f.foodData.id > currentMaxId && f.foodStatus == FoodStatus.Object)
            {
                food = f;
                currentMaxId = f.foodData.id;
            }
        }

        GComponent foodNode = food.node;
        SetGestures(foodNode, foodNode, foodNode);
        SetGesturesMoveAnimation(node.tableNode.startNode);
    }
}
