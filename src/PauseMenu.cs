/*
 * Pause screen shown during play: while it is enabled it holds the game in the paused state. It is
 * left through Resume, the back key, Restart or a confirmed return to the main menu. The
 * _resumePressed flag, cleared on each enable, stops Update from pausing again once resume is
 * chosen.
 */
using UnityEngine;
using Privador;
using Privador.UI;
using UnityEngine.UI;
using PrivadorPlugin;


public class PauseMenu : UIScreen
{
    private GameObject restartButton;
    private bool _resumePressed;
    public override void Awake()
    {
        base.Awake();
        restartButton = GlobalHelper.FindChildGameObject(this.transform, "RESTART", true);
    }

    void OnEnable()
    {
        // Restart is hidden in tournament games and shown in all others.
        if (SingleTon<GameManager>.Instance.gameType == GameConsts.Enums.GameType.Tournament)
        {
            restartButton.SetActive(false);
        }
        else
        {
            restartButton.SetActive(true);
        }
        _resumePressed = false;
    }
    void Update()
    {
        // Without the flag, any frame that runs after resume but before this screen is disabled
        // would pause the game again.
        if (SingleTon<GameManager>.Instance.gameState != GameManager.GameState.Paused && !_resumePressed)
        {
            SingleTon<GameManager>.Instance.Pause(true);
        }
    }

    void Start()
    {
        // Back key: an open HUD description popup is closed first and nothing else happens.
        // Resuming happens only when no UIPopUpManager popup is open, so a pending confirmation
        // keeps the game paused.
        base.onEscape = delegate
        {
            if (SingleTon<HudUIDescription>.Instance.IsAnyPopUpActive())
            {
                SingleTon<HudUIDescription>.Instance.Close();
                return;
            }

            if (!UIPopUpManager.Instance.IsAnyPopupActive)
            {
                UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.HUD, true);
                if (SingleTon<GameManager>.Instance.gameState == GameManager.GameState.Paused)
                {
                    SingleTon<GameManager>.Instance.Pause(false);
                }
                _resumePressed = true;
            }
        };
    }

    public override void OnClick(Button button)
    {
        base.OnClick(button);

        switch (button.name)
        {
            case "RESUME":
                UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.HUD, true);
                if (SingleTon<GameManager>.Instance.gameState == GameManager.GameState.Paused)
                {
                    SingleTon<GameManager>.Instance.Pause(false);
                }
                _resumePressed = true;
                break;
            case "RESTART":
                // Restarts the level, then clears active power-ups.
                SingleTon<GameManager>.Instance.RestartLevel();
                SingleTon<GameManager>.Instance.DisableAllPowerups();
                break;
            case "MAIN MENU":
                // Both branches use the same callbacks; only the wording changes for tournaments.
                if (SingleTon<GameManager>.Instance.gameType == GameConsts.Enums.GameType.Tournament)
                {
                    UIPopUpManager.Instance.ShowPopup("ARE YOU SURE YOU WANT TO LEAVE TOURNAMENT?", YesEvent, NoEvent);
                }
                else
                {
                    UIPopUpManager.Instance.ShowPopup("ARE YOU SURE YOU WANT TO QUIT?", YesEvent, NoEvent);
                }
                break;
        }
    }

    /// <summary>
    /// Loads the main menu scene, then asks for an interstitial when an ads instance exists.
    /// </summary>
    private void YesEvent()
    {
        SingleTon<GameManager>.Instance.LoadLevel(Privador.GameConsts.Enums.Scenes.MainMenu);
        if (PrivadorAds.GetInstance())
        {
            PrivadorAds.GetInstance().ShowInterstitial();
        }
    }

    /// <summary>
    /// Declining does nothing, so the game stays paused on this screen.
    /// </summary>
    private void NoEvent()
    {

    }
}
