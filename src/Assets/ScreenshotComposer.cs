using System;
using System.IO;
using UnityEngine;

namespace Assets
{
    /// <summary>
    /// Takes screen captures into numbered slots and writes them side by side as one PNG, the
    /// image the game-over screen shares. Nothing is rendered headless, so a capture reads the
    /// blank screen.
    /// </summary>
    public class ScreenshotComposer : MonoBehaviour
    {
        [Tooltip("How many captures the composed image holds side by side")]
        public int Slots = 1;

        private Texture2D[] _captures = new Texture2D[0];

        public void AddScreenshot(int index)
        {
            if (index >= _captures.Length)
                Array.Resize(ref _captures, Mathf.Max(index + 1, Slots));

            var capture = new Texture2D(Screen.width, Screen.height);
            capture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            capture.Apply();
            _captures[index] = capture;
        }

        /// <summary>
        /// Slot s fills the columns from s times the screen width; an empty slot stays blank.
        /// </summary>
        public void SaveComposedImage(string path)
        {
            int slots = Mathf.Max(Slots, _captures.Length);
            int width = Screen.width;
            int height = Screen.height;
            var composed = new Texture2D(width * slots, height);
            var pixels = composed.GetPixels32();

            for (int s = 0; s < _captures.Length; s++)
            {
                if (_captures[s] == null)
                    continue;

                var source = _captures[s].GetPixels32();
                int rowLength = Mathf.Min(_captures[s].width, width);
                for (int y = 0; y < Mathf.Min(_captures[s].height, height); y++)
                    Array.Copy(source, y * _captures[s].width, pixels, y * width * slots + s * width, rowLength);
            }

            composed.SetPixels32(pixels);
            composed.Apply();
            File.WriteAllBytes(path, composed.EncodeToPNG());
        }
    }
}
