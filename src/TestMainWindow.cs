/*
 * Test popup that fills a five-row list inside a clipping container with looping Spine effects,
 * and closes from its back button.
 */
using UnityEngine;
using FairyGUI;
using Spine.Unity;
using Spine;
using TestUI;

public class TestMainWindow : PopupWindow<TestMainNode>
{
    private BaseUISource _uiSource;
    public TestMainWindow() : base()
    {
        this._uiSource = new BaseUISource(true, new string[] { "TestUI" });
        AddUISource(this._uiSource);

        this.PackageName = "TestUI";
        this.ResourceName = "TestMainNode";
    }

    public override void Dispose()
    {
        this._uiSource.RemovePackage();
        base.Dispose();
    }

    protected override void OnInit()
    {
        base.OnInit();
        this.mainNode.clippingNode.list.itemRenderer = this.ListItemRenderer;
        this.mainNode.backButton.onClick.Add(this.CloseBtnEvent);
        this.mainNode.clippingNode.list.numItems = 5;
    }

    private void ListItemRenderer(int index, GObject obj)
    {
        var cellnode = (obj as TestClippingCellNode);
        // Each cell's graph hosts the "eft_ui_273" skeleton at scale 2, faded to 0.7 alpha and
        // looping "ui1".
        var S = SkeletonAnimation_Init.getSkeletonAnimationGGraph("eft_ui_273", 2f, cellnode.graph, false);
        S.Skeleton.A = 0.7f;
        S.setAnimation("ui1", true);
        // Stencil support lets the surrounding clipping node mask the animation.
        S.wrapper.supportStencil = true;
    }
}
