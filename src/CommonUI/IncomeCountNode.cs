/*
 * A pooled floating label for a gain or a cost. Reload shows the product's icon and a "+" or "-"
 * count, waits, rises 80 units in 0.5 s, fades out in 0.3 s, and then sets isDone. Stop detaches
 * the label and returns it to objectPool. Alpha is restored and earlier tweens are stopped, so a
 * reused label starts from full view.
 */
using FairyGUI;
using DG.Tweening;

namespace CommonUI
{
    public class IncomeCountNode : GComponent
    {
        const float moveY = 80f;

        public IObjectPool objectPool;
        public bool isAdd = true;
        public bool isDone = false;
        #region GCOM属性
        public GLoader icon;
        public GTextField countLabel;
        public const string URL = "ui://qplaitbvnge3tah7";
        #endregion
        public IncomeCountNode() : base()
        {
        }

        public void Reload(ObjectKeyCount product, int index, float scale, int braleroId)
        {
            isDone = false;
            alpha = 1;
            this.SetScale(scale, scale);
            icon.url = product.ObjectConfig.FullUrl;
            countLabel.text = (isAdd ? "+" : "-") + ObjectConvert.toMPString(product.Count);

            // stopOthers is true: tweens left from the label's last use are killed first.
            var sequence = FairyGUIAction.CreateSequence(this, true);
            // The index staggers labels shown together: the third (index 2) waits 0.2 s.
            sequence.AppendInterval(index * 0.1f);
            // The target is read from y when Reload runs, so the label rises 80 units from
            // wherever it stands then.
            sequence.Append(this.DoTweenMoveY(y - moveY, 0.5f, true));
            sequence.Append(this.DoTweenFade(0f, 0.3f, true)).OnComplete(() =>
            {
                isDone = true;
            });
        }

        public void Stop()
        {
            if (parent != null)
            {
                parent.RemoveChild(this);
            }
            objectPool.ReturnToPool(this);
        }

        public static IncomeCountNode CreateInstance()
        {
            return (IncomeCountNode)UIPackage.CreateObject("CommonUI", "IncomeCountNode");
        }

        public override void ConstructFromXML(FairyGUI.Utils.XML xml)
        {
            base.ConstructFromXML(xml);
            icon = (GLoader)GetChildAt(0);
            countLabel = (GTextField)GetChildAt(1);
        }
    }
}
