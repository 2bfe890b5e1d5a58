/*
 * Loads a scene in the background behind a loading panel and holds activation until progress
 * reaches 0.9. It then activates the scene at once, or waits for SwitchOver. Update passes
 * progress to the panel each frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Assets
{
    public class LoadingController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the last instance to wake is the one reachable here.
        /// </summary>
        public static LoadingController Instance;
        private AsyncOperation _async;
        private bool _loading;

        private LoadingPanelBehaviour _panel;
        private bool _switchOnComplete = true;

        private void Awake()
        {
            Instance = this;
        }

        public void Load(string scene, bool showLoadingInstantly = false, bool hideImage = false, bool switchOnComplete = true)
        {
            var canvas = GameObject.FindGameObjectWithTag("Canvas");
            var obj = Object.Instantiate(PrefabList.Instance.LoadingPanel);
            obj.transform.SetParent(canvas.transform);
            _panel = obj.GetComponent<LoadingPanelBehaviour>();
            _panel.Init(showLoadingInstantly, hideImage);

            _switchOnComplete = switchOnComplete;

            _async = SceneManager.LoadSceneAsync(scene);
            _loading = true;
            // With activation off, Unity stops progress at 0.9 instead of 1, which is the value
            // Update and SwitchOver wait for.
            _async.allowSceneActivation = false;
        }

        public void SwitchOver()
        {
            _switchOnComplete = true;

            if (_async != null && _async.progress == 0.9f)
                _async.allowSceneActivation = true;
        }

        private void Update()
        {
            if (!_loading)
                return;

            _panel.SetProgress(_async.progress);
            if (_async.progress != 0.9f)
                return;

            _loading = false;
            // Time scale returns to 1 once loading finishes, whether or not the scene switches
            // now.
            Time.timeScale = 1f;
            if (_switchOnComplete)
                _async.allowSceneActivation = true;
        }
    }
}
