using System;
using UnityEngine;
using UnityEngine.Purchasing;

//inheriting UnityEngine.Purchasing.IStoreListener : ストア用のリスナーを備えたクラス
public class StoreManager : IStoreListener
{
	//プロダクトが何か色々管理できる感じ
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	/// <summary>
	/// Static, so a controller stored by any instance makes later instances skip setup.
	/// </summary>
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
	
	/// <summary>
	/// Every ID here is registered as a consumable; BuyCristal expects one of these.
	/// </summary>
	public static string[] Cristal_ID_NUM = { "yudora.obtera.obu100", "yudora.obtera.obu360", "yudora.obtera.obu1333", "yudora.obtera.obu4950" };

	public Action<string> OnSuccess;
	public Action OnFailure;

	public StoreManager()
	{
	}
	
	
	/// <summary>
	/// The controller is stored only in OnInitialized, so this guard takes effect only after setup
	/// has completed.
	/// </summary>
	public void InitializePurchasing()
	{
		// If we have already connected to Purchasing ...
		if (m_StoreController != null)
		{
			// ... we are already initialized.
			return;
		}
		
		// If we are running on an existing Unity Purchasing release, ...
		if (IsInitialized())
		{
			// ... we are already initialized.
			return;
		}
		//コンフィグを作ります
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		
		// Add products : 値段いろいろ決めます
		foreach(string itemNum in Cristal_ID_NUM )
		{
			//Consumableはキャラ入手みたいに確認しないとかこたえるやつ
			//他に色々、コンフィグ作れます
			builder.AddProduct(itemNum, ProductType.Consumable);
		}

		// The outcome arrives later through OnInitialized or OnInitializeFailed on this object.
		UnityPurchasing.Initialize(this, builder);
	}
	
	
	//初期化完了しているかどうか
	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	public void BuyCristal(string id)
	{
		BuyProductID(id);
	}
	
	//購入の咀嚼みたいな
	private void BuyProductID(string productId)
	{
		// Every failing path below calls OnFailure, so it must be assigned before buying.
		if (IsInitialized())
		{
			//プロダクト
			//Unity.Purchasingで管理される製品表現
			Product product = m_StoreController.products.WithID(productId);
			
			//ネットワークの接続を確認
			if( !hasNetworkConnection() ){
						Library.LogNumber("NotNetwork" , 24);
					OnFailure();
				return;
			}

			// Nothing is reported on this path; the result comes later through ProcessPurchase or
			// OnPurchaseFailed.
			if (product != null && product.availableToPurchase)
			{
				Library.LogNumber(string.Format("Purchasing product asychronously: '{0}'", product.definition.id), 24);
				// Buy the product, expect a response either through ProcessPurchase or OnPurchaseFailed
				//成功したかどうかはリスナーからわかる
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Library.LogNumber("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase" ,24);
					OnFailure();
			}
		}
		else
		{
			Library.LogNumber("BuyProductID FAIL. Not initialized.",24);
					OnFailure();
		}
	}
	
	
	//ネットワークの接続確認
	private static bool hasNetworkConnection()
	{
		// Reachability only says a network route exists, not that the store answers.
		return (Application.internetReachability != NetworkReachability.NotReachable);
	}
	
	
	//ストア更新か
	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!IsInitialized())
		{
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			return;
		}
		
		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
		    Application.platform == RuntimePlatform.OSXPlayer)
		{
			// extention mapsで取得
			IAppleExtensions apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			
			//購入を実際に聞いているところ
			apple.RestoreTransactions((result) => {

				// This callback only reports whether the request ended; each restored purchase
				// arrives through ProcessPurchase and so calls OnSuccess.
				Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
			});
		}
		else
		{
			Library.LogNumber("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform,24);
		}
	}
	
	
	
	//●Unity.Purchasing.IStoreListener.OnInitializedが初期化処理内の初期化完了時に呼び出される
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		Library.LogNumber("OnInitialized: PASS",24);
		
		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;
	}
	
	//初期化失敗時コールバック・・エラー表示？
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
		Library.LogNumber("OnInitializeFailed InitializationFailureReason:" + error,24);
		// Uses the same callback as a failed purchase, so callers cannot tell a setup failure
		// apart.
		OnFailure();
	}
	
	
	//●Unity.Purchasing.IStoreListener.ProcessPurchaseが購入処理内の購入完了時に呼び出される
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		//何の購入か見る感じ
		String id = args.purchasedProduct.definition.id;
		Product product = args.purchasedProduct;

		Library.LogNumber("PurchaseProcessingResult Else OK " + id,24);
		// Complete tells Unity IAP the consumable is finished, so the item must be granted inside
		// OnSuccess before this returns.
		OnSuccess(id);

		return PurchaseProcessingResult.Complete;
	}
	
	//購入失敗時
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
		Library.LogNumber(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",product.definition.storeSpecificId, failureReason),24);
		OnFailure();
	}
}
