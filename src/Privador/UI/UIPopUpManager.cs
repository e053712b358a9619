using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Privador.UI
{
    /// <summary>
    /// Shows the one popup: a message with Yes and No buttons, or a timed message without buttons.
    /// The popup is the popup field, else this object; its parts are messageText, yesButton and
    /// noButton, else the children named "Message", "Yes" and "No". Both buttons close the popup
    /// first, then run their action.
    /// </summary>
    public class UIPopUpManager : MonoBehaviour
    {
        private static UIPopUpManager _instance;
        public static UIPopUpManager Instance
        {
            get
            {
                // The popup may sit hidden, not yet woken; without any, a bare one (no popup) only
                // logs the messages.
                if (_instance == null)
                    _instance = UIUtil.FindUI<UIPopUpManager>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("UIPopUpManager");
                    go.SetActive(false);
                    _instance = go.AddComponent<UIPopUpManager>();
                    _instance._isSetUp = true;
                    go.SetActive(true);
                }
                return _instance;
            }
        }

        public GameObject popup;
        public Text messageText;
        public Button yesButton;
        public Button noButton;

        private UnityAction _yesAction;
        private UnityAction _noAction;
        private bool _isSetUp;

        void Awake()
        {
            _instance = this;
            SetUp();
        }

        public bool IsAnyPopupActive
        {
            get { return popup != null && popup.activeInHierarchy; }
        }

        public void ShowPopup(string message, UnityAction yes, UnityAction no)
        {
            Open(message, true);
            _yesAction = yes;
            _noAction = no;
        }

        /// <summary>
        /// No only closes the popup.
        /// </summary>
        public void ShowPopup(string message, UnityAction yes)
        {
            ShowPopup(message, yes, null);
        }

        /// <summary>
        /// A message without buttons that closes itself after seconds (unscaled time).
        /// </summary>
        public void ShowPopup(string message, float seconds)
        {
            Open(message, false);
            if (popup != null && gameObject.activeInHierarchy)
                StartCoroutine(CloseAfter(seconds));
        }

        private void SetUp()
        {
            if (_isSetUp)
                return;
            _isSetUp = true;
            if (popup == null)
                popup = gameObject;
            if (messageText == null)
                messageText = GetPart<Text>("Message");
            if (yesButton == null)
                yesButton = GetPart<Button>("Yes");
            if (noButton == null)
                noButton = GetPart<Button>("No");
            if (yesButton != null)
                yesButton.onClick.AddListener(OnYes);
            if (noButton != null)
                noButton.onClick.AddListener(OnNo);
            if (popup != gameObject)
                popup.SetActive(false);
        }

        private T GetPart<T>(string name) where T : Component
        {
            GameObject part = GlobalHelper.FindChildGameObject(popup.transform, name, true);
            return part != null ? part.GetComponent<T>() : null;
        }

        private void Open(string message, bool withButtons)
        {
            SetUp();
            StopAllCoroutines();
            _yesAction = null;
            _noAction = null;
            Debug.Log("Popup: " + message);
            if (popup == null)
                return;
            if (messageText != null)
                messageText.text = message;
            if (yesButton != null)
                yesButton.gameObject.SetActive(withButtons);
            if (noButton != null)
                noButton.gameObject.SetActive(withButtons);
            popup.SetActive(true);
        }

        private void Close()
        {
            if (popup != null)
                popup.SetActive(false);
        }

        private void OnYes()
        {
            UnityAction action = _yesAction;
            _yesAction = null;
            _noAction = null;
            Close();
            if (action != null)
                action();
        }

        private void OnNo()
        {
            UnityAction action = _noAction;
            _yesAction = null;
            _noAction = null;
            Close();
            if (action != null)
                action();
        }

        private IEnumerator CloseAfter(float seconds)
        {
            float time = 0f;
            while (time < seconds)
            {
                time += Time.unscaledDeltaTime;
                yield return null;
            }
            Close();
        }
    }
}
