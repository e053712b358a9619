// Stand-in for the game maker's video ads plugin: no video ad is ever ready, so none is shown and no reward given.
using System.Collections;
using UnityEngine;

namespace PrivadorPlugin
{
	public class PrivadorVideoAds : MonoBehaviour
	{
		public IEnumerator ShowAdWhenReady()
		{
			Debug.Log("[VideoAds] no video ad available; nothing shown, no reward");
			yield break;
		}
	}
}
