using System.Collections;
using UnityEngine;

namespace Assets
{
    /// <summary>
    /// The search's progress over the searched building: one SearchProgressBox lights up per step
    /// until all steps are done. It stays on the target's screen point.
    /// </summary>
    public class SearchProgress : MonoBehaviour
    {
        public Vector3 TargetOffset = new Vector3(0f, 5f, 0f);

        private Transform _target;

        /// <summary>
        /// Shows one box per step, all dark, and lights the next every seconds / steps, so 4 steps
        /// over 12 seconds light at 3, 6, 9 and 12 seconds.
        /// </summary>
        public void StartProgress(Transform target, int steps, float seconds)
        {
            _target = target;
            StopAllCoroutines();

            var boxes = GetComponentsInChildren<SearchProgressBox>(true);
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].gameObject.SetActive(i < steps);
                if (i < steps)
                    boxes[i].SetSprite(false);
            }

            StartCoroutine(Progress(boxes, steps, seconds / steps));
        }

        IEnumerator Progress(SearchProgressBox[] boxes, int steps, float interval)
        {
            for (int i = 0; i < steps && i < boxes.Length; i++)
            {
                yield return new WaitForSeconds(interval);
                boxes[i].SetSprite(true);
            }
        }

        void LateUpdate()
        {
            if (_target == null)
                return;

            transform.position = Camera.main.WorldToScreenPoint(_target.position + TargetOffset);
        }
    }
}
