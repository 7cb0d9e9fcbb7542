/*
 * Static wrappers that call methods on the current Unity Android activity, or read Android build
 * fields, through the Java bridge. Each call fetches currentActivity again, and the class keeps no
 * state of its own. The only exception is CheckDeviceLanguage, which writes its result into
 * CorgiUserInfo. Some wrappers check the platform, catch exceptions and return a fallback value:
 * an empty string, "Nothing" or 0. The others make the Java call directly, so any failure
 * propagates to the caller.
 */
using System;

using UnityEngine;

public static class CorgiMobileNativeHelper
{
    /// <summary>
    /// 로밍, LTE 국가를 알수있으나, 특정단말에서 안된다함..
    /// </summary>
    /// <returns></returns>
    public static string GetMobileCountryCodeISO()
    {
        try
        {
            // On any non-Android platform the call is skipped and the method falls through to the
            // empty string. A Java exception also ends there, after its message is logged.
            if (Application.platform == RuntimePlatform.Android)
            {
                // The using blocks release the Java class and activity references as the return
                // leaves them.
                using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject obj = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        return obj.Call<string>("GetNetworkCountryIso");
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
        }

        return string.Empty;
    }

    public static void CheckAndroidPermission()
    {
        // This method has no platform check and no catch, so calling it off Android throws from
        // the Java bridge instead of returning.
        using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj = unity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj.Call("CheckPermission");
            }
        }
    }

    public static int GetAndroidPermissionState()
    {
        using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj = unity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The int is passed through unchanged; this class gives no meaning to its values.
                return obj.Call<int>("GetPermissionState");
            }
        }
    }

    public static int GetAndroidSdkVersion()
    {
        // "$" is how a nested Java class is named, and SDK_INT is read as a static field of
        // Build.VERSION.
        using (AndroidJavaClass version = new AndroidJavaClass("android.os.Build$VERSION"))
        {
            return version.GetStatic<int>("SDK_INT");
        }                
    }

    public static string GetMobileSimCountryISO()
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject obj = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        // Follows the same pattern as GetMobileCountryCodeISO, but asks the
                        // activity for the SIM country instead of the network country.
                        return obj.Call<string>("GetSimCountryIso");
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
        }

        return string.Empty;
    }

    public static string GetAppVersion()
    {
        // Unlike the guarded wrappers, these references are not disposed, and nothing checks the
        // platform first.
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject obj = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject pm = obj.Call<AndroidJavaObject>("getPackageManager");
        string packageName = obj.Call<string>("getPackageName");
        Debug.Log(packageName);
        // A flags value of 0 requests package info with no extra data; versionName is then read as
        // a field.
        AndroidJavaObject packageInfo = pm.Call<AndroidJavaObject>("getPackageInfo", packageName, 0);
        return packageInfo.Get<string>("versionName");

    }

    public static void ForceAndroidQuit()
    {
        System.Diagnostics.ProcessThreadCollection ptc = System.Diagnostics.Process.GetCurrentProcess().Threads;
        foreach (System.Diagnostics.ProcessThread pt in ptc)
        {
        }
        using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj = unity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // This call runs on every platform, because nothing here checks for Android first.
                obj.Call("ForceAndroidQuit");
            }
        }
    }

    public static void FakeAndroidQuit()
    {
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject obj = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // moveTaskToBack(true) sends the activity's task to the background without ending it. The
        // bool it returns is discarded.
        obj.Call<bool>("moveTaskToBack", true);
    }

    public static int GetBatteryStatusLevel()
    {
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject obj = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // The level is returned exactly as the activity reports it, with no platform check and no
        // catch.
        return obj.Call<int>("GetBatteryStatusLevel");
    }

    public static void CheckDeviceLanguage()
    {
        Debug.Log("GetDeviceLanguage");

        string lang = string.Empty;

        using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj = unity.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                lang = obj.Call<string>("GetDeviceLanguage");
            }
        }


        // A null or empty result is stored as "n/a", so after a successful call deviceLang is
        // never empty.
        if (String.IsNullOrEmpty(lang))
            CorgiUserInfo.Instance.deviceLang = "n/a";
        else
            CorgiUserInfo.Instance.deviceLang = lang;

    }

    public static string GetCoupon()
    {
        try
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                using (AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject obj = unity.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        return obj.Call<string>("GetCoupon");
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.Log(ex.Message);
        }

        // The fallback here is the word "Nothing", not an empty string, so callers that check for
        // a missing coupon must compare against that word.
        return "Nothing";
    }

	public static int GetStatusBarHeight()
	{
		try
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				using(AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (AndroidJavaObject obj = unity.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						return obj.Call<int>("GetStatusBarHeight");
					}
				}
			}
		}
		catch (System.Exception ex)
		{
			Debug.Log(ex.Message);
		}

		// Returns 0 off Android or when the Java call throws.
		return 0;
	}
		
}
