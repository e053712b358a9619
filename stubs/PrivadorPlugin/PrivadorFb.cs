// Stand-in for the game maker's Facebook share plugin: logs the share.
using UnityEngine;

namespace PrivadorPlugin
{
	public class PrivadorFb : MonoBehaviour
	{
		public void FbShare() { Debug.Log("[Facebook] shared the game"); }
	}
}
