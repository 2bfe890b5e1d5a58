using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets._syriLor
{
    /// <summary>
    /// The root of a dialog prefab. Each of CloseButtons closes the dialog with its index as the
    /// result; Close() uses Result.
    /// </summary>
    public class DialogBehaviour : MonoBehaviour
    {
        public DialogEnum Dialog;
        public int Result;
        public Button[] CloseButtons;

        private Action<int> _onClose;
        public bool IsClosed { get; private set; }

        void Awake()
        {
            if (CloseButtons == null)
            {
                return;
            }
            for (int i = 0; i < CloseButtons.Length; i++)
            {
                int result = i;
                if (CloseButtons[i] != null)
                {
                    CloseButtons[i].onClick.AddListener(() => Close(result));
                }
            }
        }

        public void Init(Action<int> onClose)
        {
            _onClose = onClose;
            IsClosed = false;
        }

        public void Close()
        {
            Close(Result);
        }

        /// <summary>
        /// Removes the dialog and calls its onClose once.
        /// </summary>
        public void Close(int result)
        {
            if (IsClosed)
            {
                return;
            }
            IsClosed = true;
            Result = result;
            gameObject.SetActive(false);
            Destroy(gameObject);
            if (_onClose != null)
            {
                _onClose(result);
            }
        }
    }
}
