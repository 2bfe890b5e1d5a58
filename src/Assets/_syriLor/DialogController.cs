using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets._syriLor
{
    /// <summary>
    /// Shows dialogs from its list of prefabs on the canvas. A tutorial dialog shows only the first
    /// time; the save game remembers it.
    /// </summary>
    public class DialogController : MonoBehaviour
    {
        public static DialogController Instance { get; private set; }

        public List<DialogBehaviour> Dialogs = new List<DialogBehaviour>();

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public DialogBehaviour Show(DialogEnum dialog, Action<int> onClose)
        {
            return Show(dialog, onClose, null, false);
        }

        /// <summary>
        /// The dialog goes under parent, or the canvas when parent is null. A tutorial dialog
        /// already shown is not shown again: onClose is called at once and null is returned.
        /// </summary>
        public DialogBehaviour Show(DialogEnum dialog, Action<int> onClose, Transform parent, bool isTutorial)
        {
            if (isTutorial)
            {
                var shown = GameManager.Instance.SaveGame.ShownDialogs;
                if (shown.Contains(dialog))
                {
                    if (onClose != null)
                    {
                        onClose(0);
                    }
                    return null;
                }
                shown.Add(dialog);
                SaveLoadManager.Save();
            }

            DialogBehaviour prefab = Dialogs.Find(d => d != null && d.Dialog == dialog);
            if (prefab == null)
            {
                Debug.LogError("No dialog prefab for " + dialog);
                return null;
            }
            if (parent == null)
            {
                GameObject canvas = GameObject.FindGameObjectWithTag("Canvas");
                parent = canvas != null ? canvas.transform : transform;
            }
            DialogBehaviour instance = Instantiate(prefab);
            instance.transform.SetParent(parent);
            instance.transform.localScale = Vector3.one;
            instance.Init(onClose);
            instance.gameObject.SetActive(true);
            return instance;
        }
    }
}
