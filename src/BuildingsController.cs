/*
 * Places roadside scenery on both sides of the generated road and switches between Town, RiseField
 * and Mountains environments as placements go on. Start registers every building prefab with
 * ObjectsPool, and Restart resets the counters and enters Town. The terrain calls
 * GenerateRoadsideBuildings for each new road part. That method spaces placements by the current
 * environment's period and skips parts listed in occupiedParts, which ObstaclesController's
 * planning fills on each environment change. It switches environment once partsGenerated reaches
 * nextEnvironment. Mountains follow a precomputed sequence of building indices instead of random
 * picks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BuildingsController : MonoBehaviour
{
    /// <summary>
    /// Inspector settings for one kind of scenery: its buildings, how many placements it lasts
    /// (lenght), the spacing between placements in road parts (period), the default sideways
    /// offset, and whether the road runs straight.
    /// </summary>
    [System.Serializable]
    public class Environment
    {
        public enum EnvironmentType
        {
            Town,
            RiseField,
            /// <summary>
            /// Day has the same value as Town, so the two compare equal.
            /// </summary>
            Mountains, Day = Town
        }

        public EnvironmentType Type;
        public List<Building> buildings;
        public int lenght;
        public float period;
        public float xDistance;
        public bool straightRoad;
    }

    public List<Environment> environments;
    List<Building> buildings;

    public static bool IsTown
    {
        // currentEnvironment is first assigned by Restart through SetEnvironment, so reading this
        // earlier fails.
        get { return Instance.currentEnvironment.Type == Environment.EnvironmentType.Town; }
    }

    public static bool IsMountains
    {
        get { return Instance.currentEnvironment.Type == Environment.EnvironmentType.Mountains; }
    }

    public static BuildingsController Instance { get; private set; }

    Environment currentEnvironment;

    public static Environment CurrentEnvironment
    {
        get { return Instance.currentEnvironment; }
    }

    List<int> occupiedParts;

    public DialogSanic dialog;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        environments = EnvironmentProperties.Instance.environments;
        foreach (var environment in environments)
        {
            foreach (var building in environment.buildings)
            {
                // Pool size is enough copies for 200 road parts at this spacing, doubled when the
                // building may also stand on the left. For example, a period of 2.5 gives 80
                // copies, or 160 when both sides are used.
                int count = Mathf.CeilToInt(200/environment.period)*(building.noLeft ? 1 : 2);
                ObjectsPool.Instance.AddPoolElement(new ObjectsPool.PoolElement()
                {
                    obj = building.transform,
                    count = count
                });
            }
        }
    }

    /// <summary>
    /// Frees count consecutive part indices starting at startAt. List.Remove drops one occurrence
    /// per call, so an index added twice stays occupied once.
    /// </summary>
    public static void RemoveOccupiedParts(int startAt, int count)
    {
        for (int i = 0; i < count; i++)
        {
            Instance.occupiedParts.Remove(i + startAt);
        }
    }

    public static int LastBuildingIndex { get; private set; }

    /// <summary>
    /// The road-part index at which the next placement happens.
    /// </summary>
    public static int NextBuildingIndex { get { return Mathf.FloorToInt(Instance.nextGenerationPart); } }

    public static float LastBuildingsLenght { get; private set; }

    public void Restart()
    {
        LastBuildingIndex = 0;
        // A fresh list is made before SetEnvironment, which appends the planned obstacle parts to
        // it.
        occupiedParts = new List<int>();
        SetEnvironment(Environment.EnvironmentType.Town, true);
        generatingCalls = 0;
        nextGenerationPart = 0;
        partsGenerated = 0;
        // The first Town span lasts its configured lenght, because only Mountains replace it with
        // a sequence length.
        nextEnvironment = currentEnvironment.lenght;
    }

    Environment GetEnvironment(Environment.EnvironmentType type)
    {
        return environments.FirstOrDefault(environment => environment.Type == type);
    }

    bool IsOccupied(Building building, int partForPlacement)
    {
        // A building is blocked if any part within floor(length/4) of its own part is occupied.
        // For length 9 that gives 2, so parts p-2 through p+2 are checked.
        var partsCount = Mathf.FloorToInt(building.length / 4);
        for (int i = -partsCount; i != partsCount + 1; i++)
        {
            if (occupiedParts.Exists(occupiedPart => occupiedPart == (partForPlacement + i)))
            {
                return true;
            }
        }
        return false;
    }

    int SetEnvironment(Environment.EnvironmentType type, bool first = false)
    {
        Environment environment = GetEnvironment(type);
        // Only Common, Mountain and Risefield buildings can be picked for placement.
        buildings = new List<Building>();
        foreach (var building in environment.buildings)
        {
            if (building.buildingType == Building.BuildingType.Common || building.buildingType == Building.BuildingType.Mountain || building.buildingType == Building.BuildingType.Risefield)
            {
                buildings.Add(building);
            }
        }
        currentEnvironment = environment;
        // -1 means there was no previous pick. For Mountains, the first GenerateBuilding call
        // raises it to sequence index 0.
        lastRightBuilding = -1;
        lastLeftBuilding = -1;
        var length = environment.lenght;

        // For Mountains the span length is the generated sequence length, which can be longer than
        // the configured lenght.
        if (type == Environment.EnvironmentType.Mountains)
        {
            length = GenerateMountainsSequence();
        }

        // forStart is the span in road parts (length times period) minus the start offset; for
        // length 50, period 2 and offset 10 it is 90. forEnd is the last terrain part, or 0 on the
        // first call, plus that offset.
        var forStart = Mathf.CeilToInt(length * CurrentEnvironment.period) - ObstaclesController.Instance.startAtPart;
        var forEnd = (first ? 0 : TerrainController.Instance.LastPart.IndexNumber) + ObstaclesController.Instance.startAtPart;
        // In the tutorial outside survival, tutorial obstacles are added first and the ordinary
        // planning range is widened by 330 at each end.
        if (GameController.IsTutorial && (!GameController.IsSurvival)) {
            occupiedParts.AddRange(ObstaclesController.Instance.PlanTutorialObstacles());
            occupiedParts.AddRange(ObstaclesController.Instance.PlanObstacles(forStart - 330, forEnd + 330, type));
        }
        else occupiedParts.AddRange(ObstaclesController.Instance.PlanObstacles(forStart, forEnd, type));
        return length;
    }

    int SwitchEnvironment()
    {
        Debug.Log("SWITCHING SETTING ENVIRONMENT");
        dialog.showTweet();
        int returnEnv = 0;
        // From Town, Tools.RandomBool chooses RiseField or Mountains; from either of those the
        // change is always back to Town.
        returnEnv = currentEnvironment.Type == Environment.EnvironmentType.Town ? 
            SetEnvironment(Tools.RandomBool ? Environment.EnvironmentType.RiseField : Environment.EnvironmentType.Mountains)
            : SetEnvironment(Environment.EnvironmentType.Town);
        // Read after SetEnvironment so that the road takes the new environment's straightness.
        TerrainController.Instance.straight = currentEnvironment.straightRoad;
        return returnEnv;
    }

    void Update()
    {

    }

    public static void AddPlaceForNextGeneration(float amount)
    {
        Instance.nextGenerationPart += amount;
    }

    static Vector3 GetBuildingSize(Building building)
    {

        return Tools.GetScaledMeshSize(building.gameObject);
    }

    int generatingCalls;

    int partsGenerated;
    float nextGenerationPart;
    int nextEnvironment;
    int lastRightBuilding;
    int lastLeftBuilding;
    List<int> mountainsSequence;

    public static void GenerateRoadsideBuildings(Transform parent)
    {
        // Counts every call and places buildings only once the count reaches
        // floor(nextGenerationPart). With period 2.5, placements happen on calls 1, 2 and 5,
        // because the threshold goes 0, 2.5, 5.
        Instance.generatingCalls++;
        if (Instance.generatingCalls < Mathf.FloorToInt(Instance.nextGenerationPart)) return;
        // The fractional part of the threshold sets where along the road part the buildings stand.
        float delta = Instance.nextGenerationPart - Mathf.FloorToInt(Instance.nextGenerationPart);
        GenerateBuilding(parent, true, delta);
        GenerateBuilding(parent, false, delta);
        Instance.partsGenerated++;
        // Saved before a possible switch, so the step right after a switch is the average of the
        // old and new periods: 2 and 4 give 3.
        float periodBeforeSwitch = Instance.currentEnvironment.period;

        if (Instance.partsGenerated >= Instance.nextEnvironment)
        {
            // The new span is added to the threshold, so spans follow on from each other. A Town
            // lenght of 40 followed by a span of 60 switches again at 100.
            Instance.nextEnvironment += Instance.SwitchEnvironment();
        }

        Instance.nextGenerationPart += (Instance.currentEnvironment.period + periodBeforeSwitch)/2.0f;
        // Taken from the terrain part of the last call that placed buildings.
        LastBuildingIndex = parent.GetComponent<TerrainPart>().IndexNumber;
    }

    int GenerateMountainsSequence()
    {
        // Builds a list of indices into buildings. It starts with 0, and each pass adds a 0
        // followed by runs of higher indices, each run kept only when enough mountain building
        // types exist. The integer Random.Range excludes its maximum, so runs are 5 to 14 long,
        // and odd counts in the alternating runs are rounded up to even. The loop condition is
        // checked only at the top of each pass, so the length can go past lenght by up to one full
        // pass.
        mountainsSequence = new List<int>() {0};
        // Counts the buildings in the Mountains entry of EnvironmentProperties, not the filtered
        // buildings list.
        var mountainBuildingsCount = EnvironmentProperties.Instance.environments.First(environment => environment.Type == Environment.EnvironmentType.Mountains).buildings.Count;
        int sequenceLenght = 1;
        while (sequenceLenght < currentEnvironment.lenght)
        {
            mountainsSequence.Add(0);
            sequenceLenght++;
            if (mountainBuildingsCount < 2) continue;
            int repeatCount = UnityEngine.Random.Range(5, 15);
            for (int i = 0; i != repeatCount; i++)
            {
                mountainsSequence.Add(1);
                sequenceLenght++;
            }
            if (mountainBuildingsCount <= 2) continue;
            mountainsSequence.Add(2);
            sequenceLenght++;
            if (mountainBuildingsCount < 5) continue;
            repeatCount = UnityEngine.Random.Range(5, 15);
            for (int i = 0; i != (repeatCount%2 == 0 ? repeatCount : repeatCount + 1); i++)
            {
                mountainsSequence.Add(i%2 == 0 && mountainBuildingsCount < 4 ? 3 : 4);
                sequenceLenght++;
            }
            if (mountainBuildingsCount < 6) continue;
            mountainsSequence.Add(5);
            sequenceLenght++;
            if (mountainBuildingsCount < 8) continue;
            repeatCount = UnityEngine.Random.Range(5, 15);
            for (int i = 0; i != (repeatCount % 2 == 0 ? repeatCount : repeatCount + 1); i++)
            {
                mountainsSequence.Add(i % 2 == 0 && mountainBuildingsCount < 7 ? 6 : 7);
                sequenceLenght++;
            }
            if (mountainBuildingsCount < 9) continue;
            mountainsSequence.Add(8);
            sequenceLenght++;
            repeatCount = UnityEngine.Random.Range(1, 5);
            for (int i = 0; i != repeatCount; i++)
            {
                mountainsSequence.Add(1);
                sequenceLenght++;
            }
        }

        return sequenceLenght;
    }

    static Building GenerateBuilding(Transform parent, bool right, float delta)
    {
        //select random building
        int rndBuilding = 0;
        // Town and RiseField pick at random and redraw while the pick repeats the last one on the
        // same side, unless only one building exists.
        if (Instance.currentEnvironment.Type == Environment.EnvironmentType.Town || Instance.currentEnvironment.Type == Environment.EnvironmentType.RiseField)
        {
            int lastbuildx;
            do
            {
                rndBuilding = UnityEngine.Random.Range(0, Instance.buildings.Count);
                lastbuildx = right ? Instance.lastRightBuilding : Instance.lastLeftBuilding;
            }
            while (rndBuilding == lastbuildx && Instance.buildings.Count > 1);
        }
        else if (Instance.currentEnvironment.Type == Environment.EnvironmentType.Mountains)
        {
            // Mountains step through mountainsSequence one entry per placement, with separate
            // positions for each side.
            rndBuilding = right ? Instance.lastRightBuilding : Instance.lastLeftBuilding;
            rndBuilding++;
        }

        if (right)
        {
            Instance.lastRightBuilding = rndBuilding;
        }
        else
        {
            Instance.lastLeftBuilding = rndBuilding;
        }

        // For Mountains the sequence position is mapped to a building index; in the other
        // environments the pick is already an index.
        int realBuildingNumber = Instance.currentEnvironment.Type == Environment.EnvironmentType.Mountains ? Instance.mountainsSequence[rndBuilding] : rndBuilding;

        //select that building
        var building = Instance.buildings[realBuildingNumber];


        // The side's pick has already been recorded, so a skipped placement still moves the
        // sequence on.
        if (Instance.IsOccupied(building, parent.GetComponent<TerrainPart>().IndexNumber))
        {
            return null;
        }
        // noLeft buildings appear only on the right, so the left side stays empty for this pick.
        if (!right && building.noLeft)
        {
            return null;
        }

        // Maps delta from 0 to 1 onto the road part's length: 0 gives -RoadPartHalfLenght, 0.5 the
        // centre and 1 the far end.
        float z = (delta*2.0f - 1.0f)*TerrainController.RoadPartHalfLenght;

        // The sideways offset is the building's own distance when it is at least 0.1, otherwise
        // the environment's xDistance, mirrored for the left side. Left copies turn 180 degrees
        // about Y when rotateLeft is set.
        return GenerateBuilding(parent, building,
            new Vector3((right ? 1 : -1)*(building.distance >= 0.1f ? building.distance : Instance.currentEnvironment.xDistance), 0, z), right || !building.rotateLeft ? Vector3.zero : new Vector3(0,180,0));
    }

    static Building GenerateBuilding(Transform parent, Building building, Vector3 localPos, Vector3 rotate)
    {
        Transform t = ObjectsPool.Push(building.transform);
        t.parent = parent;
        // Rotation is reset before Rotate so the result does not depend on the transform's earlier
        // rotation.
        t.localRotation = Quaternion.identity;
        t.localPosition = localPos;
        t.Rotate(rotate);
        return t.GetComponent<Building>();
    }
}
