namespace Privador.GooglePlayIAP
{
	/// <summary>
	/// A product of the store as Google Play describes it.
	/// </summary>
	[System.Serializable]
	public class GoogleSkuInfo
	{
		public string productId;
		public string title;
		public string price;
		public string description;
	}
}
