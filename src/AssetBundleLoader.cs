/*
 * At scene start, a coroutine waits for Unity's cache to be ready, then loads the asset bundle
 * from the cache or downloads it under cache version 4, and logs when it is available.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Privador;

public class AssetBundleLoader : MonoBehaviour
{
	public const string wareHouseURL = "http://games.example/brothersGame/warehouse.unity3d";

	public List<GameConsts.Enums.Scenes>	scenesDownloaded	= new List<GameConsts.Enums.Scenes>();
	
	void Start() 
	{
		StartCoroutine (DownloadAssetBundle (wareHouseURL, 4));
	}
	
	IEnumerator DownloadAssetBundle(string url, int version)
	{
		while (!Caching.ready)
		{
			yield return null;
		}

		using (WWW www = WWW.LoadFromCacheOrDownload (url, version))
		{
			yield return www;
			// A download error is raised as an exception inside the coroutine, which ends it
			// before the bundle is read or the success message is logged.
			if (www.error != null)
			{
				throw new System.Exception ("<color=red>[ASSET BUNDLE MSG] - Asset Bundle download error " + www.error);
			}

			AssetBundle bundle = www.assetBundle;
			Debug.Log("<color=green>[ASSET BUNDLE MSG] - Scene is available");
		}
		yield return null;
	}
}
