// Stand-in for the Android in-app billing plugin. Products come from the game's product list
// (Resources/products.json). A purchase answers unpaid: no payment is ever taken here. Only a
// test's own call to PayNextPurchase makes the next purchase succeed.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

public class GoogleProductTemplate
{
	internal string SKU { get; set; }
	public string Title { get; internal set; }
	public string Price { get; internal set; }

	internal static List<GoogleProductTemplate> LoadAll()
	{
		List<GoogleProductTemplate> list = new List<GoogleProductTemplate>();
		JsonData data = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "products.json")));
		for (int i = 0; i < data.Count; i++)
			list.Add(new GoogleProductTemplate { SKU = (string)data[i]["SKU"], Title = (string)data[i]["Title"], Price = (string)data[i]["Price"] });
		return list;
	}
}

public class GooglePurchaseTemplate
{
	public string SKU { get; internal set; }
}

public class BillingResult
{
	public bool IsSuccess { get; internal set; }
	public int Response { get; internal set; }
	public string Message { get; internal set; }
	public GooglePurchaseTemplate Purchase { get; internal set; }
}

public class AndroidInventory
{
	public List<GoogleProductTemplate> Products { get; internal set; } = new List<GoogleProductTemplate>();

	public GoogleProductTemplate GetProductDetails(string sku)
	{
		return Products.Find(p => p.SKU == sku);
	}
}

public class AndroidInAppPurchaseManager
{
	static AndroidInAppPurchaseManager client;
	bool payNext;

	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;

	public static AndroidInAppPurchaseManager Client
	{
		get
		{
			if (client == null) client = new AndroidInAppPurchaseManager();
			return client;
		}
	}

	public AndroidInventory Inventory { get; private set; } = new AndroidInventory();

	public void Connect()
	{
		// Setup reports success at once, without connecting, unlike the real billing client, which
		// must connect to Google Play and can fail.
		if (ActionBillingSetupFinished != null) ActionBillingSetupFinished(new BillingResult { IsSuccess = true, Message = "Billing ready" });
	}

	public void RetrieveProducDetails()
	{
		Inventory = new AndroidInventory { Products = GoogleProductTemplate.LoadAll() };
		if (ActionRetrieveProducsFinished != null) ActionRetrieveProducsFinished(new BillingResult { IsSuccess = true, Message = "Products loaded" });
	}

	public void Purchase(string sku)
	{
		bool paid = payNext;
		payNext = false;
		BillingResult result = new BillingResult { IsSuccess = paid, Purchase = new GooglePurchaseTemplate { SKU = sku } };
		result.Response = paid ? 0 : 1;
		result.Message = paid ? "Purchased" : "Not paid";
		if (ActionProductPurchased != null) ActionProductPurchased(result);
	}

	// For tests only: the next purchase is paid.
	public void PayNextPurchase()
	{
		payNext = true;
	}
}

public static class AndroidMessage
{
	public static void Create(string title, string message)
	{
		// This stub only logs the text; the real call shows an Android dialog.
		Debug.Log("Dialog: " + title + " - " + message);
	}
}
