// Stand-in for the game maker's in-app billing plugin: every purchase answers unpaid (no coins, no success
// callback). Only a test's own call to CompletePurchaseForTest hands a product to the game's confirm path.
using UnityEngine;

namespace PrivadorPlugin
{
	public class PrivadorStore : MonoBehaviour
	{
		static PrivadorStore _instance;

		public string[] m_android_products = {
			"com.privador.brothersthegame.pack1",
			"com.privador.brothersthegame.pack2",
			"com.privador.brothersthegame.pack3",
			"com.privador.brothersthegame.pack4",
		};

		public static PrivadorStore GetInstance() { return PluginObject.Get(ref _instance); }

		public void purchase(string productId)
		{
			Debug.Log("[Billing] purchase of " + productId + " was not paid");
		}

		public void CompletePurchaseForTest(string productId)
		{
			Debug.Log("[Billing] purchase of " + productId + " paid");
			StoreScreen.GetInstance().ConfirmBuy(productId);
		}
	}
}
