/*
 * Base class for a menu screen shown and hidden by UIScreenManager. Awake routes every child
 * Button and Toggle, active or not, into the virtual OnClick and OnValueChange handlers that
 * subclasses override, and it makes sure an Animator and a CanvasGroup are present. The Animator's
 * IsOpen bool drives opening and closing. Update ties input to the animator state and deactivates
 * the GameObject once a close animation has begun, which is how screens closed by the manager
 * disappear.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace  Privador.UI
{
    public abstract class UIScreen : MonoBehaviour
    {
        /// <summary>
        /// Unity Inspector
        /// Set the ID of screen for correct navigation eg UIEnums.UIScreenID.MainMenu
        /// </summary>
        public UIEnums.UIScreenID screenID = UIEnums.UIScreenID.NONE;
        [Header("Set if  you need animations for this screen while opening and closing")]
        public bool requireAnimations = true;
        [Header("Set this if it can go to previous screen on hitting ESCAPE")]
        public bool canGoBack = true;
        /// <summary>
        /// Link to animator component of a UIScreen
        /// </summary>
        [HideInInspector]
        public Animator animator;

        [HideInInspector]
        public CanvasGroup canvasGroup;
        
        /// <summary>
        /// Register for the callback when user hits the escape while this UIScreen is active onEscape;
        /// </summary>
        public UnityAction onEscape;
        protected string title;

        public virtual void Awake()
        {
            // Passing true includes inactive children, so buttons on hidden panels are wired too;
            // the local copies keep each listener bound to its own control.
            Button[] buttons = GetComponentsInChildren<Button>(true);
            foreach (Button button in buttons)
            {
                Button local = button;
                button.onClick.AddListener(() => OnClick(local));
            }
            Toggle[] toggles = GetComponentsInChildren<Toggle>(true);
            foreach (Toggle toggle in toggles)
            {
                Toggle local = toggle;
                toggle.onValueChanged.AddListener(
                (value) => OnValueChange(value, local));
            }
            
            animator = GetComponent<Animator>();
            // With animations required and no Animator present, one is added with a controller
            // loaded from Resources; with animations off, an existing Animator is destroyed.
            if (requireAnimations)
            {
                if (animator == null)
                {
                    animator = gameObject.AddComponent<Animator>();
                    RuntimeAnimatorController runtime = (RuntimeAnimatorController)Resources.Load("Animations/DefaultUIScreenAnimator");
                    animator.runtimeAnimatorController = runtime;
                }
            }
            else
            {
                if (animator != null)
                {
                    Destroy(animator);
                }
            }
            canvasGroup = GetComponent<CanvasGroup>();
            if (canvasGroup == null)
            {
                canvasGroup = gameObject.AddComponent<CanvasGroup>();
            }
        }

        /// <summary>
        /// No sound is played when the change happens with no selected UI object.
        /// </summary>
        public virtual void OnValueChange(bool value, Toggle toggle)
        {
            if (EventSystem.current.currentSelectedGameObject == null)
            {
                return;
            }
            SingleTon<AudioManager>.Instance.Play(SingleTon<LevelAudioHolder>.Instance.buttonClick, EventSystem.current.currentSelectedGameObject.transform);
        }

        /// <summary>
        /// Subclasses call this first; a button named Back steps back through UIScreenManager's
        /// history.
        /// </summary>
        public virtual void OnClick(Button button)
        {
            SingleTon<AudioManager>.Instance.Play(SingleTon<LevelAudioHolder>.Instance.buttonClick, button.gameObject.transform);
            if (button.GetComponent<CoolDownButton>() != null)
            {
                button.GetComponent<CoolDownButton>().StartCoolDown();
            }
            switch (button.name)
            {
                case "Back":
                    UIScreenManager.Instance.GoBack();
                     break;
            }
        }

        /// <summary>
        /// This flag is used  by the animator to play various opening / closing animations
        /// </summary>
        public bool IsOpen
        {
            // Both accessors use the animator directly, so the screen must have one whose
            // controller defines an IsOpen bool.
            get
            {
                return animator.GetBool("IsOpen");
            }
            set
            {
                animator.SetBool("IsOpen", value);
            }
        }

        public virtual void Update()
        {
            if (animator != null)
            {
                // Input is enabled only while the animator is in the state named Open; during
                // opening, closing or any other state the CanvasGroup is neither interactable nor
                // blocks raycasts.
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("Open"))
                {
                    canvasGroup.interactable = true;
                    canvasGroup.blocksRaycasts = true;
                }
                else
                {
                    canvasGroup.interactable = false;
                    canvasGroup.blocksRaycasts = false;
                }
                if (!IsOpen)
                {
                    if (animator.GetCurrentAnimatorStateInfo(0).IsName("Close"))
                    {
                        // Deactivation waits until the Close state is past 5% of its normalized
                        // time and no transition is running, so the close animation has started
                        // before the object is hidden.
                        if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.05f &&
                        !animator.IsInTransition(0))
                        {
                            gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// checkDisabled is passed as includeInactive; the first child button with that exact
        /// GameObject name is returned, or null when none match.
        /// </summary>
        public Button GetButton(string name, bool checkDisabled)
        {
            Button[] buttons = GetComponentsInChildren<Button>(checkDisabled);
            foreach (Button button in buttons)
            {
                if (button.name == name)
                {
                    return button;
                }
            }
            return null;
        }

        public void SetInteractable(bool val)
        {
            // Skipped when there is no CanvasGroup yet, for example before Awake has run.
            if (canvasGroup)
            {
                canvasGroup.interactable = val;
            }
        }
    }
}
