/*
 * Test helper that, on the C key, captures a screenshot into a composer and, on the V key, saves
 * the composed image as "test.png". Both actions run as coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    public class TestScreenshotComposer : MonoBehaviour
    {
        public ScreenshotComposer Composer;
        // Use this for initialization
        void Start()
        {

        }

        public IEnumerator capture()
        {
            // Waiting for the end of the frame lets rendering finish before the capture reads the
            // screen.
            yield return new WaitForEndOfFrame();
            Composer.AddScreenshot(0);
        }

        public IEnumerator save()
        {
            yield return new WaitForEndOfFrame();
            // The relative file name is resolved by the composer.
            Composer.SaveComposedImage("test.png");
        }

        // Update is called once per frame
        public void Update()
        {
            if (Input.GetKeyDown(KeyCode.C))
            {
                StartCoroutine(capture());
            }
            if (Input.GetKeyDown(KeyCode.V))
            {
                StartCoroutine(save());
            }
        }

    }
}
