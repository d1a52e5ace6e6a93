/*
 * Keeps UI text and a set of shared static strings in step with the language chosen in
 * SmartLocalization. OnEnable subscribes to the manager's language-change event and re-applies the
 * language stored under the "CurrentLanguage" player pref. The event handler then writes this
 * object's own Text from stringKey and refills every static string from fixed "ba." keys. A
 * one-shot region callback from ScrollRectSnap, hooked in Awake, picks a default language code
 * only when no preference is stored yet, and then unhooks itself. ChangetheLanguage stores and
 * applies an explicit choice, and OnDisable and OnDestroy undo the subscriptions.
 */
using System.Collections.Generic;
using System.Text;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class SmartLocalization_Taltaren : MonoBehaviour {



/// <summary>
/// Key looked up for this GameObject's own Text component. It is read only when a Text is attached
/// to the same GameObject, so it can stay empty on objects that only refresh the shared statics.
/// </summary>
public string stringKey;
/// <summary>
/// Holds the last value written to the attached Text; it is assigned only when that Text exists.
/// </summary>
private string localizedString;


/// <summary>
/// These statics are shared by every instance and overwritten on each language change by whichever
/// subscribed instance handles it. All instances read the same keys from the same manager, so the
/// values agree. They stay null until OnChangeLanguage first runs, so code that reads them earlier
/// gets null.
/// </summary>
public static string rateTitle;
public static string rateBody;
public static string rateNever;
public static string rateLater;
public static string rateNow;


public static string yes;
public static string no;




public static string level;



public static string signin;

public static string signout;



public static string unlockpractice;
public static string unlock100m;
public static string unlockshotput;
public static string unlockdiscus;
public static string unlockhammer;
public static string unlockjavelin;
public static string unlocklongjump;
public static string unlockhighjump;
public static string unlockhurdles;


public static string watchAd;
public static string gemContinue;
public static string gemsContinue;


public static string pointsRemaining;



/// <summary>
/// Filled from "ba.onyourmark", "ba.set" and "ba.go", together with the event names and powerlock
/// below, all in OnChangeLanguage.
/// </summary>
public static string mark;
public static string getset;
public static string go;
public static string powerlock;
public static string hurdles;
public static string shotput;
public static string discus;
public static string hammer;
public static string highjump;
public static string longjump;
public static string javelin;


static Dictionary<string, int> gf;

 /// <summary>
 /// Awake runs once per object, so changeLang is hooked once. It removes itself after its first
 /// call, and OnDestroy removes it in case it never fired.
 /// </summary>
 void Awake ()
    {
        ScrollRectSnap.myLocale += new ScrollRectSnap.localHandler(changeLang);
    }
    
 void  OnEnable() 
    {
        // OnEnable runs again on every re-enable, so the handler removed by OnDisable is added
        // back before the stored language is applied again.
        LanguageManager languageManager = LanguageManager.Instance;
        languageManager.OnChangeLanguage += OnChangeLanguage;
        // PlayerPrefs.GetString returns an empty string when the key was never set, for example on
        // a first launch before changeLang or ChangetheLanguage has stored anything.
        languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
         
        
    }



/// <summary>
/// A region code only sets a first-run default, because a stored preference always wins: both
/// branches of every case end in the same ChangeLanguage call on the stored value. For example,
/// "MX" with nothing stored saves "es" and applies "es", while "MX" after the user chose "fr"
/// applies "fr". "CN" and "HK" both map to "zh-CHS", "ES" and "MX" to "es", and any unlisted code
/// falls to the default "en".
/// </summary>
public void changeLang(string thisLocale)
    {
         LanguageManager languageManager = LanguageManager.Instance;
        languageManager.OnChangeLanguage += OnChangeLanguage;

        switch (thisLocale)
        {
            case "CN":
             // Writing the default before reading it back means the later ChangeLanguage call and
             // any future OnEnable read the same persisted value.
             if (PlayerPrefs.GetString("CurrentLanguage") == string.Empty)
                 {
                     PlayerPrefs.SetString("CurrentLanguage", "zh-CHS");
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 else
                 {
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 break;

            case "HK":

                 if (PlayerPrefs.GetString("CurrentLanguage") == string.Empty)
                 {
                     PlayerPrefs.SetString("CurrentLanguage", "zh-CHS");
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 else
                 {
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 break;

            case "KR":
             if (PlayerPrefs.GetString("CurrentLanguage") == string.Empty)
                 {
                     PlayerPrefs.SetString("CurrentLanguage", "ko");
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 else
                 {
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 break;
            case "FR":
             if (PlayerPrefs.GetString("CurrentLanguage") == string.Empty)
                 {
                     PlayerPrefs.SetString("CurrentLanguage", "fr");
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 else
                 {
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 break;
            case "IT":
             if (PlayerPrefs.GetString("CurrentLanguage") == string.Empty)
                 {
                     PlayerPrefs.SetString("CurrentLanguage", "it");
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 else
                 {
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 break;
            case "DE":
                 if (PlayerPrefs.GetString("CurrentLanguage") == string.Empty)
                 {
                     PlayerPrefs.SetString("CurrentLanguage", "de");
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 else
                 {
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 break;
            case "JP":
                 if (PlayerPrefs.GetString("CurrentLanguage") == string.Empty)
                 {
                     PlayerPrefs.SetString("CurrentLanguage", "ja");
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 else
                 {
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 break;
            case "RU":
                 if (PlayerPrefs.GetString("CurrentLanguage") == string.Empty)
                 {
                     PlayerPrefs.SetString("CurrentLanguage", "ru");
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 else
                 {
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 break;
            case "ES":
                 if (PlayerPrefs.GetString("CurrentLanguage") == string.Empty)
                 {
                     PlayerPrefs.SetString("CurrentLanguage", "es");
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 else
                 {
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 break;
            case "MX":
                 if (PlayerPrefs.GetString("CurrentLanguage") == string.Empty)
                 {
                     PlayerPrefs.SetString("CurrentLanguage", "es");
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 else
                 {
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 break;
            case "PT":
                 if (PlayerPrefs.GetString("CurrentLanguage") == string.Empty)
                 {
                     PlayerPrefs.SetString("CurrentLanguage", "pt");
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 else
                 {
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 break;
            case "AE":
                 if (PlayerPrefs.GetString("CurrentLanguage") == string.Empty)
                 {
                     PlayerPrefs.SetString("CurrentLanguage", "ar");
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 else
                 {
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 break;
             default:
                 if (PlayerPrefs.GetString("CurrentLanguage") == string.Empty)
                 {
                     PlayerPrefs.SetString("CurrentLanguage", "en");
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 else
                 {
                     languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));
                 }
                 break;
        }
        // Unhooking here means the region default is applied once per object, and later locale
        // events no longer reach this component.
        ScrollRectSnap.myLocale -= new ScrollRectSnap.localHandler(changeLang);
         languageManager.OnChangeLanguage -= OnChangeLanguage;
    }




void Update()
{

}



public void ChangetheLanguage(string language)
    {
        LanguageManager languageManager = LanguageManager.Instance;
         
        
    // Persisting the choice lets OnEnable and later launches reuse it. Because the pref is no
    // longer empty, changeLang will not overwrite it with a region default.
    PlayerPrefs.SetString("CurrentLanguage", language);
        
        languageManager.ChangeLanguage(PlayerPrefs.GetString("CurrentLanguage"));

        // The handler is added after ChangeLanguage; the copy from OnEnable already ran for it.
        // It is removed first, so repeated calls keep one copy, which OnDisable removes.
        languageManager.OnChangeLanguage -= OnChangeLanguage;
        languageManager.OnChangeLanguage += OnChangeLanguage;

    }

    /// <summary>
    /// HasInstance guards teardown so this does not create a fresh manager while the scene unloads
    /// just to unsubscribe. OnEnable adds the handler again.
    /// </summary>
    void OnDisable()
    {
        if (LanguageManager.HasInstance)
        {
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
    }

    /// <summary>
    /// Removing a delegate that is not subscribed does nothing, so unsubscribing changeLang here is
    /// harmless when it already removed itself after its first call.
    /// </summary>
    void OnDestroy()
    {
        if (LanguageManager.HasInstance)
        {
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
        ScrollRectSnap.myLocale -= new ScrollRectSnap.localHandler(changeLang);
    }
    
    /// <summary>
    /// Every lookup reads from the manager passed in by the event, so the values come from the
    /// language that was just loaded.
    /// </summary>
    void OnChangeLanguage(LanguageManager thisLanguageManager)
    {

        // The null check lets objects without a Text still refresh the shared statics below. Only
        // the Text write is skipped for them.
        if (gameObject.GetComponent<Text>() != null)
        {
            // If stringKey is empty or missing from the language file, the text gets whatever
            // GetTextValue returns for it.
            localizedString = thisLanguageManager.GetTextValue(stringKey);
            gameObject.GetComponent<Text>().text = localizedString;
        }



        // The keys below are fixed "ba." entries and must exist in every language file for the
        // matching static to hold text in that language.
        rateTitle = thisLanguageManager.GetTextValue("ba.ratetitle");

        rateBody = thisLanguageManager.GetTextValue("ba.ratebody");
        rateNever = thisLanguageManager.GetTextValue("ba.never");
        rateLater = thisLanguageManager.GetTextValue("ba.remind");
        rateNow = thisLanguageManager.GetTextValue("ba.rate");

        watchAd = thisLanguageManager.GetTextValue("ba.ad");

        // Two keys are kept, "ba.gem" and "ba.gems", so callers can choose the singular or plural
        // wording.
        gemContinue = thisLanguageManager.GetTextValue("ba.gem");
        gemsContinue = thisLanguageManager.GetTextValue("ba.gems");



        pointsRemaining = thisLanguageManager.GetTextValue("ba.pointsleft");

        mark = thisLanguageManager.GetTextValue("ba.onyourmark");
        getset = thisLanguageManager.GetTextValue("ba.set");
        go = thisLanguageManager.GetTextValue("ba.go");
        hurdles = thisLanguageManager.GetTextValue("ba.hurdles");

        shotput = thisLanguageManager.GetTextValue("ba.shotput");
        hammer = thisLanguageManager.GetTextValue("ba.hammer");
        discus = thisLanguageManager.GetTextValue("ba.discus");
        longjump = thisLanguageManager.GetTextValue("ba.longjump");
        highjump = thisLanguageManager.GetTextValue("ba.highjump");
        javelin = thisLanguageManager.GetTextValue("ba.javelin");
        powerlock = thisLanguageManager.GetTextValue("ba.powerlock");

        yes = thisLanguageManager.GetTextValue("ba.yes");

        no = thisLanguageManager.GetTextValue("ba.no");

        // One unlock message is kept per event, each read from its own "ba.unlock" key.
        unlockpractice = thisLanguageManager.GetTextValue("ba.unlockpractice");

        unlock100m = thisLanguageManager.GetTextValue("ba.unlock100m");

        unlockshotput = thisLanguageManager.GetTextValue("ba.unlockshotput");

        unlockdiscus = thisLanguageManager.GetTextValue("ba.unlockdiscus");

        unlockhammer = thisLanguageManager.GetTextValue("ba.unlockhammer");

        unlockjavelin = thisLanguageManager.GetTextValue("ba.unlockjavelin");

        unlocklongjump = thisLanguageManager.GetTextValue("ba.unlocklongjump");

        unlockhighjump = thisLanguageManager.GetTextValue("ba.unlockhighjump");

        unlockhurdles = thisLanguageManager.GetTextValue("ba.unlockhurdles");



        // The level and sign-in labels are refreshed last. Each language change rewrites all of
        // these statics, including ones that did not change.
        level = thisLanguageManager.GetTextValue("ba.level");

        signin = thisLanguageManager.GetTextValue("ba.signin");

        signout = thisLanguageManager.GetTextValue("ba.signout");






    }

}
