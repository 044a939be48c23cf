/*
 * Runs the player's endless forward run as a scene-wide singleton. Each frame, Update finds the
 * terrain part under the player by raycast, parents itself to that part, reads swipes for lane
 * changes and up or down motions, and moves forward at a speed that rises linearly from a minimum
 * to a maximum. It also drains alcohol and mirrors attached power-ups into visual effects. Trigger
 * contacts either break the run through Stop, get avoided, or grant pickups that are returned to
 * the pool. Restart is expected to run before the first Update, because it creates the collider
 * list and the SmoothUnit used there.
 */
using System;
using System.Linq;
using Sanic.Data;
using UnityEngine;
using UnityEngine.UI;

public class PersonController : MonoBehaviour
{
    /// <summary>
    /// FreeFly shares ThirdPerson's value, so the only real choice is first person versus anything
    /// else, as IsFirstPerson shows.
    /// </summary>
    public enum ViewType { FirstPerson, ThirdPerson, FreeFly = ThirdPerson };

    /// <summary>
    /// These numeric values are what Restart reads back from the "PlayerVehicle" PlayerPrefs key;
    /// the first four also index PlayerVehicleLives.
    /// </summary>
    public enum PlayerVehicle
    {
        TheFatDragon = 0,
        HoverBoard = 1,
        StolenCape = 2,
        UFOFromPluto = 3,
        TailsDoll = 4,
        CrappyPack = 5,
        None = 6,
    }

    /// <summary>
    /// Lives per vehicle, indexed by the PlayerVehicle value: TheFatDragon (0) gives 1 and
    /// UFOFromPluto (3) gives 5. SetLives only looks at indices 0 to 3.
    /// </summary>
    public static readonly int[] PlayerVehicleLives = { 1, 2, 3, 5 };

    /// <summary>
    /// Set from PlayerPrefs in Restart; it decides the distance stat and the first-person camera
    /// placement, but not the life count.
    /// </summary>
    public static PlayerVehicle Vehicle { get; private set; }
    /// <summary>
    /// Decremented by Stop and refilled by SetLives; if no vehicle is bought, it keeps its previous
    /// value, which is zero before any assignment.
    /// </summary>
    public static int Lives { get; private set; }
    /// <summary>
    /// Forwards to Instance, so using it before Awake has assigned Instance throws a
    /// NullReferenceException.
    /// </summary>
    public static ViewType PersonView { get { return Instance.view; } set { Instance.view = value; } }
    public bool IsRooster { get; private set; }
	/// <summary>
	/// When true, the rooster form moves both the baseline height and the following camera by
	/// CameraDeltaY.
	/// </summary>
	public bool IsFlyMode = true;
    private float FlyModeYFolowingCameraPosition = -5.8f;
    private float RoadRunModeYFolowingCameraPosition = -12.8f;
    /// <summary>
    /// While this is true, UpdateInput stops resyncing stationaryYPos, so the baseline stays fixed
    /// for the whole motion.
    /// </summary>
    private bool IsVerticalMotion { get { return movingUp || movingDown; } }
    /// <summary>
    /// Lane index, reset to 0 by Restart and kept within minStripe..maxStripe by UpdateInput;
    /// Person's local x settles at CurrentStripe * stripeWidth.
    /// </summary>
    public int CurrentStripe { get; private set; }
    private const bool IsBridgeCameraEnabled = false;

    private ViewType view;

    /// <summary>
    /// Start overwrites the inspector value from SpeedProperties; it is the vertical offset applied
    /// in rooster form.
    /// </summary>
    [SerializeField] private float CameraDeltaY = -7;
    
    private const float turningDelay = 1f;
    /// <summary>
    /// Fraction of the raw motion time at which a vertical motion peaks;
    /// VerticalMovingTimeCoefficient divides by it and by 1 minus it, so it must lie strictly
    /// between 0 and 1.
    /// </summary>
    public float verticalMovingExtremalShift = 0.5f;
    public float bridgeCameraDistance = 5f;

    private GameObject currentCharacter;

    public GameController gameController;

    public Transform person;
    public Camera followingCamera, personCamera;
    public InputController inputController;

    private bool movingUp = false, movingDown = false;

    public TerrainController terrainController;
    /// <summary>
    /// Start replaces the min and max speeds and the ramp time from SpeedProperties;
    /// asideMovingSpeed keeps its inspector value.
    /// </summary>
    public float forwardMinMovingSpeed;
    public float forwardMaxMovingSpeed;
    public float speedIncreasingTime;
    public float asideMovingSpeed;

    /// <summary>
    /// Person's current x and z combined with the baseline height, used to snap the player after a
    /// rooster transition.
    /// </summary>
    public Vector3 StationaryPosition { get { return new Vector3(Person.position.x, stationaryYPos, Person.position.z); } }
    private Vector3 ForwardMovingDirection { get { return transform.forward; } }
    private Vector3 RightMovingDirection { get { return transform.right; } }
    public float stripeWidth;
    public int minStripe, maxStripe;
    public float followingCameraCoeficient; // Speed of following camera. Camera speed doesn't change straightly with the speed of Person.

    private bool IsRightWall { get { return IsWall(transform.right); } } // The right part of wall_) relatively to the Person forward move direction,
    private bool IsLeftWall { get { return IsWall(-transform.right); } } // the left part of wall_)
    private bool IsForwardWall { get { return IsWall(CurrentMovingDirection); } }

    public float movingUpTime;    // Seconds the main part of vertical moving takes.
    public float movingDownTime;
    public float movingUpAltitude;    // Height of Person moving up.
    public float movingDownAltitude;
    public float movingUpXRotation;    // Angle by which the camera rotates while Person moving up.
    public float movingDownXRotation;
    /// <summary>
    /// Length of the ray IsWall casts from Person.
    /// </summary>
    public float collideRadius;

    public AudioClip magnetSound, tigerPowerSound, bottleHugeSound, roosterSound, jumpSound, sonicBoomSound;
    public AudioClip[] slideGroundSound;

    /// <summary>
    /// Usually 0 to 100, but a bottle can push it above 100 until the next UpdateAlcohol clamps it.
    /// </summary>
    public float Alcohol { get; private set; }
    private void RefreshAlcohol() { Alcohol = 100; }
    /// <summary>
    /// Baseline height that vertical motions start from and return to; UpdateInput resyncs it to
    /// Person's height on every frame without a motion.
    /// </summary>
    private float stationaryYPos;
    public Transform flashTexture;

    public GameObject[] meshBody;
    public GameObject SpinBall_Sanic;

    /// <summary>
    /// Casts a 10-unit ray straight down from Person and keeps the TerrainPart of the floor
    /// collider hit last in the list. Every read has side effects: it clears terrainPartChanged and
    /// moves lastTerrainPart to the new part. With no floor below, it returns lastTerrainPart,
    /// which is null until some floor has been hit.
    /// </summary>
    public TerrainPart CurrentTerrainPart
    {
        get
        {
            Debug.DrawRay(Person.position - Person.up, transform.up * -1 * 10);

            TerrainPart part = null;
            // RaycastAll results are not sorted by distance, so with several floors below, which
            // part wins depends on result order rather than nearness.
            RaycastHit[] hits_ = Physics.RaycastAll(Person.position, transform.up * -1, 10f);
            foreach (var hit in hits_)
            {
                if (Floor.IsFloor(hit.collider.gameObject))
                {
                    part = hit.collider.GetComponent<TerrainPart>();
                }
            }

            // Cleared on every read, so the flag only says whether this particular read moved to a
            // new part.
            terrainPartChanged = false;
            if (part != null)
            {
                if (part != lastTerrainPart)
                {
                    terrainPartChanged = true;
                    lastTerrainPart = part;
                }
            }
            else
            {
                part = lastTerrainPart;
            }
            return part;
        }
    }

