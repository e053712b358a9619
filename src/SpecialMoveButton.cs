/*
 * Turns damage taken by one fighter into a special-move meter. FillSpecialMove is the entry point:
 * it starts FillSpecialMoveMeter, which adds the hit to _damageAcquired and to the meter's fill.
 * When the total reaches _requiredDamage, the human side gets an interactable button with a
 * countdown, and the AI side gets the move handed to its controller. Update counts _timer down
 * while the button is live and calls Reset at zero. Reset clears the meter and recomputes the
 * threshold. ShowInfo pauses play for one-time hints, which are recorded in GameManager so each
 * shows once.
 */
using UnityEngine;
using System.Collections;
using Privador;
using Privador.GameConsts.Enums;
using UnityEngine.UI;

public class SpecialMoveButton : MonoBehaviour {
    public PlayerType playerType;
    public GameObject buttonSetup;
    public Image progressFiller;
    public Button spMoveButton; // specialMove acquire button
    public Text spMoveDisableTimer; // Specialmove acquire button disable text
    public float percentageOfHPrequired = 0.5f;
    public float buttonDisableTime = 5.0f;

    private float _damageAcquired;
    private float _requiredDamage; // acquired damage to fill the progress filler
    private float _timer;
    private bool _displayedSpecialbarInfo = false;
    private GameObject _highLight = null;

    void Start() {
        SetRequiredDamage();
        if (playerType == PlayerType.Player1 && SingleTon<GameManager>.Instance.IsPowerUpEnabled(PowerupFlags.SpecialAttack))
        {
            if (!buttonSetup.activeSelf)
                buttonSetup.SetActive(true);
            ActivateButton(90.0f);
        }
        if (progressFiller)
        _highLight = GlobalHelper.FindChildGameObject(progressFiller.gameObject.transform, "S_HG");
    }

    private void SetRequiredDamage()
    {
        int maxHealth = 0;
        // Player1 and Player2 use their fighter's max health, and any other type falls back to
        // 1000.
        if (playerType == PlayerType.Player1)
            maxHealth = SingleTon<GameManager>.Instance.GetPlayer(PlayerType.Player1).Health.maxHealth;
        else if (playerType == PlayerType.Player2)
            maxHealth = SingleTon<GameManager>.Instance.GetPlayer(PlayerType.Player2).Health.maxHealth;
        else
            maxHealth = 1000;

        // The first fight always uses half of max health, whatever the inspector says. For
        // example, with max health 800 and a percentage of 0.3, the threshold is 400 in the first
        // fight and 240 afterwards.
        _requiredDamage = (maxHealth) * (SingleTon<GameManager>.Instance.IsFirstFight ? 0.5f : percentageOfHPrequired);
    }

    void Update() {
        // While paused, neither the power-up check nor the countdown runs.
        if (SingleTon<GameManager>.Instance.gameState == GameManager.GameState.Paused)
            return;
        // With the special-attack power-up enabled, the human's button is re-armed whenever the
        // HUD allows it, and its countdown is one round's length.
        if (playerType == PlayerType.Player1 && SingleTon<GameManager>.Instance.IsPowerUpEnabled(PowerupFlags.SpecialAttack) && HUD.Instance.CanShowSpecialMoveButton && !spMoveButton.interactable)
            ActivateButton(SingleTon<FightManager>.Instance.timeOfEachRound);

        if (spMoveButton.interactable && SingleTon<LevelManager>.Instance.CanContinuePlay)
        {
            _timer -= Time.deltaTime;
            // Whole seconds with two digits: 4.6 shows as "05" and 4.4 as "04".
            spMoveDisableTimer.text = _timer.ToString("00");
            if (_timer <= 0.0f)
                Reset();
        }
    }

    public void FillSpecialMove(int damage)
    {
        // Hits taken while the button is live are not banked toward the next meter.
        if (spMoveButton.interactable) return;
        if (playerType == PlayerType.Player2)
        {
            AIController aiController = SingleTon<GameManager>.Instance.GetPlayer(PlayerType.Player2).GetComponent<AIController>();
            // If the AI already holds a charged move, no further damage is collected for it.
            if (aiController && aiController.IsSpecialMoveReady)
                return;
        }

        // Unity cannot start a coroutine on an inactive object, so the hit is dropped instead.
        if (gameObject.activeSelf)
        StartCoroutine("FillSpecialMoveMeter", damage);
    }

