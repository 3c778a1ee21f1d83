/*
 * Static Unity bridge that forwards ad requests for banners, interstitials and native ads to a
 * Java object on Android, along with browser opening, an impression notice and app shutdown. Each
 * public method returns at once in the Windows editor. Otherwise it fetches the Java object
 * through a lazily cached lookup and invokes a Java method by name, passing its arguments through
 * unchanged. That object is looked up once and reused for the rest of the process.
 */
using UnityEngine;


public class CaulyPlugin
{

	/// <summary>
	/// Null until the first lookup; after that, every call reuses this handle.
	/// </summary>
	private static AndroidJavaObject currActivity = null;

    private static AndroidJavaObject GetAndroidJavaObject()
    {
        Debug.Log("currActivity1");
        if (currActivity == null)
        {
            Debug.Log("currActivity2");
            // The using block disposes only the class handle, while the returned instance is kept.
            // If the static call yields null, the field stays null and the lookup repeats on the
            // next call.
            using (AndroidJavaClass plugin = new AndroidJavaClass("kr.co.mediawork.caulyplugin.CaulyActivity"))
            {
                currActivity = plugin.CallStatic<AndroidJavaObject>("instance");
            }
            Debug.Log("currActivity3");

        }
        return currActivity;
    }

    public static void InitActivity(string receiveName, string code, bool isVertical)
    {
        // Only the Windows editor is skipped; any other non-Android platform still reaches the
        // Java call.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        Debug.Log("currActivity4");
        GetAndroidJavaObject().Call("init", receiveName, code, isVertical);
    }

    public static void TestMethod(string name)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        GetAndroidJavaObject().Call("TestMethod", name);
    }

    public static void SetupBanner(bool isUp)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        GetAndroidJavaObject().Call("SetupBanner", isUp);
    }

    public static void ShowBanner()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        GetAndroidJavaObject().Call("ShowBanner");
    }

    public static void HideBanner()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        GetAndroidJavaObject().Call("HideBanner");
    }


    public static void LoadInterstitial()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        // The Java method names differ from the C# names, so a rename on either side must keep
        // these strings in step.
        GetAndroidJavaObject().Call("LoadInterstitialAd");
    }

    public static void ShowInterstitial()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        GetAndroidJavaObject().Call("ShowInterstitialAd");
    }



    public static void LoadNativeAd()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        GetAndroidJavaObject().Call("LoadNative");
    }

    public static void CloseNativeAd()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        GetAndroidJavaObject().Call("CloseNative");
    }


    public static void OpenBrowser()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        GetAndroidJavaObject().Call("OpenBrowser");
    }

    public static void SendImpressInform()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        GetAndroidJavaObject().Call("SendImpressInform");
    }





    public static void DestroyApp()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        GetAndroidJavaObject().Call("DestroyApp");
    }
}
