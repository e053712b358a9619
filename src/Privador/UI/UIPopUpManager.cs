using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Privador.UI
{
    /// <summary>
    /// Shows the one popup (this object): messageText with the yesButton and noButton, or a timed
    /// message without buttons. Both buttons close the popup first, then run their action.
    /// </summary>
    public class UIPopUpManager : MonoBehaviour
    {
        private static UIPopUpManager _instance;
        public static UIPopUpManager Instance
        {
            // The popup may sit hidden, not yet woken.
            get { return UIUtil.FindUI(ref _instance); }
        }

        public Text messageText;
        public Button yesButton;
        public Button noButton;

        private UnityAction _yesAction;
        private UnityAction _noAction;

        // Runs when the popup first opens, before any button can be pressed.
        void Awake()
        {
            yesButton.onClick.AddListener(() => Answer(_yesAction));
            noButton.onClick.AddListener(() => Answer(_noAction));
        }

        public bool IsAnyPopupActive
        {
            get { return gameObject.activeInHierarchy; }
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
            StartCoroutine(CloseAfter(seconds));
        }

        private void Open(string message, bool withButtons)
        {
            StopAllCoroutines();
            Debug.Log("Popup: " + message);
            messageText.text = message;
            yesButton.gameObject.SetActive(withButtons);
            noButton.gameObject.SetActive(withButtons);
            gameObject.SetActive(true);
        }

        private void Answer(UnityAction action)
        {
            gameObject.SetActive(false);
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
            gameObject.SetActive(false);
        }
    }
}
