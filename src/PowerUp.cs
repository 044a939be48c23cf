/*
 * Times a power-up as a component on a GameObject. Each instance records its start time, and once
 * its duration has passed it fires OnEnd and then destroys itself. The static helpers find,
 * attach, refresh or remove these components by type, and read or store per-type durations in
 * PlayerPrefs from a table indexed by level.
 */
using UnityEngine;

#region PowerUp Class
public class PowerUp : MonoBehaviour
{
    public delegate void PowerUpEventsHandler();

    public enum PowerUpType
    {
        GoldenStaff,
        WormHole,
        WineBooster,
        TigerClaw,

        None,
    }

    /// <summary>
    /// Rows follow PowerUpType order (GoldenStaff, WormHole, WineBooster, TigerClaw) and columns
    /// are levels 0 to 5; column 0 is the default duration.
    /// </summary>
    private readonly static float[,] DurationArray = new float[,]
        {
             { 5,10,15,25,30,35},
            { 7,15, 25,30,40,50},
            { 5,10,15,25,30,35},
            { 5,10,15,25,30,35}
        };

    private static readonly string PowerUpDurationPrefix = "PowerUpDurationTime";

    #region Properties

    public PowerUpType powerUpType;
    public float duration;
    private float startTime;

    #endregion

    #region Unity Methods

    private void Start()
    {
        startTime = Time.time;
    }

    public event PowerUpEventsHandler OnEnd;

    private void Update()
    {
        if (IsEnded)
            End();
    }

    /// <summary>
    /// Handlers run before Destroy(this), which removes only this component, not its GameObject.
    /// </summary>
    private void End()
    {
        if (OnEnd != null)
            OnEnd();

        Destroy(this);
    }
    #endregion

    #region Methods

    private bool IsEnded
    {
        get { return Time.time > startTime + duration; }
    }
    /// <summary>
    /// 0 at the start and 1 at the end; 3 seconds into a 10-second run gives 0.3.
    /// </summary>
    public float Progress
    {
        get { return (Time.time - startTime) / duration; }
    }


    #region Static Methods

    #region Helper Methods

    /// <summary>
    /// Returns the first PowerUp of the given type, or null; if there are duplicates, only the
    /// first is seen.
    /// </summary>
    private static PowerUp GetPowerUp(GameObject gObj, PowerUpType type)
    {
        var allComponents = gObj.GetComponents<PowerUp>();

        return  System.Linq.Enumerable.FirstOrDefault(allComponents, powerUp =>powerUp.powerUpType == type);
    }

    #endregion

    public static bool IsPowerUpAttached(GameObject gObj, PowerUpType type)
    {
        if (GetPowerUp(gObj, type) != null)
            return true;
        return false;
    }

    /// <summary>
    /// The duration is the stored time multiplied by Time.timeScale. Assigning OnEnd inside the
    /// class replaces any handler a refreshed power-up already had.
    /// </summary>
    public static float AttachPowerUp(GameObject gObj, PowerUpType type, PowerUpEventsHandler onEnd)
    {
        AttachPowerUp(gObj, type, GetPowerUpDurationTimeForPowerUpType(type) * Time.timeScale).OnEnd = onEnd;
        return GetPowerUpDurationTimeForPowerUpType(type) * Time.timeScale;
    }

    private static PowerUp AttachPowerUp(GameObject gObj, PowerUpType type, float duration)
    {
        var powerUp = GetPowerUp(gObj, type);

        // An existing power-up of this type is restarted rather than stacked; a new one gets its
        // startTime in Start.
        if (powerUp != null)
            powerUp.startTime = Time.time;
        else
        {
            powerUp = gObj.AddComponent<PowerUp>();
            powerUp.powerUpType = type;
        }

        powerUp.duration = duration;

        return powerUp;
    }

    public static void UnattachPowerUp(GameObject gObj, PowerUpType type)
    {
        var powerUp = GetPowerUp(gObj, type);

        Destroy(powerUp);
    }

    public static void UnattachPowerUps(GameObject gObj)
    {
        var powerUps = gObj.GetComponents<PowerUp>();
        foreach (var powerUp in powerUps)
            Destroy(powerUp);
    }

    public static float GetPowerUpDurationTimeForPowerUpType(PowerUpType type)
    {
        // The key is the enum name plus the prefix, e.g. WormHolePowerUpDurationTime; with nothing
        // stored, WormHole gives 7.
        return PlayerPrefs.GetFloat(type + PowerUpDurationPrefix, DurationArray[(int)type,0]);
    }

    public static void SetPowerUpDurationTimeForPowerUpType(PowerUpType type, int level)
    {
        // Levels above 5 store nothing; WormHole at level 2 stores 25.
        if (level<=5)
            PlayerPrefs.SetFloat(type + PowerUpDurationPrefix, DurationArray[(int)type, level]);
    }

    #endregion

    #endregion
}
#endregion
