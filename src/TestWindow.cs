/*
 * Bare test popup: it loads the "TestNode" item from the TestUI package, and Dispose unloads that
 * package.
 */
using UnityEngine;
using FairyGUI;
using Spine.Unity;
using Spine;
using TestUI;

public class TestWindow : PopupWindow<TestNode>
{
    private BaseUISource _uiSource;
    public TestWindow() : base()
    {
        this._uiSource = new BaseUISource(true, new string[] { "TestUI" });
        AddUISource(this._uiSource);

        this.PackageName = "TestUI";
        this.ResourceName = "TestNode";
    }

    public override void Dispose()
    {
        this._uiSource.RemovePackage();
        base.Dispose();
    }

    /// <summary>
    /// Only the base setup runs; no events or data are wired.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
    }
}
