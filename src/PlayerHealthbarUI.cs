using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Privador.GameConsts.Enums;

/// <summary>
/// One fighter's health bar: the fill (healthFill) shows health out of max health, and the booster
/// part (boosterFill) shows the health booster's points against max health.
/// </summary>
public class PlayerHealthbarUI : MonoBehaviour
{
    public PlayerType playerType;
    public Image healthFill;
    public Image boosterFill;
    public float shakeDuration = 0.2f;
    public float shakeAmount = 5f;

    private Vector3 _basePosition;
    private bool _isShaking;
    private bool _isSetUp;

    void Awake()
    {
        InitOnce();
    }

    void OnDisable()
    {
        StopShake();
    }

    /// <summary>
    /// Full health, at rest.
    /// </summary>
    public void Setup()
    {
        InitOnce();
        StopShake();
        healthFill.fillAmount = 1f;
    }

    public void UpdateHealthBar(int val, int maxHealth)
    {
        healthFill.fillAmount = Mathf.Clamp01((float)val / maxHealth);
    }

    public void StartHealthBarShake()
    {
        if (!_isShaking && gameObject.activeInHierarchy)
            StartCoroutine(Shake());
    }

    /// <summary>
    /// val is the booster's health left, shown against the fighter's max health; value shows or
    /// hides it.
    /// </summary>
    public void EnableHealthBooster(float val, bool value)
    {
        InitOnce();
        boosterFill.fillAmount = Mathf.Clamp01(val / SingleTon<GameManager>.Instance.GetPlayer(playerType).Health.maxHealth);
        boosterFill.gameObject.SetActive(value);
    }

    private void InitOnce()
    {
        if (_isSetUp)
            return;
        _isSetUp = true;
        _basePosition = transform.localPosition;
        boosterFill.gameObject.SetActive(false);
    }

    private IEnumerator Shake()
    {
        _isShaking = true;
        float time = 0f;
        while (time < shakeDuration)
        {
            transform.localPosition = _basePosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0f);
            time += Time.deltaTime;
            yield return null;
        }
        transform.localPosition = _basePosition;
        _isShaking = false;
    }

    private void StopShake()
    {
        if (!_isShaking)
            return;
        StopAllCoroutines();
        transform.localPosition = _basePosition;
        _isShaking = false;
    }
}
