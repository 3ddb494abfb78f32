/*
 * Registers four consumable products on the purchasing configuration. Each has a store-neutral ID
 * plus separate Google Play and Apple App Store product IDs. StoreManager's constructor calls this
 * before it starts Unity IAP.
 */
using UnityEngine.Purchasing;

public class StoreHelper
{
	public static void PopulateStore(ConfigurationBuilder builder)
	{
		// The first argument is the ID that StoreManager.Purchase and the product lookups take;
		// the IDs map holds each store's own product ID.
		builder.AddProduct("UmbraCoin.4500", ProductType.Consumable, new IDs {
			{"umbracoin_10.gplay", GooglePlay.Name},
			{"umbracoin_10.ios", AppleAppStore.Name},
		});

		builder.AddProduct("UmbraCoin.9500", ProductType.Consumable, new IDs {
			{"umbracoin_100.gplay", GooglePlay.Name},
			{"umbracoin_100.ios", AppleAppStore.Name},
		});

		builder.AddProduct("UmbraCoin.14000", ProductType.Consumable, new IDs {
			{"umbracoin_1000.gplay", GooglePlay.Name},
			{"umbracoin_1000.ios", AppleAppStore.Name},
		});

		builder.AddProduct("UmbraCoin.25000", ProductType.Consumable, new IDs {
			{"umbracoin_10000.gplay", GooglePlay.Name},
			{"umbracoin_10000.ios", AppleAppStore.Name},
		});
	}
}
