/*
 * Tracks the current run's score, distance, bottles and multiplier, keeps lifetime records and
 * power-up counters in PlayerPrefs, and reports achievements through AchievementsController. Awake
 * sets the static Instance and loads saved values, and Start clears only the per-run counters.
 * During play ReportBottle and ReportDistance add score scaled by Multiplier, and ReportGameOver
 * folds the run into the records, checks thresholds, raises the multiplier and saves. The static
 * helpers TakeBottleLikeGameCoins and UpdateMultiplier go through Instance, so they need Awake to
 * have run.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StatsController : MonoBehaviour
{
  /// <summary>
  /// Assigned in Awake; the static helpers below reach all state through this field.
  /// </summary>
  public static StatsController Instance;

  public int BottlesCount { get; private set; }
  public int Multiplier { get; private set; }
  public int Distance { get; private set; }
  public int Score { get; private set; }

  public int HighestScore { get; private set; }
  public int LongestFly { get; private set; }
  public int MaxBottles { get; private set; }
  public int TotalGames { get; private set; }
  public int TotalDistance { get; private set; }
  public int TotalBottles { get; private set; }

  public int GoldenBarTimes { get; private set; }
  public int TigerClawTimes { get; private set; }
  public int MegaBottleTimes { get; private set; }
  public int WormholeTimes { get; private set; }
  public int DistanceOnDragon { get; private set; }

  public bool IsGameUpgradedToProVersion { get; private set; }
  /// <summary>
  /// Ascending thresholds. Index i lines up with member i of BottlesAchievementType, and of
  /// ScoreAchievementType for the score table, which is how CheckAchievements maps a reached
  /// threshold to an achievement.
  /// </summary>
  public static readonly int[] NumBottlesForAchievement = { 200, 300, 600, 900, 1200, 1500, 1800, 2100 };
  public static readonly int[] NumScoreForAchievement = { 5000, 7000, 100000, 250000, 500000, 750000, 1000000, 10000000, 30000000 };

  /// <summary>
  /// Counts a taken power-up and reports its achievement on the take that brings the persisted
  /// count to exactly 20, so later takes don't report again. Types without a case are ignored.
  /// </summary>
  public void ReportPowerUpTaken(PowerUp.PowerUpType powerUpType)
  {
    switch (powerUpType)
    {
      case PowerUp.PowerUpType.WineBooster:
        MegaBottleTimes++;
        if (MegaBottleTimes == 20)
        {
          AchievementsController.ReportAchievement("in.ellavel.gangnamrun.collect2xbigbite20times");
        }
        break;
      case PowerUp.PowerUpType.GoldenStaff:
        GoldenBarTimes++;
        if (GoldenBarTimes == 20)
        {
          AchievementsController.ReportAchievement("in.ellavel.gangnamrun.collectmagnet20times");
        }
        break;
      case PowerUp.PowerUpType.WormHole:
        WormholeTimes++;
        if (WormholeTimes == 20)
        {
          AchievementsController.ReportAchievement("in.ellavel.gangnamrun.collectdoodledoo20times");
        }
        break;
      case PowerUp.PowerUpType.TigerClaw:
        TigerClawTimes++;
        if (TigerClawTimes == 20)
        {
          AchievementsController.ReportAchievement("in.ellavel.gangnamrun.collectshield20times");
        }
        break;
    }
  }
  /// <summary>
  /// Adds to the persisted total. The achievement is reported only on a call that makes the running
  /// total exactly 500, as with totals 480 then 500, but not 495 then 505.
  /// </summary>
  public void ReportDistanceOnDragon(int distance)
  {
    DistanceOnDragon += distance;
    if (DistanceOnDragon == 500)
    {
      AchievementsController.ReportAchievement("in.ellavel.gangnamrun.flydragonfor500meters");
    }
  }

  /// <summary>
  /// Each bottle is worth 5 points, doubled when gives2xPoints is set, times the current
  /// Multiplier: with Multiplier 3 a doubled bottle gives 5*2*3 = 30.
  /// </summary>
  public void ReportBottle(bool gives2xPoints)
  {
    BottlesCount++;
    int bottlePoints = 5;
    int multiplierCeof = gives2xPoints ? 2 : 1;
    int score = bottlePoints * multiplierCeof * Multiplier;
    ReportScore(score);
  }

  public void ReportMultiplier()
  {
    Multiplier++;
  }

  /// <summary>
  /// Non-positive amounts are dropped, so a zero Multiplier or a negative distance never lowers
  /// Score.
  /// </summary>
  private void ReportScore(int score)
  {
    if (score <= 0)
      return;
    Score += score;
  }

  /// <summary>
  /// Distance counts raw units while score is scaled: 12 units at Multiplier 4 add 12 to Distance
  /// and 48 to Score.
  /// </summary>
  public void ReportDistance(int distance)
  {
    Distance += distance;
    int score = distance * Multiplier;
    ReportScore(score);
  }

  /// <summary>
  /// Order matters. Records and totals are updated first, CheckAchievements then reads the new
  /// TotalBottles and TotalDistance, UpdateMultiplier raises the multiplier for later runs, and
  /// SaveStats persists everything including that new multiplier. The per-run counters are left as
  /// they are; ResetCurrentGameStats clears them.
  /// </summary>
  public void ReportGameOver()
  {
    if (Score > HighestScore)
      HighestScore = Score;
    if (Distance > LongestFly)
      LongestFly = Distance;
    if (BottlesCount > MaxBottles)
      MaxBottles = BottlesCount;
    TotalGames += 1;
    TotalDistance += Distance;
    TotalBottles += BottlesCount;
    CheckAchievements();
    UpdateMultiplier();
    SaveStats();
    Dictionary<string, string> eventParams = new Dictionary<string, string>();
    eventParams.Add("LastGameScore", this.Score.ToString());
    eventParams.Add("LastGameDistance", this.Distance.ToString());
    eventParams.Add("LastGameBottlesCount", this.BottlesCount.ToString());
    eventParams.Add("HighestScore", this.HighestScore.ToString());
    eventParams.Add("LongestFly", this.LongestFly.ToString());
    eventParams.Add("MaxBottles", this.MaxBottles.ToString());
    eventParams.Add("TotalGames", this.TotalGames.ToString());
    eventParams.Add("TotalDistance", this.TotalDistance.ToString());
    eventParams.Add("TotalBottles", this.TotalBottles.ToString());
  }

  /// <summary>
  /// Written to PlayerPrefs at once because SaveStats does not store this flag; LoadStats reads it
  /// back.
  /// </summary>
  public void SetGameUpgradedToProVersion()
  {
    IsGameUpgradedToProVersion = true;
    PlayerPrefs.SetInt("IsGameUpgradedToProVersion", 1);
  }

  void CheckAchievements()
  {
    // Every threshold at or below the lifetime bottle total is reported on each call, not just
    // newly reached ones, so 650 total bottles reports the 200, 300 and 600 entries.
    for (int i = 0; i < NumBottlesForAchievement.Length; i++)
    {
      if (NumBottlesForAchievement[i] <= TotalBottles)
      {
        BottlesAchievementType type = (BottlesAchievementType)i;
        switch (type)
        {
          case BottlesAchievementType.Bottles200:
            Debug.Log("REPORTAME ESTAAAAA");
            AchievementsController.ReportAchievement("sanic.200rings");
            break;
          case BottlesAchievementType.Bottles300:
            AchievementsController.ReportAchievement("sanic.300rings");
            break;
          case BottlesAchievementType.Bottles600:
            AchievementsController.ReportAchievement("in.ellavel.gangnamrun.collect600gems");
            break;
          case BottlesAchievementType.Bottles900:
            AchievementsController.ReportAchievement("sanic.900rings");
            break;
          case BottlesAchievementType.Bottles1200:
            AchievementsController.ReportAchievement("sanic.1200rings");
            break;
          case BottlesAchievementType.Bottles1500:
            AchievementsController.ReportAchievement("sanic.1500rings");
            break;
          case BottlesAchievementType.Bottles1800:
            AchievementsController.ReportAchievement("in.ellavel.gangnamrun.collect1800gems");
            break;
          case BottlesAchievementType.Bottles2100:
            AchievementsController.ReportAchievement("sanic.2100rings");
            break;
        }
      }
    }
    // Score tiers compare against the finished run's Score, not a lifetime total, so a tier has to
    // be reached within one run.
    for (int i = 0; i < NumScoreForAchievement.Length; i++)
    {
      if (NumScoreForAchievement[i] <= Score)
      {
        ScoreAchievementType type = (ScoreAchievementType)i;
        switch (type)
        {
          case ScoreAchievementType.Score50000:
            AchievementsController.ReportAchievement("sanic.run5000");
            break;
          case ScoreAchievementType.Score70000:
            AchievementsController.ReportAchievement("sanic.run7000");
            break;
          case ScoreAchievementType.Score100000:
            AchievementsController.ReportAchievement("sanic.run100000");
            break;
          case ScoreAchievementType.Score250000:
            AchievementsController.ReportAchievement("sanic.run250000");
            break;
          case ScoreAchievementType.Score500000:
            AchievementsController.ReportAchievement("sanic.run500000");
            break;
          case ScoreAchievementType.Score750000:
            AchievementsController.ReportAchievement("sanic.run750000");
            break;
          case ScoreAchievementType.Score1000000:
            AchievementsController.ReportAchievement("sanic.run1000000");
            break;
        }
      }
    }
    // Lifetime distance across all runs, reported on every game over once it reaches 1000.
    if (TotalDistance >= 1000)
      AchievementsController.ReportAchievement("sanic.1000meters");
  }

  /// <summary>
  /// Overwrites every persisted field with its saved value or default and leaves the per-run
  /// counters untouched. The key GreatestCountOfBottles holds MaxBottles.
  /// </summary>
  void LoadStats()
  {
    HighestScore = PlayerPrefs.GetInt("HighestScore", 0);
    LongestFly = PlayerPrefs.GetInt("LongestFly", 0);
    MaxBottles = PlayerPrefs.GetInt("GreatestCountOfBottles", 0);
    TotalGames = PlayerPrefs.GetInt("TotalGames", 0);
    TotalDistance = PlayerPrefs.GetInt("TotalDistance", 0);
    GoldenBarTimes = PlayerPrefs.GetInt("GoldenBarTimes", 0);
    TigerClawTimes = PlayerPrefs.GetInt("TigerClawTimes", 0);
    MegaBottleTimes = PlayerPrefs.GetInt("MegaBottleTimes", 0);
    WormholeTimes = PlayerPrefs.GetInt("WormholeTimes", 0);
    DistanceOnDragon = PlayerPrefs.GetInt("DistanceOnDragon", 0);
    // Multiplier defaults to 1, so a fresh install scores bottles and distance at face value
    // rather than zero.
    Multiplier = PlayerPrefs.GetInt("Multiplier", 1);
    TotalBottles = PlayerPrefs.GetInt("TotalBottles", 0);
    // Convert.ToBoolean turns any nonzero stored int into true.
    IsGameUpgradedToProVersion = Convert.ToBoolean(PlayerPrefs.GetInt("IsGameUpgradedToProVersion", 0));
  }

  /// <summary>
  /// Clears only the per-run counters; Multiplier and the lifetime records carry over between runs.
  /// </summary>
  public void ResetCurrentGameStats()
  {
    BottlesCount = 0;
    Distance = 0;
    Score = 0;
  }

  /// <summary>
  /// Pairs key for key with LoadStats, except the pro-version flag, which
  /// SetGameUpgradedToProVersion writes itself.
  /// </summary>
  private void SaveStats()
  {
    PlayerPrefs.SetInt("HighestScore", HighestScore);
    PlayerPrefs.SetInt("LongestFly", LongestFly);
    PlayerPrefs.SetInt("GreatestCountOfBottles", MaxBottles);
    PlayerPrefs.SetInt("TotalGames", TotalGames);
    PlayerPrefs.SetInt("TotalDistance", TotalDistance);
    PlayerPrefs.SetInt("TotalBottles", TotalBottles);
    PlayerPrefs.SetInt("GoldenBarTimes", GoldenBarTimes);
    PlayerPrefs.SetInt("TigerClawTimes", TigerClawTimes);
    PlayerPrefs.SetInt("MegaBottleTimes", MegaBottleTimes);
    PlayerPrefs.SetInt("WormholeTimes", WormholeTimes);
    PlayerPrefs.SetInt("DistanceOnDragon", DistanceOnDragon);
    PlayerPrefs.SetInt("Multiplier", Multiplier);
  }

  /// <summary>
  /// Adds AchievementsController.numAchievementsInGame to the multiplier each time it runs, so the
  /// multiplier grows at every game over and SaveStats carries it into later sessions.
  /// </summary>
  public static void UpdateMultiplier()
  {
    Instance.Multiplier += AchievementsController.numAchievementsInGame;
  }

  /// <summary>
  /// LoadStats runs in Awake, so saved records and Multiplier are in place before any Start or
  /// scoring call.
  /// </summary>
  void Awake()
  {
    Instance = this;
    LoadStats();
  }

  // Use this for initialization
  void Start()
  {
    ResetCurrentGameStats();
  }

  // Update is called once per frame
  void Update()
  {
    // Pressing L logs the record and the current score, zeroes HighestScore in memory and sets
    // NewHighscore.Instance.showHighscore. The zero is persisted only if a later SaveStats runs.
    if (Input.GetKeyDown(KeyCode.L))
    {
      Debug.Log(HighestScore);
      HighestScore = 0;
      Debug.Log(Score);
      NewHighscore.Instance.showHighscore = true;

    }
  }

  /// <summary>
  /// Member order must match NumBottlesForAchievement, since CheckAchievements casts the array
  /// index to this enum.
  /// </summary>
  enum BottlesAchievementType
  {
    Bottles200,
    Bottles300,
    Bottles600,
    Bottles900,
    Bottles1200,
    Bottles1500,
    Bottles1800,
    Bottles2100
  }
  enum ScoreAchievementType
  {
    Score50000,
    Score70000,
    Score100000,
    Score250000,
    Score500000,
    Score750000,
    Score1000000
  }

  /// <summary>
  /// Spends lifetime bottles as currency. The balance check uses the in-memory total; on success
  /// the saved stats are reloaded, the amount is subtracted and everything is saved again. With 250
  /// bottles, spending 100 leaves 150 and returns true, while spending 300 changes nothing and
  /// returns false.
  /// </summary>
  public static bool TakeBottleLikeGameCoins(int numBottle)
  {

    if (numBottle <= Instance.TotalBottles)
    {
      // Reloading first discards any unsaved in-memory changes to the persisted fields before the
      // subtraction is saved.
      Instance.LoadStats();
      Instance.TotalBottles = Instance.TotalBottles - numBottle;
      Instance.SaveStats();
      Dictionary<string, string> eventParams = new Dictionary<string, string>();
      eventParams.Add("BottlesSpent", numBottle.ToString());
      eventParams.Add("TotalBottles", Instance.TotalBottles.ToString());
      return true;
    }
    else
    {
      Debug.Log("Not enough money in the account");
      Dictionary<string, string> eventParams = new Dictionary<string, string>();
      eventParams.Add("TotalBottles", Instance.TotalBottles.ToString());
      return false;
    }
  }

  /// <summary>
  /// Adds purchased bottles to the lifetime total between a reload and a save, so the new balance
  /// is written straight to PlayerPrefs.
  /// </summary>
  public void BuyBottleOnStore(int numberBottlesPurchased)
  {
    Instance.LoadStats();
    TotalBottles += numberBottlesPurchased;
    Instance.SaveStats();
    Dictionary<string, string> eventParams = new Dictionary<string, string>();
    eventParams.Add("BottlesPurchased", numberBottlesPurchased.ToString());
    eventParams.Add("TotalBottles", TotalBottles.ToString());
  }

}
