/*
 * Runs the in-app shop screen on Google Play billing. Enabling the component subscribes its
 * handlers to GoogleIABManager events and initialises billing. A billing-supported callback then
 * queries inventory for each shop item's product id, and the success handler consumes owned
 * purchases, fills in prices and sets canBuy. A completed purchase is matched to its ShopPack,
 * which is told Bought, and then consumed. ShowMenu and HideMenu open and close the panel, and
 * because HideMenu deactivates the object, closing the shop also unsubscribes every handler.
 */
using System.Collections.Generic;
using UnityEngine;
using Prime31;

[System.Serializable]
public class ShopMenu : MonoBehaviour
{
    public CustomButton backBtn;
    public BGFade bgFade;
    public AudioManager am;
    public CameraController cc;
    public ShopPack[] shopItems;
    public ShipBoard shipBoard;
    public GameObject catsMenu;
    public GameObject shipBuyMenu;
    public GameObject shipUpgradeMenu;
    /// <summary>
    /// Set false when billing is unsupported and true once an inventory query succeeds.
    /// </summary>
    public bool canBuy;
    public WaitingMenu waitingMenu;
    public Tips tipMenu;
    public virtual void Start()
    {
        backBtn.releaseFunc = HideMenu;
    }

    public virtual void QueryPuchase()
    {
        // One SKU per shop item, in the same order; the results arrive in
        // queryInventorySucceededEvent or queryInventoryFailedEvent.
        string[] skus = new string[shopItems.Length];
        for (int i = 0; i < shopItems.Length; i++)
        {
            skus[i] = shopItems[i].product;
        }
        GoogleIAB.queryInventory(skus);
    }

    /// <summary>
    /// Runs on every enable, so each subscription here is paired with a removal in OnDisable to
    /// keep handlers from piling up.
    /// </summary>
    public virtual void OnEnable()
    {
        Debug.Log("enable");        
        // Listens to all the IAB events
        GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

        // The Google Play key from the developer console
        var key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        // Init comes after subscribing, so the supported or not-supported result reaches this
        // component.
        GoogleIAB.init(key);
    }

    public virtual void OnDisable()
    {
        // Remove all event handlers
        GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }


    #region GUI開關

    public virtual void ShowMenu()
    {
        // The ship board list stays disabled while the shop is open.
        shipBoard.list.enabled = false;
        // The fade is placed 5 units further along z than the menu, for example at z -5 for a menu
        // at z -10.
        bgFade = cc.ShowFade(transform.position.z + 5);
        gameObject.SetActive(true);
        am.PlaySound(am.menuPull);	
        var scale = transform.localScale;
        scale.x = 0.8f;			
        transform.localScale = scale;				
        scale = transform.localScale;
        scale.y = 0.8f;
        transform.localScale = scale;
        // Same 0.8-to-1 spring pop as the result menu, but it follows the time scale.
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.2f, "easetype", iTween.EaseType.spring));
        TimerController.LogEvent("GotoShop");
    }

    public virtual void HideMenu()
    {
        // The list is re-enabled only when none of the three other menus is still active.
        if (!catsMenu.activeInHierarchy && !shipBuyMenu.activeInHierarchy && !shipUpgradeMenu.activeInHierarchy)
        {
            shipBoard.list.enabled = true;           
        }
        am.PlaySound(am.menuPush);
        // bgFade can be null if HideMenu runs before ShowMenu has assigned it.
        if (bgFade != null)
        {
            bgFade.Hide();
        }
        gameObject.SetActive(false);
    }
    #endregion


    #region Events
    public virtual void billingSupportedEvent()
    {            
        Debug.Log("billingSupportedEvent");
        QueryPuchase();
    }


    public virtual void billingNotSupportedEvent(string error)
    {
        Debug.Log("billingNotSupportedEvent: " + error);
        canBuy = false;
        tipMenu.ShowMenu("Billing is not supported.");
    }


    public virtual void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log("queryInventorySucceededEvent");
        Utils.logObject(purchases);
        Utils.logObject(skus);		

        // Every owned purchase in the Purchased state is consumed, so the product can be bought
        // again.
        for (int i = 0; i < purchases.Count; i++)
        {
            if (purchases[i].purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
            {
                GoogleIAB.consumeProduct(purchases[i].productId);                
            }
        }
        // Each returned SKU is compared with every shop item, so duplicate product ids all get the
        // price; for example, 3 SKUs and 4 items make 12 comparisons.
        for (int i = 0; i < skus.Count; i++)
        {
            for (int j = 0; j < shopItems.Length; j++)
            {
                if (skus[i].productId == shopItems[j].product)
                {
                    shopItems[j].textMoney.text = skus[i].price;
                }
            }

        }
        canBuy = true;
    }


    public virtual void queryInventoryFailedEvent(string error)
    {
        Debug.Log("queryInventoryFailedEvent: " + error);
        tipMenu.ShowMenu("Connect error.");
    }


    public virtual void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
    }


    public virtual void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);
        // Only the first item with a matching product id is granted; if none matches, nothing is
        // granted.
        for (int i = 0; i < shopItems.Length; i++)
        {
            if (purchase.productId == shopItems[i].product)
            {
                Debug.Log(purchase.productId + " got !");
                shopItems[i].Bought();
                break;
            }
        }
        Debug.Log(purchase.productId + " is bought !");
        // Consumption follows the grant whether or not an item matched.
        GoogleIAB.consumeProduct(purchase.productId);
    }


    public virtual void purchaseFailedEvent(string error)
    {
        Debug.Log("purchaseFailedEvent: " + error);
        tipMenu.ShowMenu("Purchased failed.");
    }


    public virtual void consumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("consumePurchaseSucceededEvent: " + purchase);
    }


    /// <summary>
    /// Failures are only logged.
    /// </summary>
    public virtual void consumePurchaseFailedEvent(string error)
    {
        Debug.Log("consumePurchaseFailedEvent: " + error);       
    }
    #endregion
}
