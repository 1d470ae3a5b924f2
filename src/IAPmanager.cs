/*
 * Starts a store purchase by the item's enum name. It then sends the paid receipt with the device
 * id and product id to the payment server. Only when the reply parses and "rs" is 0 is the product
 * id turned back into the enum, its contents handed out and the game saved. Diamond packs end with
 * a short notice, packages with their popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MiniJSON;
using Purchasing;

/// <summary>
/// In-app purchases. The store's paid answer is checked by the payment server (NetworkManager
/// IAP_ADDRESS, reply "rs" 0 = valid) before the item is given; an unpaid answer gives nothing.
/// </summary>
public class IAPmanager : Singleton<IAPmanager>
{
	public void BuyItem(en_purchaseItems item)
	{
		Store.Purchase(item.ToString(), OnPurchaseResult);
	}

	private void OnPurchaseResult(PurchaseResult result)
	{
		if (!result.paid)
		{
			return;
		}

		NetworkManager netItem = NetworkManager.GetInstance;
		Dictionary<string, string> item0 = new Dictionary<string, string>();

		item0.Add("un", SystemInfo.deviceUniqueIdentifier);
		item0.Add("sku", result.productId);
		item0.Add("receipt", result.receipt);

		// The product id is passed along so ResponsePayment gets it back as sku.
		netItem.POST(netItem.IAP_ADDRESS, item0, new NetworkManager.Callback(ResponsePayment), result.productId);
	}

	private void ResponsePayment(string result, string sku)
	{
		Dictionary<string, object> item0 = Json.Deserialize(result) as Dictionary<string, object>;

		// 결제 확인 실패
		if (item0 == null || !item0.ContainsKey("rs") || Convert.ToInt32(item0["rs"]) != 0)
		{
			return;
		}

		// The product id must match an en_purchaseItems name exactly, such as "dia_300".
		GiveItem((en_purchaseItems)Enum.Parse(typeof(en_purchaseItems), sku));
		// Saved at once so the granted items are kept even without a later pause or quit.
		Singleton<GameManager>.GetInstance.SaveCurrentData();
	}

	/// <summary>
	/// Package contents are those PackageItemController shows; its zombieware steps are made there.
	/// </summary>
	private void GiveItem(en_purchaseItems item)
	{
		Player player = Singleton<Player>.GetInstance;
		// Starts true; each diamond pack clears it so the notice is shown instead of the package
		// popup.
		bool isPackage = true;

		switch (item)
		{
			case en_purchaseItems.dia_50:
				player.AddDiamond(50);
				isPackage = false;
				break;
			case en_purchaseItems.dia_300:
				player.AddDiamond(300);
				isPackage = false;
				break;
			case en_purchaseItems.dia_650:
				player.AddDiamond(650);
				isPackage = false;
				break;
			case en_purchaseItems.dia_1950:
				player.AddDiamond(1950);
				isPackage = false;
				break;
			case en_purchaseItems.dia_7500:
				player.AddDiamond(7500);
				isPackage = false;
				break;
			case en_purchaseItems.package_1:
				player.AddClearTicket(300);
				player.AddManaPotion(50);
				break;
			case en_purchaseItems.package_2:
				player.AddZombieBrain(1000);
				// Every gunner type gets 200 DNA, so the total grows with the number of gunners.
				foreach (en_gunners gunner in Enum.GetValues(typeof(en_gunners)))
				{
					player.AddDNA(gunner, 200);
				}
				player.AddDiamond(100);
				break;
			case en_purchaseItems.package_3:
				player.AddDiamond(200);
				player.AddScratchCard(10);
				break;
			case en_purchaseItems.package_4:
				player.AddDiamond(500);
				player.AddPremiumScratchCard(5);
				break;
		}

		if (isPackage)
		{
			Singleton<DialogManager>.GetInstance.EnablePackagePopup(item);
		}
		else
		{
			Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("noti_successBuy"));
		}
	}
}
