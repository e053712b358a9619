using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a finished quest's description on questText for a while (this panel), and logs it.
/// </summary>
public class QuestCompleteUI : MonoBehaviour
{
    private static QuestCompleteUI _instance;
    public static QuestCompleteUI Instance
    {
        // A hidden panel has not woken yet.
        get { return UIUtil.FindUI(ref _instance); }
    }

    public Text questText;

    public void ShowQuestComplete(float duration, string description)
    {
        Debug.Log("Quest Complete: " + description);
        questText.text = description;
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(Hide(duration));
    }

    private IEnumerator Hide(float duration)
    {
        yield return new WaitForSeconds(duration);
        gameObject.SetActive(false);
    }
}
