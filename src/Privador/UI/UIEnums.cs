/*
 * Screen identifiers; the default UIScreenID value is NONE, naming no screen.
 */
namespace Privador.UI
{
	public static class UIEnums
	{
		public enum UIScreenID
		{
			NONE,
			MainMenu,
			Arcade,
			Tournament,
			Store,
			Credits,
			HUD,
			PauseMenu,
			GameOver,
			TournametFixure,
		}
	}
}
