// Stand-in for VoxelBusters native plugins (VoxelBusters.NativePlugins): native dialogs and toasts, printed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eToastMessageLength
    {
        SHORT,
        LONG
    }

    /// <summary>
    /// A dialog prints as one line and stays open until the host answers it with Answer(label);
    /// several open dialogs are answered in the order they were shown. A toast prints.
    /// </summary>
    public class NativeUI
    {
        private class Dialog
        {
            public string Title;
            public string[] Buttons;
            public Action<string> Callback;
        }

        private readonly List<Dialog> _open = new List<Dialog>();

        public void ShowAlertDialogWithSingleButton(string title, string message, string button, Action<string> onCompletion)
        {
            Show(title, message, new[] { button }, onCompletion);
        }

        public void ShowAlertDialogWithMultipleButtons(string title, string message, string[] buttons, Action<string> onCompletion)
        {
            Show(title, message, buttons ?? new string[0], onCompletion);
        }

        private void Show(string title, string message, string[] buttons, Action<string> onCompletion)
        {
            _open.Add(new Dialog { Title = title, Buttons = buttons, Callback = onCompletion });
            Debug.Log("[Dialog] " + title + ": " + message + " [" + string.Join("] [", buttons) + "]");
        }

        /// <summary>
        /// Host hook (the Player's `answer LABEL`): presses the button with that label (compared
        /// ignoring case) on the first open dialog, closes it and calls its callback with the button's
        /// label. Returns false when no dialog is open or it has no such button (it then stays open).
        /// </summary>
        public bool Answer(string label)
        {
            if (_open.Count == 0)
            {
                Debug.Log("[Dialog] no dialog is open");
                return false;
            }
            var dialog = _open[0];
            string pressed = null;
            foreach (var b in dialog.Buttons)
            {
                if (string.Equals(b, label, StringComparison.OrdinalIgnoreCase))
                {
                    pressed = b;
                    break;
                }
            }
            if (pressed == null)
            {
                Debug.Log("[Dialog] " + dialog.Title + " has no button " + label + " [" + string.Join("] [", dialog.Buttons) + "]");
                return false;
            }
            _open.RemoveAt(0);
            if (dialog.Callback != null) dialog.Callback(pressed);
            return true;
        }

        public void ShowToast(string message, eToastMessageLength length)
        {
            Debug.Log("[Toast] " + message);
        }

        /// <summary>Where an iPad popover would point; nothing to do here.</summary>
        public void SetPopoverPointAtLastTouchPosition()
        {
        }
    }
}
