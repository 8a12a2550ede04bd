/*
 * Wraps a native Android plugin class through AndroidJavaClass. Init must run first, because every
 * other method returns early, or returns false, while the plugin handle is null. Start and Stop
 * also check usage-stats permission first and do nothing without it.
 */
using UnityEngine;

public static class SystemBlocker
{
    private static AndroidJavaClass plugin;

    /// <summary>
    /// Runs only once: later calls return at the null check and ignore a different
    /// bundleIdentifier.
    /// </summary>
    public static void Init(string bundleIdentifier)
    {
        if (plugin != null)
        {
            return;
        }

        Debug.Log("SystemBlocker - Init: " + bundleIdentifier);

        AndroidJavaClass jUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The plugin's init receives the running Unity activity, taken from
        // UnityPlayer.currentActivity.
        AndroidJavaObject jCurrentActivity = jUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        plugin = new AndroidJavaClass("com.r7developers.unityplugin.Plugin");
        plugin.CallStatic("init", jCurrentActivity, bundleIdentifier);
    }

    public static void RequestUsageStatsPermission()
    {
        if (plugin == null)
        {
            return;
        }

        Debug.Log("SystemBlocker - RequestUsageStatsPermission");

        plugin.CallStatic("requestUsageStatsPermission");
    }

    public static bool HasUsageStatsPermission()
    {
        if (plugin == null)
        {
            return false;
        }

        Debug.Log("SystemBlocker - HasUsageStatsPermission");

        return plugin.CallStatic<bool>("hasUsageStatsPermission");
    }

    public static bool NeedsUsageStatsPermission()
    {
        if (plugin == null)
        {
            return false;
        }

        Debug.Log("SystemBlocker - NeedsUsageStatsPermission");

        return plugin.CallStatic<bool>("needsUsageStatsPermission");
    }

    public static void Start()
    {
        if (plugin == null)
        {
            return;
        }

        // This also logs through HasUsageStatsPermission, so each Start writes two log lines.
        if(!HasUsageStatsPermission())
        {
            return;
        }

        Debug.Log("SystemBlocker - Start");

        plugin.CallStatic("start");
    }

    public static void Stop()
    {
        if (plugin == null)
        {
            return;
        }

        if (!HasUsageStatsPermission())
        {
            return;
        }

        Debug.Log("SystemBlocker - Stop");

        plugin.CallStatic("stop");
    }

    public static void OpenSettings()
    {
        if (plugin == null)
        {
            return;
        }

        Debug.Log("SystemBlocker - OpenSettings");

        plugin.CallStatic("openSettings");
    }
}
