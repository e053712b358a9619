using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps its button from being pressed again for coolDownTime seconds (unscaled time) after a press.
/// </summary>
public class CoolDownButton : MonoBehaviour
{
    public float coolDownTime = 0.5f;

    private bool _isCoolingDown;

    public void StartCoolDown()
    {
        if (!_isCoolingDown && gameObject.activeInHierarchy)
            StartCoroutine(CoolDown());
    }

    void OnDisable()
    {
        // A hidden button would otherwise stay locked.
        if (_isCoolingDown)
        {
            GetComponent<Button>().interactable = true;
            _isCoolingDown = false;
        }
    }

    private IEnumerator CoolDown()
    {
        _isCoolingDown = true;
        Button button = GetComponent<Button>();
        button.interactable = false;
        float time = 0f;
        while (time < coolDownTime)
        {
            time += Time.unscaledDeltaTime;
            yield return null;
        }
        button.interactable = true;
        _isCoolingDown = false;
    }
}
