/*
 * Describes a track object by kind, lane, height and way of avoiding it, and sorts GameObjects
 * into obstacle and power-up groups by the Type of their Obstacle component. The static helpers
 * either read that component directly or climb the parent chain to find one. Once Stripe, Height
 * and (for side-avoidable arcs) FreeStripes are set, InitObstacle places the object in its
 * parent's space using PersonController values. It then applies per-type setup: hiding child
 * models, setting fire height or preparing sideways dragon motion.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#region Obstacle
public class Obstacle : MonoBehaviour
{
    public enum ObstaclePosition : int
    {
        OnGround,
        CharacterLevel
    }

    public enum ObstacleType : int
    {
        Obstacle = 0,
        Arc,
        Dragon,
        DragonRight,
        DragonLeft,
        Portal,
        Alcohol,
        Claw,
        Bonus,
        Bridge,
        WineBooster,
        GoldenStaff,

        
        ArcLanterns,
        DragonsFire,
        PortalEnd,
        ArcLeft,
        ArcMiddle,
        ArcRight,
        Enemie 
    }

    public enum ObstacleWidth : int
    {
        OneStripe,
        AllStripes
    }

    public enum ObstacleAvoidWay : int
    {
        Aside,
        Up,
        Down,
        UpDown,
        None
    }


    #region Properties

    /// <summary>
    /// Lane index, multiplied by PersonController's stripeWidth to give the local x position in
    /// InitObstacle.
    /// </summary>
    public float Stripe { get; set; }
    /// <summary>
    /// Multiplier for the vertical altitude in InitObstacle; its sign also chooses between the up
    /// and the down altitude.
    /// </summary>
    public float Height { get; set; }
    /// <summary>
    /// Only the first entry is read, and only for arcs whose AvoidWay is Aside; that value plus 2
    /// names the child parts to hide.
    /// </summary>
    public List<int> FreeStripes { get; set; }

    #endregion

    #region Unity Editor Properties

    public ObstacleType Type;
    public ObstaclePosition Position;
    public ObstacleWidth Width;
    public ObstacleAvoidWay AvoidWay;

    public float lenght;
    public float Frequency;

    public List<BuildingsController.Environment.EnvironmentType> environmentTypes;
    #endregion

    #region MonoBehaviour Methods

    private void Start()
    {

    }

    private void Update()
    {

    }
    #endregion

    #region Methods

    #region Properties

    /// <summary>
    /// Index of the TerrainPart on the direct parent, or -1 when the parent has none; the object
    /// must have a parent.
    /// </summary>
    public int IndexNumber
    {
        get
        {
            var terrainPart = transform.parent.GetComponent<TerrainPart>();
            if (terrainPart != null)
                return terrainPart.IndexNumber;
            return -1;
        }
    }
    #endregion

    public static bool IsObstacleRecursively(GameObject gObj)
    {
        return ObstacleRecursively(gObj) != null;
    }

    /// <summary>
    /// Walks from gObj up through its parents and returns the first Obstacle whose Type counts as
    /// an obstacle. An object without a parent yields null before it is tested, so the top of the
    /// hierarchy is never returned even if it carries an Obstacle.
    /// </summary>
    public static Obstacle ObstacleRecursively(GameObject gObj)
    {
        if (gObj.transform.parent == null)
            return null;

        if (IsObstacle(gObj))
            return gObj.GetComponent<Obstacle>();

        return ObstacleRecursively(gObj.transform.parent.gameObject);
    }

    /// <summary>
    /// Alcohol, Portal, Claw, Bonus, WineBooster, GoldenStaff and PortalEnd are outside this set;
    /// the four power-up kinds are classified by IsPowerUpType instead.
    /// </summary>
    public static bool IsObstacleType(Obstacle.ObstacleType type)
    {
        return type == ObstacleType.Obstacle || //for compatibility with default obstacle
               type == ObstacleType.Arc ||
               type == ObstacleType.Enemie||
           type==ObstacleType.ArcLeft||
               type == ObstacleType.ArcRight ||
               type == ObstacleType.ArcMiddle ||
               type == ObstacleType.Dragon ||
               type == ObstacleType.DragonRight ||
               type == ObstacleType.DragonLeft ||
               type == ObstacleType.Bridge ||
               type == ObstacleType.ArcLanterns ||
               type == ObstacleType.DragonsFire;
    }

    /// <summary>
    /// False when gObj has no Obstacle component, otherwise true only for the kinds accepted by
    /// IsObstacleType.
    /// </summary>
    public static bool IsObstacle(GameObject gObj)
    {
        var obstacle = gObj.GetComponent<Obstacle>();
        if (obstacle == null)
            return false;

        return IsObstacleType(obstacle.Type);
    }

    /// <summary>
    /// Alcohol, Bonus and PortalEnd belong to neither this set nor the obstacle set.
    /// </summary>
    public static bool IsPowerUpType(ObstacleType type)
    {
        return type == ObstacleType.Claw ||
               type == ObstacleType.Portal ||
               type == ObstacleType.WineBooster ||
               type == ObstacleType.GoldenStaff;
    }

    public static bool IsPowerUp(GameObject gObj)
    {
        var type = gObj.GetComponent<Obstacle>().Type;
        return IsPowerUpType(type);
    }

    /// <summary>
    /// Exact match on a single Type, shared by the IsAlcohol through IsClaw checks; false when no
    /// Obstacle component is present.
    /// </summary>
    private static bool IsObstacleType(GameObject gObj, Obstacle.ObstacleType type)
    {
        var obstacle = gObj.GetComponent<Obstacle>();
        if (obstacle == null)
            return false;

        return obstacle.Type == type;
    }

    public static bool IsAlcohol(GameObject gObj)
    {
        return IsObstacleType(gObj, ObstacleType.Alcohol);
    }

    public static bool IsPortal(GameObject gObj)
    {
        return IsObstacleType(gObj, ObstacleType.Portal);
    }

    public static bool IsWineBooster(GameObject gObj)
    {
        return IsObstacleType(gObj, ObstacleType.WineBooster);
    }

    public static bool IsGoldenStaff(GameObject gObj)
    {
        return IsObstacleType(gObj, ObstacleType.GoldenStaff);
    }

    public static bool IsClaw(GameObject gObj)
    {
        return IsObstacleType(gObj, ObstacleType.Claw);
    }
    #endregion

    /// <summary>
    /// Works out to half of forwardMinMovingSpeed: with a minimum of 40 it is 20 * (40 / 40) = 20.
    /// </summary>
    private float DragonAsideDefaultMovingSpeed { get { return 20 * (PersonController.Instance.forwardMinMovingSpeed / 40); } }

    #region Init method
    /// <summary>
    /// Reads Stripe, Height, Type and Position, so these must be assigned first; Aside arcs also
    /// need FreeStripes.
    /// </summary>
    public void InitObstacle(object initObject)
    {
        // x = Stripe * stripeWidth. y = Height times the absolute up altitude when Height > 0, or
        // the absolute down altitude otherwise, plus the parent-space y of StationaryPosition for
        // CharacterLevel objects. z = 0. Example: Height -1, movingDownAltitude -2, OnGround gives
        // y = -1 * 2 = -2. Alcohol during a wormhole has its Height term taken as 0.
        transform.localPosition = new Vector3(Stripe * PersonController.Instance.stripeWidth,
                                              (PersonController.Instance.IsWormHole && Type == ObstacleType.Alcohol ? 0 : Height)*
                                              Mathf.Abs(Height > 0
                                                   ? PersonController.Instance.movingUpAltitude
                                                   : PersonController.Instance.movingDownAltitude) + 
                                                   (Position==ObstaclePosition.OnGround ? 0 : 
                                                   transform.parent.InverseTransformPoint(PersonController.Instance.StationaryPosition).y),
                                              0);
        // Resets rotation so the per-type setup below starts from the parent's orientation.
        transform.localRotation = Quaternion.identity;

        switch (Type)
        {
            case ObstacleType.Arc:
                if (AvoidWay == ObstacleAvoidWay.Aside)
                {
                    //hide obstacle parts in free stripes
                    var freeStripe = FreeStripes[0];
                    // With lanes -1 to 1, FreeStripes[0] = -1 hides box1 and plane01, while 1
                    // hides box3 and plane03.
                    transform.Find("ModelHolder")
                             .Find(string.Format("box{0}", freeStripe + 2)).gameObject.active = false;
                    transform.Find("ModelHolder")
                             .Find(string.Format("plane0{0}", freeStripe + 2)).gameObject.active = false;
                }
                break;
            case ObstacleType.Dragon:
                break;
            case ObstacleType.DragonsFire:
                var dragonsFireController=GetComponent<DragonsFireController>();
                // Objects without a DragonsFireController skip the height setup.
                if(dragonsFireController==null)break;
                
                // Picks one of two road heights depending on BuildingsController.IsMountains.
                dragonsFireController.SetRoadHeight(BuildingsController.IsMountains ? 2.35f : 0.5f);
                break;
            case ObstacleType.DragonRight:
                // Starts the dragon at DragonController.acrossStartX, keeping the y from the
                // placement above.
                transform.localPosition = new Vector3(GetComponent<DragonController>().acrossStartX,
                                                      transform.localPosition.y,
                                                      transform.localPosition.z);
                // ConstantMotion is left disabled here; only its position vector is prepared,
                // pointing toward negative x for this dragon.
                GetComponent<ConstantMotion>().enabled = false;
                // Side speed scales with the ratio of current to minimum forward speed: minimum 40
                // and current 60 give 20 * 60 / 40 = 30, so the vector is (-30, 0, 0).
                GetComponent<ConstantMotion>().position = (new Vector3(-DragonAsideDefaultMovingSpeed, 0F, 0F) * PersonController.Instance.ForwardMovingSpeed / PersonController.Instance.forwardMinMovingSpeed);
                break;
            case ObstacleType.DragonLeft:
                transform.localPosition = new Vector3(GetComponent<DragonController>().acrossStartX,
                                                      transform.localPosition.y,
                                                      transform.localPosition.z);
                GetComponent<ConstantMotion>().enabled = false;
                // Mirror of DragonRight, with a positive x component.
                GetComponent<ConstantMotion>().position = (new Vector3(DragonAsideDefaultMovingSpeed, 0F, 0F) * PersonController.Instance.ForwardMovingSpeed / PersonController.Instance.forwardMinMovingSpeed);
                break;
            case ObstacleType.Portal:
                break;
            case ObstacleType.Alcohol:
                break;
            case ObstacleType.Claw:
                break;
        }
    }

    #endregion

    /// <summary>
    /// A null argument picks a random lane: Random.Range with int bounds excludes the upper one, so
    /// index is -1, 0 or 1. x becomes index * 9.5, so -1 gives -9.5.
    /// </summary>
    private int InitPositionByStripe(object indexObj)
    {
        var index = indexObj == null ? UnityEngine.Random.Range(-1, 2) : (int)indexObj;

        transform.localPosition = new Vector3(index * 9.5f,
                                              transform.localPosition.y,
                                              transform.localPosition.z);

        return index;
    }
}
#endregion