    IEnumerator FillSpecialMoveMeter(int damage)
    {
        if (spMoveButton.interactable && playerType != PlayerType.Player2)
            yield return null;

        // Meter hint for the human only, recorded under the "Meter" key.
        if (!SingleTon<GameManager>.Instance.IsSpecialMoveInfoDisplayed("Meter") && playerType == PlayerType.Player1)
        {
            ShowInfo(progressFiller.transform.parent.gameObject, "Special move meter which is under health bar fills whenever you get hit.", false);
            SingleTon<GameManager>.Instance.SetSpecialMoveInfo("Meter", true);
        }
         _damageAcquired += damage;
        // The fill grows by the hit as a fraction of the threshold. For example, a threshold of
        // 500 and a hit of 50 add 0.1, so ten such hits fill the bar.
        float fillVal = (damage * 1.0f) / _requiredDamage;
        progressFiller.fillAmount += fillVal;
        // Flashes the highlight for 0.2 seconds on every counted hit.
        StartCoroutine("Blink", 0.2f);

        if (_damageAcquired >= _requiredDamage && !spMoveButton.interactable)
        {
            // Only the visual bar is cleared here, and _damageAcquired is zeroed later by Reset.
            progressFiller.fillAmount = 0.0f;
            if (playerType == PlayerType.Player1)
                ActivateButton(buttonDisableTime);
            else
            {
                AIController aiController = SingleTon<GameManager>.Instance.GetPlayer(PlayerType.Player2).GetComponent<AIController>();
                if (aiController && !aiController.IsSpecialMoveReady)
                {
                    // The AI gets the move at once and the meter restarts, so the AI side never
                    // shows a button.
                    aiController.SetSpecialMove(buttonDisableTime);
                    Reset();
                }
            }
        }
        yield return null;
    }

    void ShowInfo(GameObject go, string msg, bool endTutorial)
    {
        // The game stays paused until the highlight's callback runs.
        SingleTon<GameManager>.Instance.Pause(true);
        GameObject arrow = GlobalHelper.FindChildGameObject(go.transform, "Arrow");
        if (arrow)
            arrow.SetActive(true);

        SingleTon<HudUIDescription>.Instance.HighLightElement(go,
            msg,
            () =>
            {
                if (arrow)
                    arrow.SetActive(false);
                // Unpauses only if still paused, so an unpause made elsewhere meanwhile is not
                // undone.
                if (SingleTon<GameManager>.Instance.gameState == GameManager.GameState.Paused)
                    SingleTon<GameManager>.Instance.Pause(false);
            });
    }

    void ActivateButton(float activateTime)
    {
        // The button hint appears only the first time the button set is revealed.
        if (!buttonSetup.activeSelf)
        {
            buttonSetup.SetActive(true);
            if (!SingleTon<GameManager>.Instance.IsSpecialMoveInfoDisplayed("Button"))
            {
                ShowInfo(gameObject, "Whenever the special meter fills completely you will have an option to use Special Move, pressing this button will unleash Special move. Try now!", true);
                SingleTon<GameManager>.Instance.SetSpecialMoveInfo("Button", true);
            }
        }
        spMoveButton.interactable = true;
        spMoveDisableTimer.transform.parent.gameObject.SetActive(true);
        // Update counts this value down, and Reset runs when it reaches zero.
        _timer = activateTime;
        
        
    }

    IEnumerator Blink(float duration)
    {
        // If Start found no "S_HG" child, the coroutine does nothing.
        if (_highLight)
        {
            _highLight.SetActive(true);
            yield return new WaitForSeconds(duration);
            _highLight.SetActive(false);
        }
    }

    public void Reset()
    {
        spMoveButton.interactable = false;
        progressFiller.fillAmount = 0.0f;
        spMoveDisableTimer.text = "00";
        _timer = buttonDisableTime;
        _damageAcquired = 0.0f;
        // Recomputed so the next meter reflects the current max health and first-fight flag.
        SetRequiredDamage();
        spMoveDisableTimer.transform.parent.gameObject.SetActive(false);
        // The whole button set is hidden until ActivateButton reveals it again.
        buttonSetup.SetActive(false);
        if (_highLight)
            _highLight.SetActive(false);
    }
}
