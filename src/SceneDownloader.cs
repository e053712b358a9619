using UnityEngine;
using System.Collections;
using Privador.GameConsts.Enums;

/// <summary>
/// One location of LevelSelection's carousel. A location is available when it is in the build
/// (LocationManager.playableLocations starts with them), or bought and downloaded. A download is
/// saved as "Downloaded_<scene>" and adds the location to LocationManager.
/// </summary>
public class SceneDownloader : MonoBehaviour
{
	public const string baseURL = "http://games.example/brothersGame/";

	public Scenes sceneID;
	public int version = 1;

	private bool _isDownloading;

	public bool IsSceneAvailable
	{
		// Asked each frame: the list first, the saved flags only when needed.
		get { return SingleTon<LocationManager>.Instance.playableLocations.Contains(sceneID) || (IsDownloaded && IsBought); }
	}

	private bool IsDownloaded
	{
		get { return SaveManager.GetBool("Downloaded_" + sceneID); }
	}

	private bool IsBought
	{
		get { return LevelSelection.GetInstance().IsLocationBought(sceneID); }
	}

	void Start()
	{
		if (IsBought && IsDownloaded)
			SingleTon<LocationManager>.Instance.AddLocation(sceneID);
	}

	public void StartDownload()
	{
		if (!_isDownloading)
			StartCoroutine(Download());
	}

	IEnumerator Download()
	{
		_isDownloading = true;
		string url = baseURL + sceneID.ToString().ToLower() + ".unity3d";
		Debug.Log("Downloading " + sceneID + " from " + url);
		while (!Caching.ready)
		{
			yield return null;
		}
		using (WWW www = WWW.LoadFromCacheOrDownload(url, version))
		{
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError("Download of " + sceneID + " failed: " + www.error);
			}
			else
			{
				SaveManager.SetBool("Downloaded_" + sceneID, true);
				Debug.Log(sceneID + " downloaded");
				SingleTon<LocationManager>.Instance.AddLocation(sceneID);
			}
		}
		_isDownloading = false;
	}
}
