/*
 * Decides whether a promotional unlock applies. It needs both a current date before a fixed expiry
 * and a partner app detected on the Android device through JNI calls. Detection first walks the
 * installed applications and compares each lower-cased package name with a fixed list, returning
 * on the first match. If nothing matches, it asks the package manager whether any activity can
 * handle a VIEW intent for a custom check URI.
 */
using UnityEngine;
using System;

public static class AppOfTheDay
{
    #region PUBLIC
    public static bool isPromo()
    {
        // && evaluates left to right here, so the JNI package scan runs before the date test, even
        // after expiry.
        return isAppTurboUnlockable() && isDateOkay();
    }
    #endregion
    #region PRIVATE
    static bool isDateOkay()
    {
        DateTime expDate = new DateTime(2016, 09, 07);
        // Compares against the device's local clock, so changing that clock changes the result.
        return (DateTime.Now < expDate) ? true : false;
    }

    static bool isAppTurboUnlockable()
    {
        // Entries are lower-cased so that comparing them with the lower-cased installed names
        // ignores case.
        var appsToCheck = new string[]
        {
            "com.appturbo.appturboCA2015".ToLower(),
            "com.appturbo.appoftheday2015".ToLower(),
            "com.appturbo.appofthenight".ToLower()
        };

        //FIRST CHECK: get installed apps
        AndroidJavaClass pm = new AndroidJavaClass("android.content.pm.PackageManager");
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");

        int GET_META_DATA = pm.GetStatic<int>("GET_META_DATA");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject GetInstalledApps = packageManager.Call<AndroidJavaObject>("getInstalledApplications", GET_META_DATA);
        int length = GetInstalledApps.Call<int>("size");

        string packageName = null;
        for (int i = 0; i < length; i++)
        {
            AndroidJavaObject _obj = GetInstalledApps.Call<AndroidJavaObject>("get", i);

            //Caso o index i n seja vlido, pular
            try
            {
                // If reading or lower-casing an entry's packageName throws, that entry is logged
                // and skipped; the scan does not stop.
                packageName = _obj.Get<string>("packageName").ToLower();

                foreach (var app in appsToCheck)
                {
                    if (packageName.Equals(app))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                Debug.Log("Skipping package with index: " + i);
            }
        }

        //LAST CHECK: verify if app server is active, both for Unlock AND Add-on install
        AndroidJavaClass uri = new AndroidJavaClass("android.net.Uri");
        AndroidJavaClass intent = new AndroidJavaClass("android.content.Intent");

        string ACTION_VIEW = intent.GetStatic<string>("ACTION_VIEW");
        int FLAG_ACTIVITY_NEW_TASK = intent.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");
        int MATCH_DEFAULT_ONLY = pm.GetStatic<int>("MATCH_DEFAULT_ONLY");

        AndroidJavaObject oIntent = new AndroidJavaObject("android.content.Intent", ACTION_VIEW);
        oIntent.Call<AndroidJavaObject>("setFlags", FLAG_ACTIVITY_NEW_TASK);
        oIntent.Call<AndroidJavaObject>("setData", uri.CallStatic<AndroidJavaObject>("parse", "appturbo://check"));

        // Any activity that resolves this intent counts as detection, even when no listed package
        // matched above.
        AndroidJavaObject mInfo = packageManager.Call<AndroidJavaObject>("queryIntentActivities", oIntent, MATCH_DEFAULT_ONLY);

        length = mInfo.Call<int>("size");
        if (length > 0)
            return true;

        return false;
    }

    #endregion
}
