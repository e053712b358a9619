/*
 * Finds UIScreen children by screenID and switches between them, keeping a history list for back
 * navigation. GoToScreen closes the current screen, through its animator when it has one, opens
 * the target, and appends both IDs to the history if they are not already present. GoBack moves
 * one step toward the start of that list and removes the screen it left. Escape in Update uses the
 * same path after running the current screen's onEscape callback, and the start screen can be
 * handed in from GameManager when a main-menu scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace Privador.UI
{
    public class UIScreenManager : MonoBehaviour
    {
        /// <summary>
        /// Lets the very first GoToScreen run even when the target equals currentScreen, which
        /// Awake relies on.
        /// </summary>
        bool _isInitialCall;
        private static UIScreenManager _instance = null;
        public static UIScreenManager Instance {
            get { return _instance; }
        }
        public UIEnums.UIScreenID currentScreen = UIEnums.UIScreenID.NONE;
        private List<UIEnums.UIScreenID> _previousScreens = new List<UIEnums.UIScreenID> ();
        public UIEnums.UIScreenID screenToStart = UIEnums.UIScreenID.NONE;
    
        void Awake ()
        {
            _instance = this;
            _isInitialCall = true;
            // A start screen requested on GameManager, such as the store, overrides the Inspector
            // value only when the loaded scene's name contains MainMenu.
            if (Application.loadedLevelName.Contains("MainMenu") && SingleTon<GameManager>.Instance && SingleTon<GameManager>.Instance.screenToStart != UIEnums.UIScreenID.NONE)
            {
                screenToStart = SingleTon<GameManager>.Instance.screenToStart;
            }
            // currentScreen is set to the target before the call, so the first GoToScreen closes
            // and reopens the same screen. IsOpen is set false and, unless the animator is already
            // in Open, back to true, and the ID enters history once.
            if (screenToStart != UIEnums.UIScreenID.NONE)
            {
                currentScreen = screenToStart;
                GoToScreen (screenToStart);
            }

        }

        void Start ()
        {
            if (EventSystem.current == null)
            {
                Debug.LogError ("There is no EeventSystem UI may not function as expected...");
            }
        }

        void Update ()
        {
            if (Input.GetKeyDown (KeyCode.Escape))
            {
                UIScreen current = GetCurrentScreen ();
                if (current.onEscape != null)
                {
                    current.onEscape ();
                }
                // With one history entry or none, Escape only logs and stays on the current
                // screen.
                if (current.canGoBack)
                {
                    if (_previousScreens.Count <= 1)
                    {
                        Debug.Log ("QuitPoopup");
                    }
                    else
                    {
                        GoBack ();
                    }
                }
            }
        }

        public void GoToScreen (UIEnums.UIScreenID screen, bool disableCurrentScreen = true)
        {
            UIScreen currentScreenScript = GetScreen (currentScreen);
            UIScreen newScreen = GetScreen (screen);
            // After the first call, requests for the screen already shown are ignored.
            if (currentScreen == screen && !_isInitialCall)
            {
                return;
            }
            // A missing screen logs an error and leaves the current screen and history unchanged.
            if (currentScreenScript == null)
            {
                Debug.LogError ("[UI Framework] - Could not find the screen : " + currentScreen + " : please make sure the screen exists");
                return;
            }
            if (newScreen == null)
            {
                Debug.LogError ("[UI Framework] - Could not find the screen : " + screen + " : please make sure the screen exists");
                return;
            }
            
            // An animated screen that is not already closing is told to close and is deactivated
            // later by UIScreen.Update. Otherwise it is hidden now; with disableCurrentScreen
            // false, it stays visible and the new screen is moved just after it in sibling order
            // so it draws on top.
            if (currentScreenScript.animator != null && !currentScreenScript.animator.GetCurrentAnimatorStateInfo (0).IsName ("Close"))
            {
                currentScreenScript.IsOpen = false;
            }
            else
            {
                if (disableCurrentScreen)
                {
                    currentScreenScript.gameObject.SetActive (false);
                }
                else
                {
                    newScreen.transform.SetSiblingIndex (currentScreenScript.transform.GetSiblingIndex () + 1);
                }
            }
            currentScreenScript.SetInteractable(false);
            newScreen.gameObject.SetActive (true);
            if (newScreen.animator != null)
            {
                if (!newScreen.animator.GetCurrentAnimatorStateInfo (0).IsName ("Open"))
                {
                    newScreen.IsOpen = true;
                }
                
            }
            newScreen.SetInteractable(true);
            // History keeps first-visit order without duplicates: going MainMenu, Store, Settings,
            // then to Store again leaves the list as MainMenu, Store, Settings.
            if (!_previousScreens.Contains (currentScreen))
            {
                _previousScreens.Add (currentScreen);
            }
            if (!_previousScreens.Contains (screen))
            {
                _previousScreens.Add (screen);
            }
            currentScreen = screen;
            _isInitialCall = false;
            PrivadorPlugin.PrivadorAnalytics.GetInstance ().LogEvent ("Current Screen Visited" + currentScreen.ToString ());
        }

        private UIScreen GetScreen (UIEnums.UIScreenID screenID)
        {
            // Includes inactive children and scans the whole hierarchy on every call; the first
            // screen with a matching ID is returned.
            UIScreen[] screens = GetComponentsInChildren<UIScreen> (true);
            foreach (UIScreen screen in screens)
            {
                if (screen.screenID == screenID)
                {
                    return screen;
                }
            }
            Debug.Log ("Cannot get the screen " + screenID);
            return null;
        }

        public void GoBack ()
        {
            int screenIndex = 0;
            UIEnums.UIScreenID currentScreenID = currentScreen;
            // With one history entry or none, or none before the current screen, back always
            // leads to MainMenu.
            if (_previousScreens.Count <= 1 || _previousScreens.IndexOf (currentScreenID) == 0)
            {
                GoToScreen (UIEnums.UIScreenID.MainMenu);
                _previousScreens.Remove (currentScreenID);
                return;
            }
            // Example: with history MainMenu, Store, Settings and Settings current, index 2 - 1 =
            // 1 selects Store, then Settings is removed. A current screen absent from history goes
            // to the last entry.
            if (_previousScreens.Contains (currentScreenID))
            {
                screenIndex = _previousScreens.IndexOf (currentScreenID) - 1;
            }
            else
            {
                screenIndex = _previousScreens.Count - 1;
            }
            GoToScreen (_previousScreens [screenIndex]);
            // Removal comes after GoToScreen, which would otherwise add the current ID back to the
            // list.
            _previousScreens.Remove (currentScreenID);
        }

        public UIScreen GetCurrentScreen ()
        {
            return GetScreen (currentScreen);
        }

        /// <summary>
        /// This method can be used to disable raycasts on a screen 
        /// This is typically useful in cases when we want the screen visible in the backdrop
        /// but we do not to be able to interact with it. Use this in cases where its not 
        /// feasibe to deactivate the screen
        /// </summary>
        public void EnableOrDisableInput(Privador.UI.UIEnums.UIScreenID screen,bool value)
        {
            UIScreen screenRef = GetScreen (screen);
            if(screenRef != null)
            {
                // Only raycast blocking changes here. For screens with an animator,
                // UIScreen.Update sets blocksRaycasts again each frame from the animator state.
                screenRef.canvasGroup.blocksRaycasts = value;
            }
        }
    }
}