    /// <summary>
    /// Local z as a fraction of the half part length: 0 at the part origin and 0.5 halfway to the
    /// half length. UpdateMoving multiplies it by the part's curvature.
    /// </summary>
    public float CurrentTerrainPartPercent { get { return transform.localPosition.z / TerrainController.RoadPartHalfLenght; } }

    private bool IsCurrentTerrainPartChanged
    {
        get
        {
            if (terrainPartChanged)
            {
                return true;
            }
            if (currTerrainPart != lastTerrainPart)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Both directions are reset each Update to the current terrain part's forward axis.
    /// </summary>
    private Vector3 CurrentMovingDirection { get; set; }
    private Vector3 CurrentLookingDirection { get; set; }
    /// <summary>
    /// Physics.Raycast reports only the nearest hit, so this is true only when the first collider
    /// within collideRadius is a Wall; a wall behind another collider is not seen.
    /// </summary>
    private bool IsWall(Vector3 direction)
    {
        Ray ray = new Ray(Person.position, direction);
        Debug.DrawLine(Person.position, Person.position + direction * collideRadius, Color.red);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, collideRadius) && Wall.IsWall(hit.collider.gameObject))
        {
            return true;
        }
        return false;
    }


    private bool IsFirstPerson { get { return view == ViewType.FirstPerson; } }

    public Transform Person { get { return person; } }
    /// <summary>
    /// The Find lookup runs on every access. The getters below depend on the fixed chain
    /// Character/Holder/first child/ModelHolder/first child, and any missing link throws.
    /// </summary>
    public Transform Character { get { return person.Find("Character"); } }
    private void SetCharacterVisibility(bool visibility) { CharacterRenderer.enabled = visibility; }
    private Transform CharacterModel { get { return Character.Find("Holder").GetChild(0); } }
    public Transform CharacterModelInnerHolder { get { return CharacterModel.Find("ModelHolder").GetChild(0); } }
    /// <summary>
    /// The renderer sits on the inner holder's second child; SetCharacterVisibility toggles it.
    /// </summary>
    public Renderer CharacterRenderer { get { return CharacterModelInnerHolder.GetChild(1).GetComponent<Renderer>(); } }
    private Animation CharacterAnimation { get { return CharacterModelInnerHolder.GetComponent<Animation>(); } }
    private Animator CharacterAnimationMecanim { get { return CharacterModelInnerHolder.GetComponent<Animator>(); } }

    public static Camera CurrentCamera { get { return Instance.IsFirstPerson ? Instance.personCamera : Instance.followingCamera; } }

    public static Vector3 PlayerPosition => PersonController.Instance.Person.transform.position;

    /// <summary>
    /// Constant ramp rate from min to max speed. Example: min 10, max 20 and 5 s give 2 units/s².
    /// </summary>
    private float Acceleration { get { return (forwardMaxMovingSpeed - forwardMinMovingSpeed) / speedIncreasingTime; } }
    /// <summary>
    /// Distance covered after time seconds: accelerating motion during the ramp, then constant max
    /// speed. Example with min 10, max 20, 5 s: t=5 gives 50+25 = 75, and t=7 gives 75+20*2 = 115.
    /// </summary>
    private float ZPosition(float time)
    {
        if (time < speedIncreasingTime)
        {
            return forwardMinMovingSpeed * time + Mathf.Pow(time, 2) * Acceleration / 2;
        }
        return forwardMinMovingSpeed * speedIncreasingTime + Mathf.Pow(speedIncreasingTime, 2) * Acceleration / 2 +
            forwardMaxMovingSpeed* (time - speedIncreasingTime);
    }

    /// <summary>
    /// Converts distance into terrain parts, assuming each part is 8 units long. Example: z=115
    /// gives 14.375, which floors to part 14.
    /// </summary>
    private float TerrainPartPosition(float time)
    {
        float z = ZPosition(time);
        float partLength = 8;
        return z / partLength;
    }

    /// <summary>
    /// Moves a known part position pos0, observed at time0, forward by the parts covered between
    /// time0 and time.
    /// </summary>
    public float TerrainPartPositionRelative(float pos0, float time0, float time)
    {
        return pos0 + TerrainPartPosition(time) - TerrainPartPosition(time0);
    }

    /// <summary>
    /// Derivative of ZPosition; it gives the same value ForwardMovingSpeed does at that much
    /// elapsed time.
    /// </summary>
    public float SpeedAtTime(float time)
    {
        if (time < speedIncreasingTime)
        {
            return forwardMinMovingSpeed + (forwardMaxMovingSpeed - forwardMinMovingSpeed) * (time / speedIncreasingTime);
        }
        return forwardMaxMovingSpeed;
    }

    /// <summary>
    /// Inverse of ZPosition. During the ramp it solves z = vmin*t + a*t²/2 with the quadratic
    /// formula; after the ramp it removes the ramp distance and divides by max speed. Example with
    /// min 10, max 20, 5 s: z=75 gives (sqrt(100+300)-10)/2 = 5, and z=115 gives (115-25+50)/20 =
    /// 7.
    /// </summary>
    public float TimeAtZ(float z)
    {
        float z0 = ZPosition(speedIncreasingTime);
        if (z < z0)
        {
            return (Mathf.Sqrt(Mathf.Pow(forwardMinMovingSpeed, 2) + 2 * Acceleration * z) - forwardMinMovingSpeed) / Acceleration;
        }
        return (z - Acceleration * Mathf.Pow(speedIncreasingTime, 2) / 2 + speedIncreasingTime * (forwardMaxMovingSpeed - forwardMinMovingSpeed)) / forwardMaxMovingSpeed;
    }

    /// <summary>
    /// The static Instance and every static accessor depend on this; the last instance to wake
    /// replaces any earlier one.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }

