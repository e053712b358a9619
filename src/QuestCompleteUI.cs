using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a finished quest's description for a while, and logs it. The panel is the panel field,
/// else this object; the description goes to questText, else the panel's first Text.
/// </summary>
public class QuestCompleteUI : MonoBehaviour
{
    private static QuestCompleteUI _instance;
    public static QuestCompleteUI Instace
    {
        get
        {
            // A hidden panel has not woken yet.
            if (_instance == null)
                _instance = UIUtil.FindUI<QuestCompleteUI>();
            return _instance;
        }
    }

    public GameObject panel;
    public Text questText;

    private bool _isSetUp;

    void Awake()
    {
        _instance = this;
        SetUp();
    }

    public void ShowQuestComplete(float duration, string description)
    {
        SetUp();
        Debug.Log("Quest Complete: " + description);
        if (questText != null)
            questText.text = description;
        panel.SetActive(true);
        StopAllCoroutines();
        if (gameObject.activeInHierarchy)
            StartCoroutine(Hide(duration));
    }

    private void SetUp()
    {
        if (_isSetUp)
            return;
        _isSetUp = true;
        if (panel == null)
            panel = gameObject;
        if (questText == null)
            questText = panel.GetComponentInChildren<Text>(true);
        if (panel != gameObject)
            panel.SetActive(false);
    }

    private IEnumerator Hide(float duration)
    {
        yield return new WaitForSeconds(duration);
        panel.SetActive(false);
    }
}
