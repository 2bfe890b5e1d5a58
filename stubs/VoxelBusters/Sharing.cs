// Stand-in for VoxelBusters native plugins (VoxelBusters.NativePlugins): the share sheet, printed.
using System;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eShareResult
    {
        CLOSED
    }

    public class ShareSheet
    {
        public string Text { get; set; }
        public string ImagePath { get; private set; }

        public void AttachImageAtPath(string path)
        {
            ImagePath = path;
        }
    }

    /// <summary>Prints what would be shared and reports the sheet closed.</summary>
    public class Sharing
    {
        public void ShowView(ShareSheet sheet, Action<eShareResult> onCompletion)
        {
            Debug.Log("[Share] text: " + (sheet != null ? sheet.Text : null) + "; image: " + (sheet != null ? sheet.ImagePath : null));
            if (onCompletion != null) onCompletion(eShareResult.CLOSED);
        }
    }
}
