// Stand-in of the Google Play Games plugin types: the app state (cloud save slot) client and its listener.
namespace GooglePlayGames.BasicApi
{
	public interface AppStateClient
	{
		void LoadState(int slot, OnStateLoadedListener listener);

		void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
	}

	// Only named as a parameter type; nothing calls it.
	public interface OnStateLoadedListener
	{
	}
}
