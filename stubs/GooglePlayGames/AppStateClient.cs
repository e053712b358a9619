// Stand-in of the Google Play Games plugin types: the app state (cloud save slot) client and its listener.
namespace GooglePlayGames.BasicApi
{
	public interface AppStateClient
	{
		void LoadState(int slot, OnStateLoadedListener listener);

		void UpdateState(int slot, byte[] data, OnStateLoadedListener listener);
	}

	public interface OnStateLoadedListener
	{
		void OnStateLoaded(bool success, int slot, byte[] data);

		void OnStateSaved(bool success, int slot);
	}
}