	/// <summary>
	/// Replaces inspector tuning with values from the SpeedProperties, SoundsProperties and
	/// CharactersProperties singletons, then places the camera and Person. It adds a kinematic
	/// Rigidbody and a BoxCollider so Unity raises OnTriggerEnter and OnTriggerExit for this
	/// object.
	/// </summary>
	private void Start ()
    {
        magnetSound = SoundsProperties.Instance.magnetSound;
        tigerPowerSound = SoundsProperties.Instance.tigerPowerSound;
        bottleHugeSound = SoundsProperties.Instance.bottleHugeSound;
        roosterSound = SoundsProperties.Instance.roosterSound;
        rebirthAudio = SoundsProperties.Instance.rebirthAudio;
        
        // When the PlayerPrefs int "rev" is 1, the jump sound is swapped and the body meshes are
        // hidden further down; otherwise jumpSound keeps its inspector value.
        if(PlayerPrefs.GetInt("rev") == 1)
        {
            jumpSound = SoundsProperties.Instance.buttonsSound;
        }

        forwardMinMovingSpeed = SpeedProperties.Instance.forwardMinMovingSpeed;
        forwardMaxMovingSpeed = SpeedProperties.Instance.forwardMaxMovingSpeed;
        speedIncreasingTime = SpeedProperties.Instance.speedIncreasingTime;
        movingUpTime = SpeedProperties.Instance.movingUpTime;
        movingDownTime = SpeedProperties.Instance.movingDownTime;
        movingUpAltitude = SpeedProperties.Instance.movingUpAltitude;
        movingDownAltitude = SpeedProperties.Instance.movingDownAltitude;
        movingUpXRotation = SpeedProperties.Instance.movingUpXRotation;
        movingDownXRotation = SpeedProperties.Instance.movingDownXRotation;
		CameraDeltaY = SpeedProperties.Instance.cameraDeltaY;

        minFallShifted = CharactersProperties.Instance.MinFallShifted;
        maxFallShifted = CharactersProperties.Instance.MaxFallShifted;

        // Keeps the camera's own x and takes y, z and rotation from the configured camera
        // transform.
        followingCamera.transform.position = new Vector3(followingCamera.transform.position.x, SpeedProperties.Instance.CameraTransform.position.y, SpeedProperties.Instance.CameraTransform.position.z);
        followingCamera.transform.rotation = SpeedProperties.Instance.CameraTransform.rotation;

        Person.transform.position = SpeedProperties.Instance.PersonTransform.position;

        boxCollider = gameObject.AddComponent<BoxCollider>();
        boxCollider.size = new Vector3(2.0f, 1.5f, 3.5f);

        rigid = gameObject.AddComponent<Rigidbody>();
        rigid.isKinematic = true;
        rigid.useGravity = false;

        // Makes the flash overlay three screens wide and tall, offset by one screen so it covers
        // past every edge, and starts it fully transparent.
        flashTexture.GetComponent<GUITexture>().pixelInset = new Rect(-Screen.width, -Screen.height, Screen.width * 3, Screen.height * 3);
        flashTexture.GetComponent<GUITexture>().color = new Color(1, 1, 1, 0);
        
        // Used only by Rebirth, to blink the character during its grace window.
        blink = Character.Find("Holder").gameObject.AddComponent<BlinkingRenderer>();
        blink.period = 0.5f;

        // UpdateMoving rebuilds the camera's local pose from this baseline every frame.
        followingCameraStartPos = followingCamera.transform.localPosition;
        followingCameraStartRot = followingCamera.transform.localRotation.eulerAngles;

        Debug.Log("START-WHATT");
        Debug.Log(CharacterModel.Find("ModelHolder").GetChild(0).name);
        
        if(PlayerPrefs.GetInt("rev") == 1)
        {
            foreach(GameObject meshPart in meshBody)
            {
                meshPart.GetComponent<Renderer>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Scans vehicles from index 3 down to 0 and takes the life count of the highest-index bought
    /// vehicle, whatever Vehicle is currently selected. Example: with vehicles 1 and 2 bought,
    /// Lives becomes 3.
    /// </summary>
    private void SetLives()
    {
        for (int i = 3; i >= 0; --i)
        {
            if (StoreMenuController.IsVehicleBought((PlayerVehicle)i))
            {
                Lives = PlayerVehicleLives[i];
                return;
            }
        }
    }

    /// <summary>
    /// Resets all per-run state and allocates collidersEntered and bridgeCoefficient. After the
    /// ResettableObject components restore the controller, camera and Person, it reads the baseline
    /// height from the restored Person position, so those restores must come before it.
    /// </summary>
    public void Restart()
    {
        movingUp = false;
        movingDown = false;
        stopped = false;
        terrainPartChanged = false;

        CurrentStripe = 0;
        collidersEntered = new System.Collections.Generic.List<Collider>();

        // Falls back to 0 (TheFatDragon) when the key has never been saved.
        Vehicle = (PlayerVehicle)PlayerPrefs.GetInt("PlayerVehicle", 0);
        Debug.Log(Vehicle);

        SetLives();

        gameStartTime = Time.time;
        RefreshAlcohol();
        alcoholIsOver = false;
        smashed = false;
        updateAnimation = true;
        IsRooster = false;
        bridgeCoefficient = new SmoothUnit(SmoothUnit.SmoothUnitType.Float, followingCameraSmoothRate);
        turning = 0;
        failed = false;
        flash = false;
        rebirth = false;
        nextVerticalMotion = 0;
        // Detaches from the terrain part Update parented it to before the resettable objects
        // restore their state.
        this.transform.parent = null;
        this.GetComponent<ResettableObject>().Restart();
        this.followingCamera.GetComponent<ResettableObject>().Restart();
        this.Person.GetComponent<ResettableObject>().Restart();
        this.stationaryYPos = this.Person.position.y;
        SetFirstCameraPosition();
    }

    /// <summary>
    /// For every vehicle except TheFatDragon, places the first-person camera 1.5 below and 0.5
    /// behind Person's local position; TheFatDragon keeps the camera where it is.
    /// </summary>
    private void SetFirstCameraPosition()
    {
        if(Vehicle != PlayerVehicle.TheFatDragon)
        {
            Instance.personCamera.transform.localPosition = new Vector3(0, Instance.Person.localPosition.y - 1.5f, Instance.Person.localPosition.z - 0.5f);
        }
    }
	
    /// <summary>
    /// Linear ramp measured from gameStartTime. Example with min 10, max 20 and 5 s: 2.5 s into the
    /// run gives 15, and 5 s or more gives 20.
    /// </summary>
    public float ForwardMovingSpeed
    {
        get
        {
            float coef = (Time.time - gameStartTime) / speedIncreasingTime;
            if (coef >= 1)
            {
                return forwardMaxMovingSpeed;
            }
            else
            {
                return forwardMinMovingSpeed + coef * (forwardMaxMovingSpeed - forwardMinMovingSpeed);
            }
        }
    }

    /// <summary>
    /// Square root of the speed ratio, used to shorten vertical motions and lane changes less than
    /// the speed grows. Example: at twice the minimum speed it is about 1.414, so a 1 s jump takes
    /// about 0.707 s. Hyperspeed triples movingSpeed but leaves this value alone.
    /// </summary>
    private float SpeedCoefficient
    {
        get { return Mathf.Sqrt(ForwardMovingSpeed / forwardMinMovingSpeed); }
    }

    /// <summary>
    /// Animation is updated first, even after the game has stopped. Once stopped, only the fall
    /// sequence runs; otherwise the order is hyperspeed, rooster state, terrain lookup and
    /// reparenting, then camera, input, motion, alcohol and effects.
    /// </summary>
    private void Update()
    {
        UpdateAnimation();

        // Static, so it is shared across instances and stays set until Restart clears it.
        if (stopped)
        {
            CharacterFallDown();
            return;
        }

        // Holding H turns hyperspeed on. Releasing it turns it off, hides the current obstacles,
        // hides the speed particles and tweens the field of view back to 80 over 0.5 s.
        if(Input.GetKeyDown(KeyCode.H))
        {
            Debug.Log("acelera acelera");
            hyperSpeed = true;
        }else if(Input.GetKeyUp(KeyCode.H))
        {
            hyperSpeed = false;
            ObstaclesController.HideCurrentObstacles();
            followingCamera.transform.Find("SanicSpeed_Particles").gameObject.SetActive(false);
            LeanTween.value(this.gameObject, this.followingCamera.fieldOfView, 80, 0.5f).setOnUpdate((float val) => { this.followingCamera.fieldOfView = val; });
        }

        if(!hyperSpeed)
            movingSpeed = ForwardMovingSpeed;
        else
        {
            // Exact equality with 1 means the particles, boom sound and wave start only on a frame
            // when the mana bar is completely full.
            if (GameController.Instance.ManaBarUI.value == 1)
            {
                followingCamera.transform.Find("SanicSpeed_Particles").gameObject.SetActive(true);

                AudioController.SoundVolume = 0.9f;
                AudioController.PlaySound(sonicBoomSound);

                GameObject.Find("waveTest").GetComponent<testWave>().WaveTestingButton();
            }

            // Triple speed. Mana drops 0.2 per second, so a full bar of 1 lasts about 5 seconds.
            movingSpeed = ForwardMovingSpeed * 3;
            GameController.Instance.ManaBarUI.value -= Time.deltaTime * 0.2f;

            // The view widens 5 degrees per second while hyperspeed lasts; the end branches tween
            // it back.
            followingCamera.fieldOfView += Time.deltaTime * 5;

            if(GameController.Instance.ManaBarUI.value == 0)
            {
                hyperSpeed = false;
                ObstaclesController.HideCurrentObstacles();
                followingCamera.transform.Find("SanicSpeed_Particles").gameObject.SetActive(false);

                LeanTween.value(this.gameObject, this.followingCamera.fieldOfView, 80, 0.5f).
                    setOnUpdate((float val) =>
                {
                    this.followingCamera.fieldOfView = val;
                });
            }
        }

        UpdateWormHole();

        bool tigerClaw = IsPowerUp(PowerUp.PowerUpType.TigerClaw);

        // Cached for the frame; UpdateMoving and the portal pickup read currTerrainPart, while
        // UpdateMoving's stat check triggers a fresh raycast.
        currTerrainPart = CurrentTerrainPart;

        CurrentMovingDirection = currTerrainPart.transform.forward;
        CurrentLookingDirection = CurrentMovingDirection;
        // Reparenting every frame and zeroing local x keeps the controller on the part's centre
        // line, with local z as the distance along the part; lane offsets live on Person instead.
        transform.parent = currTerrainPart.transform;
        transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);

        UpdateCamera();
        UpdateInput();
        UpdateMoving();
        UpdateAlcohol();
        UpdateSpecialEffects();

        if (flash)
        {
            // Overlay alpha follows the flash motion, which runs linearly from 1 to 0 over one
            // second.
            flashTexture.GetComponent<GUITexture>().color = new Color(1, 1, 1, flashMotion.AbstractVector.x);
        }
    }

    /// <summary>
    /// Effect visuals mirror attached power-ups each frame: GoldenStaff drives the magnet effect
    /// and TigerClaw the shield.
    /// </summary>
    private void UpdateSpecialEffects()
    {
        specialEffects.MagnetEffect.SetEnabled(IsPowerUp(PowerUp.PowerUpType.GoldenStaff));
        specialEffects.ShieldEffect.SetEnabled(IsPowerUp(PowerUp.PowerUpType.TigerClaw));
        specialEffects.WineBoosterEffect.SetEnabled(IsPowerUp(PowerUp.PowerUpType.WineBooster));
    }

    public bool IsWormHole { get; private set; }

    /// <summary>
    /// Compares the WormHole power-up against IsRooster, which still holds last frame's state, so
    /// each change fires once. Any vertical motion is cut short first so Person sits at the
    /// baseline. CameraDeltaY is added to the baseline on entry and subtracted on exit in fly mode,
    /// so the pair cancels out.
    /// </summary>
    private void UpdateWormHole()
    {
        this.IsWormHole = IsPowerUp(PowerUp.PowerUpType.WormHole);
        bool transformation = !IsRooster && IsWormHole;
        bool backTransformation = IsRooster && !this.IsWormHole;

        if (transformation || backTransformation)
        {
            StopVerticalMoving();

            if (transformation)
            {
                // begin transformation
                GameController.Instance.ChangeCharacterOnScene(GameController.Instance.RoosterAnimation, false);
                stationaryYPos += IsFlyMode ? CameraDeltaY : 0;
            }
            else
            {
                // end transformation
                GameController.Instance.ChangeCharacterOnScene(GameController.Instance.saveCharacterString, true);
                stationaryYPos -= IsFlyMode ? CameraDeltaY : 0;
            }
            // Snaps Person to the shifted baseline at once instead of easing there.
            Person.position = StationaryPosition;

            ObstaclesController.ReinitBottles();
        }

        // Stores this frame's state for next frame's comparison.
        IsRooster = this.IsWormHole;
    }

    private void UpdatePersonPositionOnChickenPositionDown()
    {
        Person.position = new Vector3(Person.position.x, Person.position.y - RoosterDeltaY, Person.position.z);
        followingCamera.transform.position = new Vector3(followingCamera.transform.position.x, followingCamera.transform.position.y - RoosterDeltaY, followingCamera.transform.position.z);
        ObstaclesController.ReinitBottles();
    }

    /// <summary>
    /// When true, UpdateAlcohol refills to 100 every frame, so the meter never drains.
    /// </summary>
    public bool AlcoConsumptionZero { get; set; }

    /// <summary>
    /// Counted as protection in OnTriggerEnter, together with TigerClaw, WormHole and hyperspeed.
    /// </summary>
    public bool GodMode { get; set; }

    /// <summary>
    /// Clamps overflow from bottles, drains at alcoholDecSpeed per second unless WormHole is
    /// attached, and calls Stop at zero. Example: at 5 per second a full meter lasts 20 s, and each
    /// bottle adds 4 s. If lives remain, Rebirth refills the meter.
    /// </summary>
    private void UpdateAlcohol()
    {
        if (AlcoConsumptionZero)
        {
            RefreshAlcohol();
        }
        else
        {
            if (Alcohol > 100)
            {
                Alcohol = 100;
            }
            if (!PowerUp.IsPowerUpAttached(gameObject, PowerUp.PowerUpType.WormHole))
            {
                Alcohol -= alcoholDecSpeed * Time.deltaTime;
            }
            if (Alcohol <= 0)
            {
                alcoholIsOver = true;
                Stop();
            }
        }
        // Color.Lerp clamps its fraction, so the text is pure red at 0 and pure green at 100 or
        // above.
        alcoholText.material.color = Color.Lerp(Color.red, Color.green, Alcohol / 100);
        // The format {0:0} rounds to a whole percent.
        alcoholText.text = String.Format("Alcohol: {0:0}%", Alcohol);
    }

	public bool IsPowerUp(PowerUp.PowerUpType type)
	{
		return PowerUp.IsPowerUpAttached(this.gameObject, type);
	}

	/// <summary>
	/// True when any PowerUp component is attached, whatever its type.
	/// </summary>
	public bool IsPowerUp()
	{
		return this.gameObject.GetComponent<PowerUp> () != null;
	}

    public float alcoholDecSpeed;
    public GUIText alcoholText;
    private TerrainPart lastTerrainPart;
    private bool terrainPartChanged = false; //should be used only for calculating distance on the current terrain part
    public static bool stopped;
    private BoxCollider boxCollider;
    private Rigidbody rigid;
    public static PersonController Instance;
    /// <summary>
    /// Alcohol added per bottle; UpdateAlcohol caps the total at 100 on the next frame.
    /// </summary>
    public const float BottleAlcohol = 20;
    private Vector3 followingCameraStartPos, followingCameraStartRot;

    /// <summary>
    /// Linear scan by reference; it stops the same collider from being handled twice before
    /// OnTriggerExit.
    /// </summary>
    private bool IsTriggerEntered(Collider col)
    {
        return collidersEntered.Any(col_ => col_ == col);
    }

    private BlinkingRenderer blink;
    public TerrainPart currTerrainPart;

    /// <summary>
    /// Does nothing while a flash is running. Otherwise it shows a fully white overlay and adds a 1
    /// s linear fade whose end hides it again. It is also handed to AttachPowerUp as a callback for
    /// WormHole.
    /// </summary>
    private void ShowFlash() {
        if (flash)
        {
            return;
        }

        flash = true;
        flashTexture.gameObject.active = true;
        flashTexture.GetComponent<GUITexture>().color = new Color(1, 1, 1, 1);
        flashMotion = Motion.AddMotion(gameObject, Motion.MotionType.Abstract, Motion.BehaviourType.FromTo, Motion.FunctionType.Linear, 1, 0,
            new Vector3(1, 0, 0), new Vector3(0, 0, 0), false);
        flashMotion.OnEnd += () =>
        {
            flash = false;
            flashTexture.gameObject.active = false;
        };
    }

    /// <summary>
    /// Each collider is handled once per overlap. Obstacles are checked first; pickups are
    /// recognised through the collider's parent object. Pooled pickups are removed from
    /// collidersEntered straight away so the same object counts again when the pool reuses it.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (IsTriggerEntered(col))
        {
            return;
        }
        collidersEntered.Add(col);

        Obstacle obstacle = Obstacle.ObstacleRecursively(col.gameObject);
        if (obstacle != null)
        {
            // Protected while TigerClaw or WormHole is attached, during hyperspeed, or in GodMode.
            bool isProtected = IsPowerUp(PowerUp.PowerUpType.TigerClaw) || IsPowerUp(PowerUp.PowerUpType.WormHole) || hyperSpeed || GodMode;
            bool isEnemy = obstacle.Type == Obstacle.ObstacleType.Enemie || obstacle.Type == Obstacle.ObstacleType.Dragon;
            // Avoidance works only before the peak of a vertical motion: up avoids Up and UpDown
            // obstacles, and down avoids Down and UpDown obstacles plus any enemy or dragon.
            bool isAvoided = IsVerticalMovingFirstHalf &&
                (movingUp && (obstacle.AvoidWay == Obstacle.ObstacleAvoidWay.Up || obstacle.AvoidWay == Obstacle.ObstacleAvoidWay.UpDown) ||
                 movingDown && (obstacle.AvoidWay == Obstacle.ObstacleAvoidWay.Down || obstacle.AvoidWay == Obstacle.ObstacleAvoidWay.UpDown) ||
                 movingDown && isEnemy);

            // The rebirth grace window also prevents a hit. A hit sets smashed and calls Stop, and
            // Rebirth clears smashed again if lives remain.
            if (!isProtected && !isAvoided && !rebirth)
            {
                smashed = true;
                Stop();
            }

            // Any enemy or dragon met while moving down is pulled back into the pool, adds 0.075
            // mana and spawns sparks 3 units above and 2 ahead of the spin ball.
            if (movingDown && isEnemy)
            {
                Debug.Log("SPIN DAAAAAAAAAAAASSSSHHH!!!!!");
                ObjectsPool.Pull(col.transform.parent);
                GameController.Instance.ManaBarUI.value += 0.075f;
                Instantiate(specialEffects.attackSparks,
                    SpinBall_Sanic.transform.position + Vector3.up * 3 + SpinBall_Sanic.transform.parent.forward * 2,
                    Quaternion.identity, SpinBall_Sanic.transform.parent);
                collidersEntered.Remove(col);
            }
        }
        else if (Obstacle.IsAlcohol(col.transform.parent.gameObject))
        {
            // Exactly AlcoholPeriod parts since the previous bottle continues the bottle sound
            // sequence; any other gap starts a new one.
            if (CurrentTerrainPart.IndexNumber - lastBottleIndex == ObstaclesController.Instance.AlcoholPeriod)
            {
                BottlesSoundsController.PlayNext();
            }
            else
            {
                BottlesSoundsController.PlayNew();
            }
            lastBottleIndex = CurrentTerrainPart.IndexNumber;
            StatsController.Instance.ReportBottle(IsPowerUp(PowerUp.PowerUpType.WineBooster));
            Alcohol += BottleAlcohol;
            ObjectsPool.Pull(col.transform.parent);
            collidersEntered.Remove(col);
        }
        else if (Obstacle.IsWineBooster(col.transform.parent.gameObject))
        {
            AudioController.SoundVolume = 0.9f;
            AudioController.PlaySound(bottleHugeSound);
            PowerUp.AttachPowerUp(gameObject, PowerUp.PowerUpType.WineBooster, null);
            ObjectsPool.Pull(col.transform.parent);
            collidersEntered.Remove(col);
            StatsController.Instance.ReportPowerUpTaken(PowerUp.PowerUpType.WineBooster);
        }
        else if (Obstacle.IsGoldenStaff(col.transform.parent.gameObject))
        {
            AudioController.SoundVolume = 0.9f;
            AudioController.PlaySound(magnetSound);
            PowerUp.AttachPowerUp(gameObject, PowerUp.PowerUpType.GoldenStaff, null);
            ObjectsPool.Pull(col.transform.parent);
            collidersEntered.Remove(col);
            StatsController.Instance.ReportPowerUpTaken(PowerUp.PowerUpType.GoldenStaff);
        }
        else if (Obstacle.IsPortal(col.transform.parent.gameObject))
        {
            AudioController.SoundVolume = 0.9f;
            AudioController.PlaySound(roosterSound);
            // AttachPowerUp returns the WormHole duration. endIndex is the terrain part the run
            // will reach when it ends, computed from elapsed time since GameController.StartTime.
            // Requests are cleared from the current part for (end - start + 50) parts, so start 40
            // and end 70 clears 80 parts. Visible obstacles are hidden and a PortalEnd is
            // requested at endIndex.
            float duration = PowerUp.AttachPowerUp(gameObject, PowerUp.PowerUpType.WormHole, ShowFlash);
            ShowFlash();
            int startIndex = currTerrainPart.IndexNumber;
            int endIndex = Mathf.FloorToInt(TerrainPartPosition(Time.time + duration - GameController.StartTime));
            ObstaclesController.RemoveObstacleRequests(startIndex, endIndex - startIndex + 50);
            ObstaclesController.HideCurrentObstacles();
            ObstaclesController.AddObstacleRequest(Obstacle.ObstacleType.PortalEnd, null, endIndex);
            StatsController.Instance.ReportPowerUpTaken(PowerUp.PowerUpType.WormHole);
        }
        else if (Obstacle.IsClaw(col.transform.parent.gameObject))
        {
            AudioController.SoundVolume = 0.9f;
            AudioController.PlaySound(tigerPowerSound);
            PowerUp.AttachPowerUp(gameObject, PowerUp.PowerUpType.TigerClaw, null);
            ObjectsPool.Pull(col.transform.parent);
            collidersEntered.Remove(col);
            StatsController.Instance.ReportPowerUpTaken(PowerUp.PowerUpType.TigerClaw);
        }
    }

    /// <summary>
    /// Removing the collider allows the next entry to count again.
    /// </summary>
    private void OnTriggerExit(Collider col)
    {
        if (IsTriggerEntered(col))
        {
            collidersEntered.Remove(col);
        }
    }

    /// <summary>
    /// Exactly one of the two cameras is enabled, chosen by the view type.
    /// </summary>
    private void UpdateCamera()
    {
        if (IsFirstPerson)
        {
            followingCamera.enabled = false;
            personCamera.enabled = true;
        }
        else
        {
            followingCamera.enabled = true;
            personCamera.enabled = false;
        }
    }

    /// <summary>
    /// Vertical input is ignored in rooster form; lane input is not. Repeating the current
    /// direction after the peak queues it in nextVerticalMotion, and it starts on a later frame
    /// once the motion has ended. Pressing the opposite direction mid-motion cancels the motion and
    /// starts the new one from the current height.
    /// </summary>
    private void UpdateInput()
    {
        if (!IsVerticalMotion)
        {
            stationaryYPos = Person.position.y;
        }

        if (!IsRooster)
        {
            bool up = inputController.IsInput(InputController.InputType.SwipeUp);
            bool down = inputController.IsInput(InputController.InputType.SwipeDown);

            // A same-direction swipe after the peak is remembered instead of being dropped.
            if ((up && movingUp || down && movingDown) && IsVerticalMotion && !IsVerticalMovingFirstHalf)
            {
                nextVerticalMotion = up ? 1 : -1;
            }

            if (!IsVerticalMotion && nextVerticalMotion != 0)
            {
                if (nextVerticalMotion == 1)
                {
                    Debug.Log("bloBLOBLOBLOP");
                    up = true;
                }
                else
                {
                    down = true;
                    Debug.Log("SWAG SWAG");
                }
                nextVerticalMotion = 0;
            }

            // This must run before the reversal block: it zeroes the first-half deltas and records
            // the start time, height and pitch, and the reversal then overwrites the deltas
            // relative to that start.
            if (down && !movingDown || up && !movingUp)
            {
                deltaYPosFirstHalf = 0;
                deltaXRotationFirstHalf = 0;
                verticalMotionStartTime = Time.time;
                startingYPos = Person.position.y;
                startingXRotation = personCamera.transform.localRotation.eulerAngles.x;
            }

            // Example: baseline 0, Person at y=2 while rising, down swiped, movingDownAltitude -1.
            // startingYPos is 2, deltaYPosFirstHalf becomes 0-2 = -2 and then -3 below, so the
            // first half ends at -1. That is the same low point a normal down motion from the
            // baseline reaches, and the second half returns to 0.
            if (movingUp && down || movingDown && up)
            {
                movingUp = false;
                movingDown = false;
                deltaYPosFirstHalf = stationaryYPos - Person.position.y;
                deltaXRotationFirstHalf = startingXRotation - personCamera.transform.localRotation.eulerAngles.x;
            }

            if (up && !movingUp)
            {
                AudioController.SoundVolume = 0.2f;
                AudioController.PlaySound(jumpSound);
                movingUp = true;
                deltaYPosFirstHalf += movingUpAltitude;
                deltaXRotationFirstHalf += movingUpXRotation;
                deltaYPosSecondHalf = movingUpAltitude;
                deltaXRotationSecondHalf = movingUpXRotation;
                // Motion time shrinks with SpeedCoefficient, so jumps get shorter as the run
                // speeds up.
                verticalMotionTime = movingUpTime / SpeedCoefficient;
            }
            else if (down && !movingDown)
            {
                movingDown = true;
                // The integer overload excludes the upper bound, so the index is 0 or 1 and
                // slideGroundSound needs at least two clips.
                int soundIndex = UnityEngine.Random.Range(0, 2);
                AudioController.SoundVolume = 1;
                AudioController.PlaySound(slideGroundSound[soundIndex]);
                deltaYPosFirstHalf += movingDownAltitude;
                deltaXRotationFirstHalf += movingDownXRotation;
                deltaYPosSecondHalf = movingDownAltitude;
                deltaXRotationSecondHalf = movingDownXRotation;
                verticalMotionTime = movingDownTime / SpeedCoefficient;

                // Shows the spin ball and hides the body: parts with a renderer have it disabled,
                // and the rest are deactivated. RestoreCharacterBody undoes this.
                if (SpinBall_Sanic != null)
                {
                    SpinBall_Sanic.GetComponent<Renderer>().enabled = true;
                    foreach (GameObject meshPart in meshBody)
                    {
                        if (meshPart.GetComponent<Renderer>())
                        {
                            meshPart.GetComponent<Renderer>().enabled = false;
                        }
                        else
                        {
                            meshPart.SetActive(false);
                        }
                    }
                }
            }
        }

        // A swipe toward a lane limit is ignored; right is checked before left.
        bool right = inputController.IsInput(InputController.InputType.SwipeRight);
        bool left = inputController.IsInput(InputController.InputType.SwipeLeft);
        if (right && CurrentStripe < maxStripe)
        {
            Turn(true);
        }
        else if (left && CurrentStripe > minStripe)
        {
            Turn(false);
        }

        if (movingUp && CurrentStripe < maxStripe)
        {
            UpAnimationDuration();
        }
        else if (movingDown && CurrentStripe > minStripe)
        {
            UpAnimationDuration();
        }
    }

    /// <summary>
    /// Changes the lane index at once and sets turning for the animation. It then adds a smooth
    /// position motion to x = CurrentStripe * stripeWidth, lasting 1/(asideMovingSpeed *
    /// SpeedCoefficient). Example: asideMovingSpeed 4 at minimum speed gives 0.25 s. The motion's
    /// end clears turning.
    /// </summary>
    private void Turn(bool right)
    {
        CurrentStripe += right ? 1 : -1;
        turning = right ? 1 : -1;
        turningTime = 1f / (asideMovingSpeed * SpeedCoefficient);
        if (!ActiveData.SelectedCharacter.mecanimAnimation)
        {
            Tools.SetAnimationDuration(CharacterAnimation, "right", turningTime);
            Tools.SetAnimationDuration(CharacterAnimation, "left", turningTime);
        }

        Motion turnMotion = Motion.AddMotion(Person.gameObject, Motion.MotionType.Position, Motion.BehaviourType.To, Motion.FunctionType.Smooth, turningTime, 0,
            new Vector3(CurrentStripe * stripeWidth, 0, 0), Vector3.zero, true, false, false, true, false);
        turnMotion.OnEnd += () => { turning = 0; };
    }

    /// <summary>
    /// Sets turningTime to 1 s plus one lane-change duration and stretches the legacy "bend" and
    /// "jump" clips to match; Mecanim characters are left alone.
    /// </summary>
    private void UpAnimationDuration()
    {
        turningTime = 1f + 1f / (asideMovingSpeed * SpeedCoefficient);
        if (!ActiveData.SelectedCharacter.mecanimAnimation)
        {
            Tools.SetAnimationDuration(CharacterAnimation, "bend", turningTime);
            Tools.SetAnimationDuration(CharacterAnimation, "jump", turningTime);
        }
    }

    /// <summary>
    /// Advances local z along the current part, then rebuilds the camera pose from its start pose.
    /// The bridge term uses a SmoothUnit fed 0 every frame, so it settles at zero. The controller
    /// faces the part's forward axis and then yaws by the curvature share covered so far.
    /// </summary>
    private void UpdateMoving()
    {
        transform.localPosition += Vector3.forward * movingSpeed * Time.deltaTime;

        bridgeCoefficient.Add(0f);
        float bridge = bridgeCoefficient.GetSmoothFloat();
        // In rooster fly mode the camera also moves by CameraDeltaY, matching the baseline shift
        // in UpdateWormHole.
        followingCamera.transform.localPosition = followingCameraStartPos + Vector3.up * (bridgeCameraAltitude * bridge + (IsRooster && IsFlyMode ? CameraDeltaY : 0));
        followingCamera.transform.localRotation = Quaternion.Euler(followingCameraStartRot + Vector3.right * bridgeCameraRotation * bridge);

        transform.LookAt(transform.position + CurrentLookingDirection);
        // Example: halfway to the half length (0.5) on a part with curvature 20 gives a -10 degree
        // yaw.
        Vector3 curvatureRotation = new Vector3(0, -CurrentTerrainPartPercent * currTerrainPart.curvature, 0);
        transform.Rotate(curvatureRotation);

        // Puts the collider 0.5 above and 1.5 behind Person's local position.
        boxCollider.center = Person.transform.localPosition - new Vector3(0, -0.5f, 1.5f);

        UpdateVerticalMoving();

        // The left operand is read before the CurrentTerrainPart getter moves lastTerrainPart, so
        // this is true only when the forward step since Update's lookup has crossed into a new
        // part. Each crossing reports one unit of distance.
        if (lastTerrainPart.IndexNumber != CurrentTerrainPart.IndexNumber)
        {
            StatsController.Instance.ReportDistance(1);
            if (Vehicle == PlayerVehicle.TheFatDragon)
            {
                StatsController.Instance.ReportDistanceOnDragon(1);
            }
        }

        // While a turn motion runs, the Motion owns Person's x; afterwards x is snapped to the
        // lane every frame.
        if (turning == 0)
        {
            Person.localPosition = new Vector3(CurrentStripe * stripeWidth, Person.localPosition.y, Person.localPosition.z);
        }
        // The camera follows Person's x scaled by followingCameraCoeficient; 0.5 puts it halfway
        // toward the lane offset.
        followingCamera.transform.localPosition = new Vector3(Person.localPosition.x * followingCameraCoeficient, followingCamera.transform.localPosition.y, followingCamera.transform.localPosition.z);
    }

    private float gameStartTime, movingSpeed;
    private Motion flashMotion;
    private bool flash = false;
    [SerializeField] const float RoosterDeltaY = -7;
    [SerializeField]
    const float RoosterDeltaX = 2;
    private System.Collections.Generic.List<Collider> collidersEntered;
    private int lastBottleIndex;

    private int nextVerticalMotion = 0; // 0-none, 1-up - Person must move up after current moving, -1-down.
    private int turning = 0; // -1-left, 1-right
    private float turningTime = 0;
    private float verticalMotionStartTime, verticalMotionTime, startingYPos, startingXRotation; // Time at the current moving start (until the full ending).
    // Values are used to stop moving in the middle of current vertical motion direction and move immediately on the opposite direction.
    // startingYPos, startingXRotation - Y position and X rotation at the current moving start.
    private float deltaYPosFirstHalf, deltaYPosSecondHalf, deltaXRotationFirstHalf, deltaXRotationSecondHalf; // The delta of Y position / X rotation at the time of termination.
    // Delta Y position & xRotation are in Transform.position and Transform.rotation - style - e. distances from starting position and angles.

    public float bridgeCameraAltitude, bridgeCameraRotation;
    /// <summary>
    /// Smoothing rate handed to the SmoothUnit that Restart creates.
    /// </summary>
    public int followingCameraSmoothRate;
    private SmoothUnit bridgeCoefficient;

    private bool failed;
    private Vector3 fallPosition, smoothFall;
    private float minFallShifted, maxFallShifted;
    private Vector3 fallVelocity = new Vector3(0.5f, 0, 5); // Speed which camera smoothly looks on fallen Person in reality
    private float fallTime = 0.5f; // And time which is spent for it.

    /// <summary>
    /// Cleared once a fall animation starts so it plays only once; Restart sets it back.
    /// </summary>
    private bool updateAnimation;
    /// <summary>
    /// True during the RebirthTime grace window that Rebirth opens, when obstacles cannot smash the
    /// player.
    /// </summary>
    private bool rebirth;
    private const float RebirthTime = 4f;

    public AudioClip rebirthAudio;

    public SpecialEffectsInfo specialEffects;

    /// <summary>
    /// Serializable so the effect references can be assigned in the inspector.
    /// </summary>
    [Serializable]
    public class SpecialEffectsInfo
    {
        public SpecialEffect MagnetEffect;
        public SpecialEffect ShieldEffect;
        public SpecialEffect WineBoosterEffect;
        public SpecialEffect attackSparks;
        public Transform RebirthEffect;
    }

    private bool alcoholIsOver = false;
    public bool smashed = false;

    /// <summary>
    /// On the first call after stopping, picks a fall point shifted left or right by a random
    /// amount in minFallShifted..maxFallShifted, flipping the x velocity when it goes left. Each
    /// later frame eases x and z toward that point with SmoothDamp, leaves y as it is, and turns
    /// the following camera toward Person.
    /// </summary>
    private void CharacterFallDown()
    {
        if (!failed)
        {
            failed = true;
            if (Tools.RandomBool)
            {
                fallPosition.x = person.transform.position.x + UnityEngine.Random.Range(minFallShifted, maxFallShifted);
            }
            else
            {
                fallPosition.x = person.transform.position.x -UnityEngine.Random.Range(minFallShifted, maxFallShifted);
                fallVelocity.x *= -1;
            }
            fallPosition.y = 3.75f;
            fallPosition.z = person.transform.position.z;
        }

        if (failed)
        {
            smoothFall.x = Mathf.SmoothDamp(person.transform.position.x, fallPosition.x, ref fallVelocity.x, fallTime);
            smoothFall.y = Mathf.SmoothDamp(person.transform.position.y, fallPosition.y, ref fallVelocity.y, fallTime);
            smoothFall.z = Mathf.SmoothDamp(person.transform.position.z, fallPosition.z, ref fallVelocity.z, fallTime);

            person.transform.position = new Vector3(smoothFall.x, person.transform.position.y, smoothFall.z);
            followingCamera.transform.LookAt(person.transform);
        }
    }

    /// <summary>
    /// Maps raw elapsed/verticalMotionTime piecewise linearly so that raw =
    /// verticalMovingExtremalShift becomes 0.5, the peak. Example with shift 0.4: raw 0.2 gives
    /// 0.25, raw 0.7 gives 0.5 + 0.3*0.5/0.6 = 0.75, and raw 1 gives 1. Past the end it keeps
    /// rising above 1.
    /// </summary>
    private float VerticalMovingTimeCoefficient
    {
        get
        {
            float coef = (Time.time - verticalMotionStartTime) / verticalMotionTime;
            if (coef < verticalMovingExtremalShift)
            {
                coef *= 0.5f / verticalMovingExtremalShift;
            }
            else
            {
                coef = 0.5f + (coef - verticalMovingExtremalShift) * 0.5f / (1 - verticalMovingExtremalShift);
            }
            return coef;
        }
    }

    /// <summary>
    /// Before the peak; OnTriggerEnter uses this to decide obstacle avoidance.
    /// </summary>
    private bool IsVerticalMovingFirstHalf { get { return VerticalMovingTimeCoefficient < 0.5f; } }

    /// <summary>
    /// shift = |2c - 1| is 1 at both ends and 0 at the peak. The shape is 1 - shift² going up and 1
    /// - shift³ going down, so the offset is zero at the ends and the full delta at the peak.
    /// Example: c = 0.25 gives shift 0.5, so the up shape is 0.75 and the down shape 0.875. The
    /// first half measures from startingYPos and the second from stationaryYPos, so a reversed
    /// motion still lands on the baseline.
    /// </summary>
    private void UpdateVerticalMoving()
    {
        if (!IsVerticalMotion)
        {
            return;
        }

        float xRotation = startingXRotation;
        float yPos = IsVerticalMovingFirstHalf ? startingYPos : stationaryYPos;
        if (VerticalMovingTimeCoefficient < 1)
        {
            float deltaYPos = IsVerticalMovingFirstHalf ? deltaYPosFirstHalf : deltaYPosSecondHalf;
            float deltaXRotation = IsVerticalMovingFirstHalf ? deltaXRotationFirstHalf : deltaXRotationSecondHalf;
            float shift = Mathf.Abs(2 * VerticalMovingTimeCoefficient - 1);
            if (movingUp)
            {
                float shape = 1 - Mathf.Pow(shift, 2);
                yPos += deltaYPos * shape;
                xRotation += deltaXRotation * shape;
            }
            else if (movingDown)
            {
                float shape = 1 - Mathf.Pow(shift, 3);
                yPos += deltaYPos * shape;
                xRotation += deltaXRotation * shape;
            }
            Person.position = new Vector3(Person.position.x, yPos, Person.position.z);
            personCamera.transform.localRotation = Quaternion.Euler(xRotation, personCamera.transform.localRotation.eulerAngles.y, personCamera.transform.localRotation.eulerAngles.z);
        }
        else
        {
            movingUp = false;
            movingDown = false;
            Person.position = new Vector3(Person.position.x, stationaryYPos, Person.position.z);
            personCamera.transform.localRotation = Quaternion.Euler(startingXRotation, personCamera.transform.localRotation.eulerAngles.y, personCamera.transform.localRotation.eulerAngles.z);
        }
    }

    /// <summary>
    /// Backdating the start by twice the duration pushes the coefficient past 1, so
    /// UpdateVerticalMoving takes its ending branch right away; with no motion in progress it does
    /// nothing.
    /// </summary>
    private void StopVerticalMoving()
    {
        verticalMotionStartTime = Time.time - 2 * verticalMotionTime;
        UpdateVerticalMoving();
    }

    /// <summary>
    /// Hides the spin ball and turns body renderers back on. Renderer-less parts are reactivated
    /// only if their names contain Hat, Pixel or Gangsta, following personHat, personGlasses and
    /// personBling; any other renderer-less part stays inactive.
    /// </summary>
    private void RestoreCharacterBody()
    {
        if (SpinBall_Sanic == null)
        {
            return;
        }

        SpinBall_Sanic.GetComponent<Renderer>().enabled = false;
        foreach (GameObject meshPart in meshBody)
        {
            if (meshPart.GetComponent<Renderer>())
            {
                meshPart.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                if (meshPart.name.Contains("Hat"))
                {
                    meshPart.SetActive(personHat);
                }
                if (meshPart.name.Contains("Pixel"))
                {
                    meshPart.SetActive(personGlasses);
                }
                if (meshPart.name.Contains("Gangsta"))
                {
                    meshPart.SetActive(personBling);
                }
            }
        }
    }

    /// <summary>
    /// Priority is smashed, then out of alcohol, then vertical motion, then turning, then idle. The
    /// legacy Animation path or the Animator path is chosen per selected character. Because Update
    /// calls this before checking stopped, the fall animation starts on the frame after Stop.
    /// </summary>
    private void UpdateAnimation()
    {
        if (!updateAnimation)
        {
            return;
        }

        if (!ActiveData.SelectedCharacter.mecanimAnimation)
        {
            if (smashed)
            {
                CharacterAnimation.CrossFade("fallBoth");
                updateAnimation = false;
                RestoreCharacterBody();
            }
            else if (alcoholIsOver)
            {
                CharacterAnimation.CrossFade("fall");
                updateAnimation = false;
            }
            else if (IsVerticalMotion)
            {
                if (movingUp)
                {
                    CharacterAnimation.CrossFade("jump");
                }
                if (movingDown)
                {
                    if (SpinBall_Sanic != null)
                    {
                        LeanTween.rotateAround(SpinBall_Sanic, SpinBall_Sanic.transform.parent.right, 180, 0.1f);
                    }
                    CharacterAnimation.CrossFade("bend");
                }
            }
            else if (turning != 0)
            {
                CharacterAnimation.CrossFade(turning == 1 ? "right" : "left");
            }
            else
            {
                RestoreCharacterBody();
                CharacterAnimation.CrossFade("flying");
            }
            // The legacy path sets the flying clip speed every frame, whichever clip was chosen.
            CharacterAnimation["flying"].speed = 3;
        }
        else
        {
            if (smashed)
            {
                CharacterAnimationMecanim.SetTrigger("fallBoth");
                updateAnimation = false;
                RestoreCharacterBody();
            }
            else if (alcoholIsOver)
            {
                updateAnimation = false;
            }
            else if (IsVerticalMotion)
            {
                if (movingUp)
                {
                    CharacterAnimationMecanim.SetBool("jump", true);
                    CharacterAnimationMecanim.SetBool("bend", false);
                }
                if (movingDown)
                {
                    if (SpinBall_Sanic != null)
                    {
                        // Characters whose name contains "DankeyKang" spin for 0.25 s instead of
                        // 0.1 s.
                        float spinTime = ActiveData.SelectedCharacter.name.Contains("DankeyKang") ? 0.25f : 0.1f;
                        LeanTween.rotateAround(SpinBall_Sanic, SpinBall_Sanic.transform.parent.right, 180, spinTime);
                    }
                    CharacterAnimationMecanim.SetBool("bend", movingDown);
                    CharacterAnimationMecanim.SetBool("jump", false);
                }
            }
            else if (turning != 0)
            {
                CharacterAnimationMecanim.Play(turning == 1 ? "turn_Right" : "turn_Left");
            }
            else
            {
                CharacterAnimationMecanim.SetBool("bend", false);
                CharacterAnimationMecanim.SetBool("jump", false);
                CharacterAnimationMecanim.SetTrigger("flying");
                RestoreCharacterBody();
            }
        }
    }

    /// <summary>
    /// Ignored while a rebirth is already running. Refills alcohol, clears the failure flags, shows
    /// the effect and blinks the character; a Waiter ends the grace window after RebirthTime
    /// seconds.
    /// </summary>
    private void Rebirth()
    {
        if (rebirth)
        {
            return;
        }
        rebirth = true;

        RefreshAlcohol();
        smashed = false;
        alcoholIsOver = false;
        ShowRebirthEffect();

        Waiter waiter = gameObject.AddComponent<Waiter>();
        waiter.WaitingTime = RebirthTime;
        blink.Blinking = true;
        waiter.OnEnd += () => { rebirth = false; blink.Blinking = false; };
    }

    /// <summary>
    /// Parents the effect to Character at the SpecialEffects child's x and z, at the height of
    /// TerrainController's origin expressed in this object's local space.
    /// </summary>
    private void ShowRebirthEffect()
    {
        var pos = Character.Find("SpecialEffects").localPosition;
        var terrainPartY = transform.InverseTransformPoint(TerrainController.Instance.transform.position).y;
        var rebirthEffect = Instantiate(specialEffects.RebirthEffect);
        rebirthEffect.parent = Character;
        rebirthEffect.rotation = Quaternion.identity;
        rebirthEffect.localPosition = new Vector3(pos.x, terrainPartY, pos.z);
    }

    /// <summary>
    /// Every failure costs a life; while any remain, the player is reborn instead. Example: with 3
    /// lives, the first two failures rebirth and the third ends the game. Game over sets the static
    /// stopped flag, removes running motions on both objects and calls GameOver.
    /// </summary>
    private void Stop()
    {
        Lives--;
        if (Lives > 0)
        {
            AudioController.SoundVolume = 0.9f;
            AudioController.PlaySound(rebirthAudio);

            Rebirth();
            return;
        }
        stopped = true;
        Motion.RemoveMotions(gameObject);
        Motion.RemoveMotions(Person.gameObject);
        Debug.Log("Game over!");
        gameController.GameOver();
    }

    /// <summary>
    /// Only raises the flag; Update applies the speed, drains mana and ends the effect.
    /// </summary>
    public void ActivateHyperspeed()
    {
        hyperSpeed = true;
    }

    public bool hyperSpeed;

    /// <summary>
    /// Read by RestoreCharacterBody to decide which accessory objects come back.
    /// </summary>
    public bool personHat;
    public bool personGlasses;
    public bool personBling;

    private void OnGUI()
    {
        if(Debug.isDebugBuild)
        {
        }
    }
}
