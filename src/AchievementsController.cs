/*
 * Tracks achievement completion in PlayerPrefs and reports each achievement to the platform
 * through Unity's Social API. Each achievement id has two int flags, keyed by a prefix plus the
 * id: one records that it was earned, the other that the platform acknowledged it.
 * ReportAchievement sets the earned flag at once but sets the reported flag only inside the
 * asynchronous callback, so an achievement whose report fails stays earned but unreported. On
 * Start the component walks the id list and retries those. numAchievementsInGame counts
 * achievements earned for the first time since the last reset.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AchievementsController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it is null until this component has started.
    /// </summary>
    public static AchievementsController Instance;

    /// <summary>
    /// Ids are sent to the platform as they are and also form the suffix of both PlayerPrefs keys,
    /// so changing a value leaves its stored flags behind under the old key.
    /// </summary>
    public const string FlyDragonFor500MetersId = "in.ellavel.gangnamrun.flydragonfor500meters";
    public const string Collect200BottlesId = "in.ellavel.gangnamrun.collect200gems";
    public const string Collect200Rings = "sanic.200rings";
    public const string Collect300Rings = "sanic.300rings";
    public const string Score50000PointsId = "in.ellavel.gangnamrun.score50000points";
    public const string run5000m = "sanic.run5000";
    public const string run7000m = "sanic.run7000";
    public const string Fly1000MetersId = "sanic.1000meters";
    public const string Score100000PointsId = "sanic.run100000";
    public const string Collect300BottlesId = "in.ellavel.gangnamrun.collect300gems";
    public const string CollectGoldenBar20TimesId = "in.ellavel.gangnamrun.collectmagnet20times";
    public const string FullyUpgradeGoldenBarId = "in.ellavel.gangnamrun.fullyupgrademagnet";
    public const string Collect600BottlesId = "in.ellavel.gangnamrun.collect600gems";
    public const string Score250000PointsId = "sanic.run250000";
    public const string Collect900BottlesId = "sanic.900rings";
    public const string UnlockHoverBoardId = "in.ellavel.gangnamrun.unlockhoverboard";
    public const string CollectTigerClaw20TimesId = "in.ellavel.gangnamrun.collectshield20times";
    public const string FullyUpgradeTigerClawId = "in.ellavel.gangnamrun.fullyupgradeshield";
    public const string Collect1200BottlesId = "sanic.1200rings";
    public const string Score500000PointsId = "sanic.run500000";
    public const string Collect2XMegaBottle20TimesId = "in.ellavel.gangnamrun.collect2xbigbite20times";
    public const string FullyUpgrade2XMegaBottleId = "in.ellavel.gangnamrun.fullyupgrade2xbigbite";
    public const string Collect1500BottlesId = "sanic.1500rings";
    public const string UnlockStolenCapeId = "in.ellavel.gangnamrun.unlockstolencape";
    public const string Collect1800BottlesId = "in.ellavel.gangnamrun.collect1800gems";
    public const string CollectWormhole20TimesId = "in.ellavel.gangnamrun.collectdoodledoo20times";
    public const string Score750000PointsId = "sanic.run750000";
    public const string FullyUpgradeWormholeId = "in.ellavel.gangnamrun.fullyupgradedoodledoo";
    public const string UnlockUFOfromPlutoId = "in.ellavel.gangnamrun.unlockufofrompluto";
    public const string Collect2100BottlesId = "sanic.2100rings";
    public const string Score1MillionPointsId = "sanic.run1000000";

    /// <summary>
    /// The full key is the prefix followed by the id, and the stored int is 1 for true and 0 or
    /// absent for false.
    /// </summary>
    public const string IsAchievedPrefix = "IsAchieved";
    public const string IsReportedPrefix = "IsReported";

    /// <summary>
    /// Only a first-time earn raises this count, so re-reports of achievements that were already
    /// earned leave it unchanged.
    /// </summary>
    public static int numAchievementsInGame;

    /// <summary>
    /// The ids that ReportUnreportedAchievements retries at start-up, so an id left out of this
    /// array is never retried after a failed report.
    /// </summary>
    private static readonly string[] achievementsIdArray = new string[]
        {
            FlyDragonFor500MetersId,
            Collect200BottlesId,
            Collect200Rings,
            Collect300Rings,
            Collect300BottlesId,
            Collect600BottlesId,
            Collect900BottlesId,
            Collect1200BottlesId,
            Collect1500BottlesId,
            Collect1800BottlesId,
            Collect2100BottlesId,
            run5000m,
            run7000m,
            Score50000PointsId,
            Score100000PointsId,
            Score250000PointsId,
            Score500000PointsId,
            Score750000PointsId,
            Score1MillionPointsId,
            Fly1000MetersId,
            CollectGoldenBar20TimesId,
            CollectTigerClaw20TimesId,
            Collect2XMegaBottle20TimesId,
            CollectWormhole20TimesId,
            FullyUpgradeGoldenBarId,
            FullyUpgradeTigerClawId,
            FullyUpgrade2XMegaBottleId,
            FullyUpgradeWormholeId,
            UnlockHoverBoardId,
            UnlockStolenCapeId,
            UnlockUFOfromPlutoId
        };

    /// <summary>
    /// The counter is reset before the retries run, and retries only touch ids that were already
    /// earned, so the counter is still zero after start-up.
    /// </summary>
    void Start()
    {
        Instance = this;
        ResetAchievementsInGameCounter();
        ReportUnreportedAchievements();
    }

    void Update()
    {
    }

    public static void ResetAchievementsInGameCounter()
    {
        numAchievementsInGame = 0;
    }

    public static void ReportAchievement(string achievementId)
    {
        // Missing keys default to 0 and read as false, so an id never seen before counts as
        // neither earned nor reported.
        bool achievementReached = System.Convert.ToBoolean(PlayerPrefs.GetInt(IsAchievedPrefix + achievementId, 0));
        bool achievementReported = System.Convert.ToBoolean(PlayerPrefs.GetInt(IsReportedPrefix + achievementId, 0));

        // The achievement is earned and acknowledged, so nothing is left to do and repeated calls
        // for the same id are harmless.
        if (achievementReached && achievementReported)
        {
            return;
        }

        // A retry of an achievement that is earned but unreported skips this, so only a new earn
        // is counted.
        if (!achievementReached)
        {
            numAchievementsInGame++;
        }

        IAchievement achievement = Social.CreateAchievement();
        achievement.id = achievementId;
        // Always reports full completion, so partial progress is not tracked here.
        achievement.percentCompleted = 100;

        // Written before the report is sent, so the earn is kept even if the callback never
        // reports success.
        PlayerPrefs.SetInt(IsAchievedPrefix + achievementId, 1);

        // The callback runs later. On failure the reported flag is written as 0, which makes the
        // next Start retry this id.
        achievement.ReportProgress(result =>
        {
            if (result)
            {
                // Achievement successfully reported
                Debug.Log("Successfully reported progress");
                PlayerPrefs.SetInt(IsReportedPrefix + achievementId, 1);
            }
            else
            {
                // Achievement report unsuccessful
                Debug.Log("Failed to report progress");
                PlayerPrefs.SetInt(IsReportedPrefix + achievementId, 0);
            }
        });
    }

    private static void ReportUnreportedAchievements()
    {
        foreach (string achievementName in achievementsIdArray)
        {
            bool achievementReached = System.Convert.ToBoolean(PlayerPrefs.GetInt(IsAchievedPrefix + achievementName, 0));
            bool achievementReported = System.Convert.ToBoolean(PlayerPrefs.GetInt(IsReportedPrefix + achievementName, 0));

            // Skips ids that were never earned and ids already acknowledged, leaving only failed
            // or pending reports.
            if (!achievementReached || achievementReported) continue;

            ReportAchievement(achievementName);
        }
    }
}
