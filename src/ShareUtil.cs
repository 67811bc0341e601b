/*
 * Sends the title, the text and either a link or a PNG-encoded image to ShareSDK.Share; for
 * ShareImage, the texture has to be non-null and readable for EncodeToPNG.
 */
using cn.sharesdk.unity3d;
using UnityEngine;

namespace GameLib
{
    // The native share sheet, through ShareSDK.
    public static class ShareUtil
    {
        public static void ShareText(string title, string message, string url)
        {
            ShareSDK.Share(new ShareContent { title = title, text = message, url = url });
        }

        public static void ShareImage(string title, string message, Texture2D image)
        {
            ShareSDK.Share(new ShareContent { title = title, text = message, image = image.EncodeToPNG() });
        }
    }
}
