// Stand-in for the iOS native plugin: the StoreKit manager (products from the game's product list;
// a restore finds nothing, as nothing is ever paid here), Game Center sign-in of a local player
// whose alias is the PLAYER_NAME setting, the native pop-up (prints a line), settings and logger.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum InAppPurchaseState { Purchased, Restored, Deferred, Failed }

public class ISN_Error
{
	public int Code { get; internal set; }
	public string Description { get; internal set; }
}

public class ISN_Result
{
	public bool IsSucceeded { get; internal set; }
	public ISN_Error Error { get; internal set; }
}

public class IOSStoreKitResult : ISN_Result
{
	public InAppPurchaseState State { get; internal set; }
	public string ProductIdentifier { get; internal set; }
}

public class IOSStoreKitRestoreResult : ISN_Result { }

public class IOSStoreKitVerificationResponse
{
	public string originalJSON { get; internal set; }
}

public class IOSProductTemplate
{
	public bool IsAvaliable { get; internal set; }
}

public class IOSInAppPurchaseManager : ISN_Singleton<IOSInAppPurchaseManager>
{
	public static event Action<ISN_Result> OnStoreKitInitComplete;
	public static event Action<IOSStoreKitResult> OnTransactionComplete;
	public static event Action<IOSStoreKitRestoreResult> OnRestoreComplete;
	public static event Action<IOSStoreKitVerificationResponse> OnVerificationComplete;

	public List<IOSProductTemplate> Products { get; private set; } = new List<IOSProductTemplate>();

	public void LoadStore()
	{
		Products = new List<IOSProductTemplate>();
		// Every product is marked available and success is reported before this returns; the real
		// manager asks the App Store for the products and reports later, when it answers.
		foreach (GoogleProductTemplate p in GoogleProductTemplate.LoadAll())
			Products.Add(new IOSProductTemplate { IsAvaliable = true });
		if (OnStoreKitInitComplete != null) OnStoreKitInitComplete(new ISN_Result { IsSucceeded = true });
	}

	public void RestorePurchases()
	{
		if (OnRestoreComplete != null) OnRestoreComplete(new IOSStoreKitRestoreResult { IsSucceeded = true });
	}
}

public static class IOSNativePopUpManager
{
	public static void showMessage(string title, string message)
	{
		Debug.Log("Dialog: " + title + " - " + message);
	}
}

public class GameCenterPlayerTemplate
{
	public string Alias { get; internal set; }
}

public static class GameCenterManager
{
	public static event Action<ISN_Result> OnAuthFinished;

	public static GameCenterPlayerTemplate Player { get; private set; }

	public static void init()
	{
		Player = new GameCenterPlayerTemplate { Alias = GooglePlayConnection.PlayerName };
		// Sign-in succeeds at once here; real Game Center authentication can fail.
		if (OnAuthFinished != null) OnAuthFinished(new ISN_Result { IsSucceeded = true });
	}
}

public class IOSNativeSettings
{
	public static IOSNativeSettings Instance { get; } = new IOSNativeSettings();

	public bool DisablePluginLogs;
}

public static class ISN_Logger
{
	public static void Log(object message, LogType type)
	{
		Debug.Log(type + ": " + message);
	}
}
