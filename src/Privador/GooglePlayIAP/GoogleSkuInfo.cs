namespace Privador.GooglePlayIAP
{
	/// <summary>
	/// A product of the store as Google Play describes it. ArcadeScreen only keeps an (empty) list
	/// of them, so it carries nothing.
	/// </summary>
	[System.Serializable]
	public class GoogleSkuInfo
	{
	}
}
