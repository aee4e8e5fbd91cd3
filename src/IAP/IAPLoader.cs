using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System;
using System.Collections.Generic;

namespace Pet.IAP
{
	public class IAPLoader : MonoBehaviour, IStoreListener
	{
		public static IAPLoader Instance;

		IStoreController storeController;
		private CrossPlatformValidator validator;

		public Dictionary<string, string> dictItemPrice = new Dictionary<string, string> ();

		private Action<bool> callback; //是否購買成功的回吿

		void Awake ()
		{
			Instance = this;

			var module = StandardPurchasingModule.Instance ();
			var builder = ConfigurationBuilder.Instance (module);		

			builder.AddProduct ("cash_30", ProductType.Consumable, new IDs {
				{"ios_cash_30",AppleAppStore.Name},
				{"cash_30",GooglePlay.Name}
			});
			builder.AddProduct ("cash_90", ProductType.Consumable, new IDs {
				{"ios_cash_90",AppleAppStore.Name},
				{"cash_90",GooglePlay.Name}
			});
			builder.AddProduct ("cash_150", ProductType.Consumable, new IDs {
				{"ios_cash_150",AppleAppStore.Name},
				{"cash_150",GooglePlay.Name}
			});
			builder.AddProduct ("cash_300", ProductType.Consumable, new IDs {
				{"ios_cash_300",AppleAppStore.Name},
				{"cash_300",GooglePlay.Name}
			});
			builder.AddProduct ("cash_450", ProductType.Consumable, new IDs {
				{"ios_cash_450",AppleAppStore.Name},
				{"cash_450",GooglePlay.Name}
			});
			builder.AddProduct ("cash_900", ProductType.Consumable, new IDs {
				{"ios_cash_900",AppleAppStore.Name},
				{"cash_900",GooglePlay.Name}
			});

			validator = new CrossPlatformValidator (GooglePlayTangle.Data (), AppleTangle.Data (), Application.identifier);

			UnityPurchasing.Initialize (this, builder);
		}

		public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
		{
			storeController = controller;
			var appleExtensions = extensions.GetExtension<IAppleExtensions> ();
			appleExtensions.RegisterPurchaseDeferredListener (OnDeferred);

			// 取得價格
			AddItemPrice ("cash_30");
			AddItemPrice ("cash_90");
			AddItemPrice ("cash_150");
			AddItemPrice ("cash_300");
			AddItemPrice ("cash_450");
			AddItemPrice ("cash_900");
		}

		public void OnInitializeFailed (InitializationFailureReason error)
		{
			Debug.Log ("Billing failed to initialize!");
			switch (error) {
			case InitializationFailureReason.AppNotKnown:
				Debug.LogError ("Is your App correctly uploaded on the relevant publisher console?");
				break;
			case InitializationFailureReason.PurchasingUnavailable:
				Debug.Log ("Billing disabled!");
				break;
			case InitializationFailureReason.NoProductsAvailable:
				Debug.Log ("No products available for purchase!");
				break;
			}
		}

		/// <summary>
		/// 購買物品
		/// </summary>
		/// <param name="IAPID">I AP I.</param>
		/// <param name="callback">Callback.</param>
		public void DoIapPurchase (int IAPID , Action<bool> callback)
		{
			string iapName = "cash_" + IAPID;
			var product = storeController.products.WithID (iapName);
			this.callback = callback;
			if (product != null && product.availableToPurchase) {
				storeController.InitiatePurchase (product);
			} else {
				callback (false);
			}
		}

		/// <summary>
		/// 購物成功
		/// </summary>
		/// <returns>The purchase.</returns>
		/// <param name="e">E.</param>
		public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e)
		{
			bool validPurchase = true;
#if (UNITY_ANDROID || UNITY_IOS || UNITY_STANDALONE_OSX) && !UNITY_EDITOR
			try {
				validator.Validate (e.purchasedProduct.receipt);
			} catch (IAPSecurityException) {
				Debug.LogWarning ("Invalid receipt for: " + e.purchasedProduct.definition.id);
				validPurchase = false;
			}
#endif
			if (callback != null) {
				callback (validPurchase);
			}

			return PurchaseProcessingResult.Complete;
		}

		/// <summary>
		/// 加入物品價格名單
		/// </summary>
		/// <param name="itemName">Item name.</param>
		void AddItemPrice (string itemName)
		{
			var product = storeController.products.WithID (itemName);
			string price = product.metadata.localizedPriceString;
			dictItemPrice.Add (itemName, price);
		}

		void OnDeferred (Product item)
		{
			Debug.Log ("Purchase deferred: " + item.definition.id);
		}

		/// <summary>
		/// 購物失敗
		/// </summary>
		/// <param name="i">The index.</param>
		/// <param name="p">P.</param>
		public void OnPurchaseFailed (Product i, PurchaseFailureReason p)
		{
			Debug.LogWarning ("purchase failed of reason : " + p.ToString ());
		}
	}
}
