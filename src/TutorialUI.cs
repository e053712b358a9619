/*
 * Shows tutorial messages in a banner. Non-empty text enables the background and pops the banner
 * open for two seconds through the animator, flagging GameManager while it shows. Empty text hides
 * the background and starts nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Privador;

public class TutorialUI : MonoBehaviour
{
    public Text tutorialText;
    private Animator _animator;
    private Image _bgImage;

    private static TutorialUI _instance = null;
    public static TutorialUI Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
        _bgImage = GetComponent<Image>();
        if (!tutorialText)
            tutorialText = GetComponentInChildren<Text>();
        _animator = GetComponentInChildren<Animator>();
    }

    public void SetTutorialText(string text, Color color)
    {
        if (tutorialText)
        {
            tutorialText.text = text;
            tutorialText.color = color;
        }
        if (_bgImage)
            _bgImage.enabled = !string.IsNullOrEmpty(text);

        if (_bgImage && _bgImage.enabled)
        {
            // Stops the earlier timer so it cannot close the new message early; the two-second
            // window restarts.
            StopAllCoroutines();
            StartCoroutine("PopMessage", 2.0f);
        }
    }

    IEnumerator PopMessage(float duration)
    {
        if (_animator)
            _animator.SetBool("IsOpen", true);
        SingleTon<GameManager>.Instance.IsTutorialMessageBeingDisplayed = true;
        yield return new WaitForSeconds(duration);
        if (_animator)
            _animator.SetBool("IsOpen", false);
        SingleTon<GameManager>.Instance.IsTutorialMessageBeingDisplayed = false;
    }
}
