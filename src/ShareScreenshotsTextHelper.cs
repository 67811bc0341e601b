/*
 * Static entry point for screenshots. Each call adds a fresh ShareScreenshotsBehaviour to Global's
 * GameObject and starts a capture with it; when there is no GameObject, it returns without calling
 * the callback.
 */
using System;
using FairyGUI;
using UnityEngine;
using UnityEngine.Scripting;

public class ShareScreenshotsTextHelper
{
    public static void Screenshots(GObject dObject, Action<Texture2D> callback)
    {
        ShareScreenshotsBehaviour item = GetOrCreateItem();
        if (item == null)
            return;

        item.screenshots(dObject, callback);
    }

    private static ShareScreenshotsBehaviour GetOrCreateItem()
    {
        GameObject pool = Global.Instance.gameObject;
        if (pool == null)
        {
            return null;
        }

        // A new component per call keeps concurrent captures from sharing the target and callback
        // fields.
        var item = pool.AddComponent<ShareScreenshotsBehaviour>();

        return item;
    }
}
