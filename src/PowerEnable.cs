using UnityEngine;
using UnityEngine.UI;
using Privador.GameConsts.Enums;

/// <summary>
/// The HUD power-up panel: one button per power-up, named after it ("HPBooster", "DamageBooster",
/// "SpecialAttack", "DoubleXP"), with a Text child showing how many are owned. A press enables
/// that power-up for this fight and uses one. Buttons of power-ups not owned, or already on, are
/// not interactable.
/// </summary>
public class PowerEnable : MonoBehaviour
{
    private static readonly PowerupFlags[] _powerUps = { PowerupFlags.HPBooster, PowerupFlags.DamageBooster, PowerupFlags.SpecialAttack, PowerupFlags.DoubleXP };

    private Button[] _buttons = new Button[_powerUps.Length];
    private Text[] _countTexts = new Text[_powerUps.Length];

    void Awake()
    {
        for (int i = 0; i < _powerUps.Length; i++)
        {
            GameObject go = GlobalHelper.FindChildGameObject(transform, _powerUps[i].ToString(), true);
            _buttons[i] = go.GetComponent<Button>();
            _countTexts[i] = go.GetComponentInChildren<Text>(true);
            PowerupFlags powerUp = _powerUps[i];
            _buttons[i].onClick.AddListener(() => EnablePowerUp(powerUp));
        }
    }

    void OnEnable()
    {
        Refresh();
    }

    /// <summary>
    /// DamageBooster and SpecialAttack are read as flags by Combat and SpecialMoveButton; the
    /// health booster is given to player 1 here, and DoubleXP is also told to PlayerXPSystem, as
    /// the flags are cleared before the XP is granted.
    /// </summary>
    private void EnablePowerUp(PowerupFlags powerUp)
    {
        if (SingleTon<GameManager>.Instance.EnablePowerUp(powerUp))
        {
            Debug.Log("Power-up enabled: " + powerUp);
            if (powerUp == PowerupFlags.HPBooster)
                SingleTon<GameManager>.Instance.GetPlayer(PlayerType.Player1).Health.EnableHealthBooster(0.25f);
            else if (powerUp == PowerupFlags.DoubleXP)
                SingleTon<PlayerXPSystem>.Instance.EnableDoubleXP();
        }
        Refresh();
    }

    private void Refresh()
    {
        for (int i = 0; i < _powerUps.Length; i++)
        {
            int count = SingleTon<GameManager>.Instance.GetPowerUpCount(_powerUps[i]);
            _countTexts[i].text = count.ToString();
            _buttons[i].interactable = count > 0 && !SingleTon<GameManager>.Instance.IsPowerUpEnabled(_powerUps[i]);
        }
    }

    /// <summary>
    /// Explains the panel in the first fight, paused until the description is closed; closing it
    /// starts the tutorial steps.
    /// </summary>
    public void ShowPowerUpInfo()
    {
        Refresh();
        SingleTon<GameManager>.Instance.Pause(true);
        SingleTon<HudUIDescription>.Instance.HighLightElement(gameObject,
            "Power-ups you own are shown here. Tap one to use it in this fight.",
            () =>
            {
                if (SingleTon<GameManager>.Instance.gameState == GameManager.GameState.Paused)
                    SingleTon<GameManager>.Instance.Pause(false);
                if (SingleTon<GameManager>.Instance.IsTutorialActive && !SingleTon<TutorialManager>.Instance.IsTutorialStarted)
                    SingleTon<TutorialManager>.Instance.StartTutorial();
            });
    }
}
