using UnityEngine;
using Privador.UI;

/// <summary>
/// The credits screen (screenID Credits), opened through the screen manager. MainMenu's Escape
/// closes it through EnableScreen(false), so the screen manager's own Escape does not go back.
/// </summary>
public class CreditsScreen : UIScreen
{
    private static CreditsScreen _instance;
    public static CreditsScreen Instance
    {
        get
        {
            // A screen that has not been shown yet has not woken.
            if (_instance == null)
                _instance = UIUtil.FindUI<CreditsScreen>();
            return _instance;
        }
    }

    public override void Awake()
    {
        base.Awake();
        _instance = this;
        canGoBack = false;
    }

    public bool IsCreditsActive
    {
        get
        {
            return gameObject.activeInHierarchy && UIScreenManager.Instance != null &&
                UIScreenManager.Instance.currentScreen == UIEnums.UIScreenID.Credits;
        }
    }

    /// <summary>
    /// true opens the credits, false goes back to the screen before them.
    /// </summary>
    public void EnableScreen(bool value)
    {
        if (value == IsCreditsActive || UIScreenManager.Instance == null)
            return;
        if (value)
            UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Credits);
        else
            UIScreenManager.Instance.GoBack();
    }
}
