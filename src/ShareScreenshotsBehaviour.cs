/*
 * Captures a FairyGUI object into a Texture2D. It puts the object into painting mode so it renders
 * to a render texture, waits one frame, and copies the pixels. It then hands the texture to the
 * callback, which takes ownership, or destroys it when there is none. Finally it leaves painting
 * mode and destroys this component, so each instance serves one capture.
 */
using System;
using System.Collections;
using FairyGUI;
using GameLib;
using UnityEngine;

public class ShareScreenshotsBehaviour : MonoBehaviour
{
    private GObject _Object;
    private Action<Texture2D> _callback;

    public ShareScreenshotsBehaviour()
    {
    }

    public void screenshots(GObject dObject, Action<Texture2D> callback)
    {
        _Object = dObject;
        _callback = callback;
        // Started by name so that the StopCoroutine call by the same name matches.
        StartCoroutine(nameof(startScreenshots));
    }

    private IEnumerator startScreenshots()
    {
        DisplayObject dObject = _Object.displayObject;
        // The same value is passed to LeavePaintingMode at the end, restoring the object's normal
        // rendering.
        dObject.EnterPaintingMode(1025, null);

        // 等1帧，以便3D场景渲染到texture
        yield return 0;

        // 把指定范围的texture从GPU内存中复制到内存中的另一个Texture
        RenderTexture tex = (RenderTexture) dObject.paintingGraphics.texture.nativeTexture;
        int width = tex.width;
        int height = tex.height;

        // Create a new texture with the width and height of the selected area
        var texture2D = new Texture2D(width, height, TextureFormat.ARGB32, false);
        // Read screen contents into the texture
        RenderTexture.active = tex;
        texture2D.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texture2D.Apply();
        texture2D.ReadPixels(new Rect(0, 0, dObject.width, dObject.height), 0, 0);

        // When a callback is given, it owns the texture and must destroy it, as MergeFoodMainNode
        // does.
        if (_callback != null)
        {
            _callback(texture2D);
        }
        else
        {
            Destroy(texture2D);
            texture2D = null;
        }

        dObject.LeavePaintingMode(1025);
        StopCoroutine(nameof(startScreenshots));
        // Removes this component from its GameObject once the capture is done.
        Destroy(this);
    }

    private void OnDestroy()
    {
        Debug.Log("ShareScreenshotsBehaviour 释放了");
    }
}
