/*
 * Connects the game's purchase buttons to the Android and iOS store plugins and grants rewards
 * once a store reports a completed purchase or restore. Awake subscribes the store callbacks and
 * starts both store connections. On Android the chain runs billing connected, then product details
 * retrieved, then inventory logged. buyItem shows a blocker image and maps button ids to store
 * product ids. Completed transactions reach UnlockProducts, which updates saved PlayerPrefs values
 * and raises myPurchase. The iOS transaction callback hides the blocker again through unblockme.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

using System.IO;
using Prime31;


public class BAInAppPurchase : MonoBehaviour
{
	/// <summary>
	/// Store product ids. UnlockProducts switches on these exact strings, so the stores must report
	/// the same values back.
	/// </summary>
	public  const string removeads = "removeadsba";

	
	public  const string packageone = "beginnerbundleba";
	
	
	public  const string packagetwo = "amateurbundleba";
	
	
	public  const string packagethree = "probundleba";
	
	
	public  const string packagefour = "elitebundleba";

	/// <summary>
	/// updatePricing fills these labels by index: 0 to 3 for the four bundles in order and 4 for
	/// remove-ads, so the array needs at least five entries.
	/// </summary>
	public Text[] PurchaseTXT ;

	private static bool _isInited;

	/// <summary>
	/// Static, so it outlives scene reloads. Only the first Awake subscribes the handlers, which
	/// keeps later instances from registering them a second time.
	/// </summary>
	private static bool IsInitialized = false;

	/// <summary>
	/// Buttons pass mixed-case ids such as "BeginnerBundleBA", and these are mapped to the
	/// lowercase store ids. An id that matches no case starts no purchase, and the blocker stays
	/// enabled.
	/// </summary>
	public void buyItem(string productId){
		blocker.GetComponent<Image>().enabled = true;
		switch(productId)
		{
		case "removeadsBA":
			print("tried android remove ads purchase");
			AndroidInAppPurchaseManager.Client.Purchase(removeads);
			break;
		case "BeginnerBundleBA":
			AndroidInAppPurchaseManager.Client.Purchase(packageone);
			break;
		case "AmateurBundleBA":
			AndroidInAppPurchaseManager.Client.Purchase(packagetwo);
			break;
		case "ProBundleBA":
			AndroidInAppPurchaseManager.Client.Purchase(packagethree);
			break;
		case "EliteBundleBA":
			AndroidInAppPurchaseManager.Client.Purchase(packagefour);
			break;
		}
	}

	/// <summary>
	/// Restored items arrive in OnTransactionComplete with the Restored state and are granted
	/// there. OnRestoreComplete only reports the overall result.
	/// </summary>
	public void restorePurchasedstuff(){

		IOSInAppPurchaseManager.Instance.RestorePurchases();

	}

	public void makeXPTransaction(){

	}

	/// <summary>
	/// The Android and iOS handlers are subscribed before Connect and LoadStore are called, so that
	/// the first callbacks are not missed.
	/// </summary>
	void Awake() {
		if(!IsInitialized) {
			AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
			AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
			AndroidInAppPurchaseManager.Client.Connect();

			IOSInAppPurchaseManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
			IOSInAppPurchaseManager.OnTransactionComplete += OnTransactionComplete;
			IOSInAppPurchaseManager.OnRestoreComplete += OnRestoreComplete;
			IOSInAppPurchaseManager.OnVerificationComplete += HandleOnVerificationComplete;
			IOSInAppPurchaseManager.Instance.LoadStore();
			IsInitialized = true;
		}
		
	}

	public GameObject blocker;

	/// <summary>
	/// Called from OnStoreKitInitComplete. For each product it reads the store's price string and
	/// shows it on that product's label. If the store price is unavailable, a fixed price is shown
	/// instead.
	/// </summary>
	private void updatePricing() {

			if(AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(packageone).Price.ToString() != null){
			

			// For example, the store string "2.99 $" is shown as "$2.99". Any other string is
			// shown unchanged.
			if(AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(packageone).Price.ToString() == "2.99 $"){
				PurchaseTXT[0].text = "$2.99";
			}else{
				PurchaseTXT[0].text = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(packageone).Price.ToString();
			}
			}else{
			
				PurchaseTXT[0].text = "$2.99";
			}
			if(AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(packagetwo).Price.ToString() != null){
				
				if(AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(packagetwo).Price.ToString() == "4.99 $"){
					PurchaseTXT[1].text = "$4.99";
				}else {
					PurchaseTXT[1].text = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(packagetwo).Price.ToString();
				}
			}else{
				
				PurchaseTXT[1].text = "$4.99";
			}
			if(AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(packagethree).Price.ToString() != null){

				if(AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(packagethree).Price.ToString() == "9.99 $"){
					PurchaseTXT[2].text = "$9.99";
				}else {
					PurchaseTXT[2].text = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(packagethree).Price.ToString();
				}
			}else{
				
				PurchaseTXT[2].text = "$9.99";
			}
			if(AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(packagefour).Price.ToString() != null){
				

				if(AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(packagefour).Price.ToString() == "19.99 $"){
					PurchaseTXT[3].text = "$19.99";
				}else {
					PurchaseTXT[3].text = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(packagefour).Price.ToString();
				}
			}else{
				
				PurchaseTXT[3].text = "$19.99";
			}
			
			
			
			if(AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(removeads).Price.ToString() != null){
				
				
				if(AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(removeads).Price.ToString() == "1.99 $"){
					PurchaseTXT[4].text = "$1.99";
				}else {
					PurchaseTXT[4].text = AndroidInAppPurchaseManager.Client.Inventory.GetProductDetails(removeads).Price.ToString();
				}
			}else{
				
				PurchaseTXT[4].text = "$1.99";
			}
			
			
	}

	/// <summary>
	/// Grants by product id. Remove-ads sets "Ads" to 1, and the bundles add 35, 64, 130 or 355
	/// gems. An id that matches no case grants nothing and does not raise myPurchase.
	/// </summary>
	static private void UnlockProducts(string productIdentifier) {
		switch(productIdentifier) {

		case removeads:
			
			PlayerPrefs.SetInt("Ads",1);
			myPurchase(true);
			break;

		case packageone:
			
			// The saved total is read, increased and written back. For example, 100 gems plus the
			// beginner bundle gives 135. A missing key reads as 0.
			PlayerPrefs.SetInt("gems",PlayerPrefs.GetInt("gems")+35);
			myPurchase(true);
			break;
		case packagetwo:

			PlayerPrefs.SetInt("gems",PlayerPrefs.GetInt("gems")+64);
			myPurchase(true);
			break;

		case packagethree:

			PlayerPrefs.SetInt("gems",PlayerPrefs.GetInt("gems")+130);
			myPurchase(true);
			break;
		case packagefour:

			PlayerPrefs.SetInt("gems",PlayerPrefs.GetInt("gems")+355);
			myPurchase(true);

			break;




			
		}
		
	}
	
	/// <summary>
	/// Purchased and Restored both grant the product. Deferred does nothing, and Failed logs the
	/// error code and description.
	/// </summary>
	public void OnTransactionComplete(IOSStoreKitResult result) {
		Debug.Log("OnTransactionComplete: " + result.ProductIdentifier);
		Debug.Log("OnTransactionComplete: state: " + result.State.ToString());
		
		switch(result.State) {
		case InAppPurchaseState.Purchased:
			UnlockProducts(result.ProductIdentifier);
			break;
		case InAppPurchaseState.Restored:
			UnlockProducts(result.ProductIdentifier);
			break;
		case InAppPurchaseState.Deferred:

			break;
		case InAppPurchaseState.Failed:

			Debug.Log("Transaction failed with error, code: " + result.Error.Code);
			Debug.Log("Transaction failed with error, description: " + result.Error.Description);
			break;
		}
		// Runs after every state, including Deferred, so the blocker is hidden whatever the
		// outcome. A popup follows only when the transaction failed.
		unblockme();
		if (result.State == InAppPurchaseState.Failed) {
			IOSNativePopUpManager.showMessage("Transaction Failed", "Error code: " + result.Error.Code + "\nError description:" + result.Error.Description);
		} else {

		}
		
	}
	/// <summary>
	/// Android purchase result. On success the SKU is granted, and on failure a dialog shows the
	/// response code and message.
	/// </summary>
	private static void OnProductPurchased(BillingResult result) {
		if(result.IsSuccess) {
			
			UnlockProducts(result.Purchase.SKU);
		} else {
			
			AndroidMessage.Create("Product Purchase Failed", result.Response.ToString() + " " + result.Message);
		}
		
		Debug.Log("Purchased Responce: " + result.Response.ToString() + " " + result.Message);
	}

	public void unblockme(){

		blocker.GetComponent<Image>().enabled = false;
	}
	
	private void OnRestoreComplete(IOSStoreKitRestoreResult res) {
		if (res.IsSucceeded) {
			IOSNativePopUpManager.showMessage("Success", "Restore Complete");
		} else {
			IOSNativePopUpManager.showMessage("Error: " + res.Error.Code, res.Error.Description);
		}
	}
	
	
	private void HandleOnVerificationComplete(IOSStoreKitVerificationResponse response) {
		
		Debug.Log("ORIGINAL JSON: " + response.originalJSON);
	}

	
	/// <summary>
	/// Counts the available iOS products for the log, then fills the price labels.
	/// </summary>
	private void OnStoreKitInitComplete(ISN_Result result) {
		if (result.IsSucceeded) {
			int availableProductsCount = 0;
			foreach (IOSProductTemplate tpl in IOSInAppPurchaseManager.instance.Products) {
				if (tpl.IsAvaliable) {
					availableProductsCount++;
				}
			}
			updatePricing();
			Debug.Log("StoreKit Init Succeeded Available products count: " + availableProductsCount);
		} else {
			
		}
	}
	/// <summary>
	/// The handler unsubscribes itself, so it runs once per connection attempt. The retrieval
	/// handler is subscribed before the details are requested.
	/// </summary>
	private static void OnBillingConnected(BillingResult result) {
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		
		if(result.IsSuccess) {
			//Store connection is Successful. Next we loading product and customer purchasing details
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
		}
		
		Debug.Log("Connection Responce: " + result.Response.ToString() + " " + result.Message);
	}
	
	/// <summary>
	/// Unsubscribes itself as well. Only a successful retrieval logs the inventory and sets
	/// _isInited.
	/// </summary>
	private static void OnRetrieveProductsFinised(BillingResult result) {
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		
		
		if(result.IsSuccess) {
			//we have all data about products and purchases here
			UpdateStoreData();
			_isInited = true;
		} else {
		}
	}
	
	
	static private void UpdateStoreData() {
		//inventory data is loaded, lets track it
		
		
		foreach(GoogleProductTemplate googleProduct in AndroidInAppPurchaseManager.Client.Inventory.Products) {
			Debug.Log("Loaded product: " + googleProduct.Title);
		}
	}



	public delegate void realPurchEventHandler(bool local);
	/// <summary>
	/// Raised with true by UnlockProducts after each grant.
	/// </summary>
	public static event realPurchEventHandler myPurchase;
	

	
	
	
	
}
