/*
 * Holds process-wide switches and the project configuration: feature flags, cheat, bot and
 * developer toggles, the time scale to apply, the allowed campaign set and a game identifier taken
 * from the bundle ID. The project config is set once, either passed in or loaded from a resource,
 * and later calls keep the first one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Both virtual flags report false unless a derived class overrides them.
/// </summary>
public class Setup
{
    public virtual bool editorEnabled
    {
        get { return false; }
    }

    public virtual bool LegacyDeviceUniqueIdentifier
    {
        get { return false; }
    }
}

public static class GlobalSetup
{
    public static float defaultTimeScale = 1;
    public static float botTimeScale = 10;
    public static bool alphaAnimations = true;
    public static string gameId = string.Empty;

    internal static string deviceID;
    public static bool fakeFriends;
    internal static bool allowFullScreen = true;
    internal static bool allowScreenShots = true;
    internal static bool alphaAnimationsPopups = true;
    public static bool cheats;
    public static bool saveAutoMerge = true;
    public static bool pauseOnLostFocus;
    public static BuildTargetGroupDaldeRio platform;
    public static bool showFps;
    public static bool nguiEnabled = true;
    public static bool fakePurchases;
    internal static bool bot;
    internal static bool showLog;
    internal static bool developer;

    public static bool ShowPremiumAndAdsPopup()
    {
        return ShowAds();
    }

    public static bool IsVipEnabled()
    {
        return false;
    }

    public static bool ShowAds()
    {
        return false;
    }

    public static bool ShowTutorial()
    {
        return false;
    }

    public static bool SpawnBigTextOnStar()
    {
        return false;
    }

    /// <summary>
    /// Bot mode runs at botTimeScale, 10 by default, instead of defaultTimeScale.
    /// </summary>
    public static float GetTimeScale()
    {
        return bot ? botTimeScale : defaultTimeScale;
    }

    internal static HashSet<Campaign> AllowedCampaigns = new HashSet<Campaign>
    {
        Campaign.FirstCampaign,
    };

    /// <summary>
    /// A null config leaves projectConfig unset, and CheckProjectSettings then loads it from the
    /// ProjectConfig resource.
    /// </summary>
    public static void SetProjectConfig(ProjectConfig config)
    {
        if (projectConfig == null) SetProjectConfigRaw(config);
        CheckProjectSettings();
    }

    public static ProjectConfig projectConfig { get; private set; }


    static void SetProjectConfigRaw(ProjectConfig config)
    {
        if (projectConfig == null)
        {
            projectConfig = config;
            if (projectConfig != null)
            {
                // gameId is the first three characters of the bundle ID's last dot-separated part,
                // e.g. a.b.gamename gives gam; that part needs at least three characters or
                // Substring throws.
                var split = projectConfig.bundleID.Split('.');
                string id = split[split.Length - 1].Substring(0, 3);
                Debug.Log("Game Identifier:" + id);
                gameId = id;
            }
            Integration.SetDeviceID();
        }

        // Runs on every call, even when the config was already set.
        platform = Utils.GetPlatform();

    }

    internal static void CheckProjectSettings()
    {
        if (projectConfig == null) SetProjectConfigRaw(((Transform)Resources.Load("ProjectConfig", typeof(Transform))).GetComponent<ProjectConfig>());
    }

    public static void EnableDeveloper()
    {
        showLog = true;
        developer = true;
        PartnerSetup.currentPartnerConfig.profilesEnabled = true;
        PartnerSetup.currentPartnerConfig.keyOptionsEnabled = true;
        PartnerSetup.currentPartnerConfig.fullMultiplayer = true;
        PartnerSetup.currentPartnerConfig.multiplayerDisabled = false;
    }
}
