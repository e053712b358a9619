using UnityEngine;
using Privador.UI;

/// <summary>
/// The credits screen (screenID Credits), opened through the screen manager. MainMenu's Escape
/// closes it through EnableScreen(false); the screen is built with canGoBack false, so the screen
/// manager's own Escape does not go back too.
/// </summary>
public class CreditsScreen : UIScreen
{
    private static CreditsScreen _instance;
    public static CreditsScreen Instance
    {
        // A screen that has not been shown yet has not woken.
        get { return UIUtil.FindUI(ref _instance); }
    }

    public bool IsCreditsActive
    {
        get { return UIScreenManager.Instance.currentScreen == UIEnums.UIScreenID.Credits; }
    }

    /// <summary>
    /// true opens the credits, false goes back to the screen before them.
    /// </summary>
    public void EnableScreen(bool value)
    {
        if (value)
            UIScreenManager.Instance.GoToScreen(UIEnums.UIScreenID.Credits);
        else
            UIScreenManager.Instance.GoBack();
    }
}
