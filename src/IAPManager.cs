/*
 * Sets up Unity IAP with five consumable coin products, receives the store callbacks, and has the
 * game server check each completed purchase before coins are granted. Awake builds the catalog,
 * choosing dev_ or production ids by GameSettings.isDebug, and starts initialization.
 * OnInitialized stores the controller that Buy needs. Buy starts a store purchase; ProcessPurchase
 * answers Pending, posts the receipt as JSON and, in the HTTP callback, grants coins and confirms
 * the transaction. Buy, ProcessPurchase and OnPurchaseFailed share m_PurchaseInProgress so that
 * only one store purchase runs at a time, and the loading object stays shown while the server
 * request is open.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System;
using System.Linq;
using UnityEngine.UI;
using System.Text.RegularExpressions;


/// <summary>
/// IAPManager implements IStoreListener and is the main external
/// point of contact between the application and Unity IAP - meaning that Unity IAP services
/// are accessible via this class, as are overrideable callbacks through
/// which Unity IAP returns purchase state to the game.
/// </summary>
[AddComponentMenu("Unity IAP/Demo")]
public class IAPManager : MonoBehaviour, IStoreListener
{
    // Unity IAP objects
    private IStoreController m_Controller;
    /// <summary>
    /// Taken from the extension provider in OnInitialized and only used there, to register
    /// OnDeferred.
    /// </summary>
    private IAppleExtensions m_AppleExtensions;
    /// <summary>
    /// True from Buy until ProcessPurchase or OnPurchaseFailed runs, and while it is set Buy
    /// ignores further calls. An Ask to buy deferral reported through OnDeferred does not clear it.
    /// </summary>
    private bool m_PurchaseInProgress;

    /// <summary>
    /// Unity IAP calls this once initialization succeeds. Until then m_Controller is unset, so Buy
    /// depends on this having run.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_Controller = controller;

        m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
        // OnDeferred only logs; the later approval or rejection arrives through ProcessPurchase or
        // OnPurchaseFailed.
        m_AppleExtensions.RegisterPurchaseDeferredListener(OnDeferred);

        Debug.Log("Available items:");
        foreach (var item in controller.products.all)
        {
            // Only products the store reports as purchasable are logged here, with title,
            // description, currency code, numeric price and price string.
            if (item.availableToPurchase)
            {
                Debug.Log(string.Join(" - ",
                    new[]
                    {
                        item.metadata.localizedTitle,
                        item.metadata.localizedDescription,
                        item.metadata.isoCurrencyCode,
                        item.metadata.localizedPrice.ToString(),
                        item.metadata.localizedPriceString
                    }));
            }
        }

        //表示
        for (int i = 0; i < m_Controller.products.all.Length; i++)
        {
            // This second pass logs every product, purchasable or not, as its title and localized
            // price string.
            var product = m_Controller.products.all[i];
            string message = string.Format("{0} - {1}", product.metadata.localizedTitle, product.metadata.localizedPriceString);
            Debug.Log("Description: " + message);
        }
    }

    /// <summary>
    /// Unity IAP calls this for each completed purchase. Returning Pending keeps the transaction
    /// open in the store until the server callback below calls ConfirmPendingPurchase.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        Debug.Log("Purchase OK: " + e.purchasedProduct.definition.id);
        Debug.Log("Receipt: " + e.purchasedProduct.receipt);
        // Cleared before server verification, so Buy can start another store purchase while this
        // one is still being checked.
        m_PurchaseInProgress = false;

        postData data = new postData();

        // product_id carries the store-specific id, which the grant table below compares against;
        // product_name carries the catalog id given to AddProduct in Awake.
        data.product_id = e.purchasedProduct.definition.storeSpecificId;
        data.product_name = e.purchasedProduct.definition.id;
        data.transaction_id = e.purchasedProduct.transactionID;
        data.receipt = e.purchasedProduct.receipt;

                Debug.Log("Receipt is valid. Contents:");
                Debug.Log("========================================");
                Debug.Log("postパラメータ");
                Debug.Log("productId : " + data.product_id);
                Debug.Log("transaction_id : " + data.transaction_id);
                Debug.Log("receipt : " + data.receipt);
                Debug.Log("========================================");


                // JsonUtility serializes the public fields of data into the request body.
                string jsondata = JsonUtility.ToJson(data);

                 string path = "/app/payment/googleplay";

             //ローダー開始
             Singleton<SceneManager>.Instance.LoadingObj.SetActive(true);


             // purchaseWWW runs as a coroutine on this component and hands the finished WWW to the
             // lambda. The lambda captures e so it can confirm the right product.
             StartCoroutine(Singleton<HttpManager>.Instance.purchaseWWW(Singleton<HttpManager>.Instance.HostUrl + path, jsondata, (WWW www) => {
                // ResponseHeaders
                string statusCode = null;
                if (www.responseHeaders != null && www.responseHeaders.ContainsKey("X-HTTP-STATUS"))
                {
                    /// 取得ヘッダー 「HTTP/1.1 200 OK」などの文字が入ってくる
                    string xhttpStatus = www.responseHeaders["X-HTTP-STATUS"];
                    // Example: a header of "HTTP/1.1 200 OK" becomes " 200 OK" here, and the regex
                    // then removes every non-digit, leaving "200".
                    xhttpStatus = xhttpStatus.Replace("HTTP/1.1", string.Empty);
                    // 一応システムから数字だけ取り出している
                    Regex reg = new Regex("[^0-9]");
                    statusCode = reg.Replace(xhttpStatus, string.Empty);
                }

                Debug.Log("statusCode : " + statusCode);
                // verified needs no transport error and a status that starts with 2. A missing
                // header leaves statusCode null, so verified is false.
                bool verified = string.IsNullOrEmpty(www.error)
                    && !string.IsNullOrEmpty(statusCode)
                    && statusCode.StartsWith("2");
                // 409 and 403 grant nothing but still fall through to ConfirmPendingPurchase at
                // the end, so the store transaction is closed.
                if (statusCode == "409")
                {
                    Debug.Log("レシートの再利用");
                }
                else if (statusCode == "403")
                {
                }
                else if (!verified)
                {
                    // 検証結果が得られないため購入は保留のままにして次回起動時に再検証する
                    Debug.Log("payment verification failed : " + www.error);
                    // The early return is what skips the ConfirmPendingPurchase call below; only
                    // the loader is hidden.
                    Singleton<SceneManager>.Instance.LoadingObj.SetActive(false);
                    return;
                }
                else
                {
                    Debug.Log("payment success");
                    //ruby配布

                    string rubyNum = string.Empty;
                    // rubyNum is the coin amount granted and itemPrice the amount reported in JPY,
                    // both picked by the matching id; for example, monster_coin_2 gives 300 coins
                    // reported as 240.
                    int itemPrice = 0;
                    // Awake picks the catalog ids with the same isDebug flag, so each branch here
                    // must list the same five ids that Awake registers.
                    if (GameSettings.isDebug)
                    {
                        if (data.product_id == "dev_monster_coin_1")
                        {
                            rubyNum = "120";
                            itemPrice = 120;
                        }
                        else if (data.product_id == "dev_monster_coin_2")
                        {
                            rubyNum = "300";
                            itemPrice = 240;
                        }
                        else if (data.product_id == "dev_monster_coin_3")
                        {
                            rubyNum = "600";
                            itemPrice = 480;
                        }
                        else if (data.product_id == "dev_monster_coin_4")
                        {
                            rubyNum = "1400";
                            itemPrice = 960;
                        }
                        else if (data.product_id == "dev_monster_coin_5")
                        {
                            rubyNum = "3000";
                            itemPrice = 2000;
                        }
                    }
                    else
                    {
                        if (data.product_id == "monster_coin_1")
                        {
                            rubyNum = "120";
                            itemPrice = 120;
                        }
                        else if (data.product_id == "monster_coin_2")
                        {
                            rubyNum = "300";
                            itemPrice = 240;
                        }
                        else if (data.product_id == "monster_coin_3")
                        {
                            rubyNum = "600";
                            itemPrice = 480;
                        }
                        else if (data.product_id == "monster_coin_4")
                        {
                            rubyNum = "1400";
                            itemPrice = 960;
                        }
                        else if (data.product_id == "monster_coin_5")
                        {
                            rubyNum = "3000";
                            itemPrice = 2000;
                        }
                    }
                    // The granted amount is parsed back to an int, 120 to 3000 for the five listed
                    // ids.
                    Singleton<StatusEngine>.Instance.ShopItemBuy(int.Parse(rubyNum));

                    //分析データ計測送信

                    Debug.Log("itemPrice:" + itemPrice);
                    Debug.Log("rubyNum:" + rubyNum);
                    Debug.Log("product_id:" + data.product_id);
                    // Reports the payment as quantity 1 in JPY, using itemPrice rather than the
                    // store's localized price.
                    Partytrack.sendPayment(data.product_id , 1, "JPY", itemPrice);
                }
                // Reached on success, 409 and 403. It closes the store transaction so Unity IAP
                // stops delivering it to ProcessPurchase.
                m_Controller.ConfirmPendingPurchase(e.purchasedProduct);
                Singleton<SceneManager>.Instance.LoadingObj.SetActive(false);
            }));

        return PurchaseProcessingResult.Pending;
    }

    /// <summary>
    /// Unity IAP calls this when a purchase ends without success. Clearing the flag lets Buy start
    /// again.
    /// </summary>
    public void OnPurchaseFailed(Product item, PurchaseFailureReason r)
    {
        Debug.Log("Purchase failed: " + item.definition.id);
        Debug.Log(r);
        m_PurchaseInProgress = false;
    }


    /// <summary>
    /// Only logs the reason, and m_Controller stays unset. A reason not listed below logs only the
    /// first line.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Billing failed to initialize!");
        switch (error)
        {
            case InitializationFailureReason.AppNotKnown:
                Debug.LogError("Is your App correctly uploaded on the relevant publisher console?");
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                // Ask the user if billing is disabled in device settings.
                Debug.Log("Billing disabled!");
                break;
            case InitializationFailureReason.NoProductsAvailable:
                // Developer configuration error; check product metadata.
                Debug.Log("No products available for purchase!");
                break;
        }
    }

    public void Awake()
    {
        var module = StandardPurchasingModule.Instance();

        // The FakeStore supports: no-ui (always succeeding), basic ui (purchase pass/fail), and
        // developer ui (initialization, purchase, failure code setting). These correspond to
        // the FakeStoreUIMode Enum values passed into StandardPurchasingModule.useFakeStoreUIMode.
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;
      var builder = ConfigurationBuilder.Instance(module);

        // This setting only affects the Microsoft store configuration; the products below give
        // Google Play and Apple App Store ids only.
        builder.Configure<IMicrosoftConfiguration>().useMockBillingSystem = true;

        // Debug builds register the dev_ ids and other builds the production ids. ProcessPurchase
        // checks the same flag to match the purchased id.
        if (GameSettings.isDebug)
        {
            // Each product uses its title string as the catalog id, which is later sent as
            // product_name, and the same store-specific id on Google Play and the Apple App Store.
            builder.AddProduct("ルピー120個", ProductType.Consumable, new IDs {
             { "dev_monster_coin_1", GooglePlay.Name},
             { "dev_monster_coin_1", AppleAppStore.Name}
              });
            builder.AddProduct("ルピー240個", ProductType.Consumable, new IDs {
             { "dev_monster_coin_2", GooglePlay.Name},
             { "dev_monster_coin_2", AppleAppStore.Name}
              });
            builder.AddProduct("ルピー960個", ProductType.Consumable, new IDs {
                { "dev_monster_coin_3", GooglePlay.Name},
                { "dev_monster_coin_3", AppleAppStore.Name}
            });
            builder.AddProduct("ルピー1400個", ProductType.Consumable, new IDs {
                { "dev_monster_coin_4", GooglePlay.Name},
                { "dev_monster_coin_4", AppleAppStore.Name}
            });
            builder.AddProduct("ルピー3000個", ProductType.Consumable, new IDs {
                { "dev_monster_coin_5", GooglePlay.Name},
                { "dev_monster_coin_5", AppleAppStore.Name}
            });
        }
        else
        {

            builder.AddProduct("ルピー120個", ProductType.Consumable, new IDs {
             { "monster_coin_1", GooglePlay.Name},
             { "monster_coin_1", AppleAppStore.Name}
              });
            builder.AddProduct("ルピー240個", ProductType.Consumable, new IDs {
             { "monster_coin_2", GooglePlay.Name},
             { "monster_coin_2", AppleAppStore.Name}
              });
            builder.AddProduct("ルピー960個", ProductType.Consumable, new IDs {
                { "monster_coin_3", GooglePlay.Name},
                { "monster_coin_3", AppleAppStore.Name}
            });
            builder.AddProduct("ルピー1400個", ProductType.Consumable, new IDs {
                { "monster_coin_4", GooglePlay.Name},
                { "monster_coin_4", AppleAppStore.Name}
            });
            builder.AddProduct("ルピー3000個", ProductType.Consumable, new IDs {
                { "monster_coin_5", GooglePlay.Name},
                { "monster_coin_5", AppleAppStore.Name}
            });
        }

        // Initialization is asynchronous; the result comes back through OnInitialized or
        // OnInitializeFailed on this component.
        UnityPurchasing.Initialize(this, builder);
    }

    void OnTransactionsRestored(bool success)
    {
        Debug.Log("Transactions restored.");
    }

    /// <summary>
    /// iOS Specific.
    /// This is called as part of Apple's 'Ask to buy' functionality,
    /// when a purchase is requested by a minor and referred to a parent
    /// for approval.
    /// 
    /// When the purchase is approved or rejected, the normal purchase events
    /// will fire.
    /// </summary>
    /// <param name="item">Item.</param>
    void OnDeferred(Product item)
    {
        Debug.Log("Purchase deferred: " + item.definition.id);
    }

    /// <summary>
    /// no is an index into m_Controller.products.all, so what it buys follows that array's order,
    /// not the product ids.
    /// </summary>
    public void Buy(int no)
    {
        if (m_PurchaseInProgress == true)
        {
            return;
        }

        Debug.Log("No: " + no);

        // The flag is set first, since the store may answer OnPurchaseFailed inside InitiatePurchase.
        m_PurchaseInProgress = true;
        m_Controller.InitiatePurchase(m_Controller.products.all[no]);
    }

    public void Update()
    {

    }
}
