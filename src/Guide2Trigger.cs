/*
 * Guide trigger that re-checks itself when the Guide2 check notification is posted, registered
 * with this instance as the key. It fires when at least one food unit in Object status exists and
 * the main data's food circle count check passes.
 */
using GameLib.NotificationCenter;

public class Guide2Trigger : GuideTrigger
{
    public Guide2Trigger()
    {
        NotificationCenter.Default.Register("Guide2CheckNotification", this, triggerEvent);
    }

    private void triggerEvent(NotificationMessage msg)
    {
        CheckCanOperation();
    }

    protected override void ClearNotification()
    {
        NotificationCenter.Default.RemoveRegister("Guide2CheckNotification", this, triggerEvent);
    }

    protected override void CheckTrigger()
    {
        Triggered = false;

        EducationUI.EducationNode node = EducationUI.EducationNode.Instance;
        Food food = null;
        int currentMaxId = 0;
        Unit[] units = node.unitMgr.foods;
        // Finds the Object-status food with the highest data id; because the search starts at 0,
        // foods with id 0 or below never match. Only whether a food was found matters here.
        foreach(Food f in units)
        {
            if(f.foodData.id > currentMaxId && f.foodStatus == FoodStatus.Object)
            {
                food = f;
                currentMaxId = f.foodData.id;
            }
        }
        if (food == null)
        {
            return;
        }
        if (node.mainData.checkFoodCircleCount() == false)
        {
            return;
        }

        Triggered = true;
    }
}
