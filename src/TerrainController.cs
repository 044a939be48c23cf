/*
 * Builds an endless road ahead of the player out of pooled, procedurally meshed road pieces, and
 * removes pieces left behind. Awake copies settings from TerrainProperties.Instance, builds five
 * template pieces (one straight and four curved), registers each with ObjectsPool and hides it.
 * Restart empties the piece list and places a first piece at the origin. After that, each Update
 * appends pieces until the last one is at least fieldOfView from the player, switches between
 * straight and curved runs by piece count, and returns far, unseen pieces at the front of the list
 * to the pool. Each new piece also gets obstacles and roadside buildings.
 */
using UnityEngine;
using System.Collections.Generic;

public class TerrainController : MonoBehaviour
{

  public PersonController personController;
  public float destroyingDistance;
  /// <summary>
  /// Pieces in placement order: index 0 is the oldest, and the last is where the next piece
  /// attaches.
  /// </summary>
  private List<TerrainPart> generatedTerrainParts;
  private TerrainPart TerrainForwardStraight { get; set; }
  private TerrainPart TerrainForwardCurveLeft { get; set; }
  private TerrainPart TerrainForwardCurveLeft15 { get; set; }
  private TerrainPart TerrainForwardCurveRight { get; set; }
  private TerrainPart TerrainForwardCurveRight15 { get; set; }
  /// <summary>
  /// Distance ahead of the player that must be covered by road; it also sets the fog range.
  /// </summary>
  private float fieldOfView = 300;

  private int partsGenerated;
  private int nextPartDirectionChange;

  public int curveParts;
  public int straightParts;
  public bool straight = false;
  public bool curve = true;

  public static TerrainController Instance;

  /// <summary>
  /// Null before Restart creates the list, and while the list is empty.
  /// </summary>
  public TerrainPart LastPart
  {
    get
    {
      if (generatedTerrainParts == null || generatedTerrainParts.Count == 0)
      {
        return null;
      }
      else
      {
        return generatedTerrainParts[generatedTerrainParts.Count - 1];
      }
    }
  }
  public TerrainPart FirstPart
  {
    get
    {
      if (generatedTerrainParts == null || generatedTerrainParts.Count == 0)
      {
        return null;
      }
      else
      {
        return generatedTerrainParts[0];
      }
    }
  }

  void Awake()
  {
    // With fieldOfView 300, fog starts at 180 and ends at 230, so pieces added near 300 units are
    // already fully fogged when they appear.
    RenderSettings.fogStartDistance = fieldOfView * 3 / 5;
    RenderSettings.fogEndDistance = fieldOfView * 3 / 5 + 50;
    Instance = this;
    // TerrainProperties.Instance must already be set here; its values overwrite these public
    // fields on every Awake.
    destroyingDistance = TerrainProperties.Instance.destroyingDistance;
    curveParts = TerrainProperties.Instance.curveParts;
    straightParts = TerrainProperties.Instance.straightParts;
    straight = TerrainProperties.Instance.straight;

    roadTexture = TerrainProperties.Instance.roadTexture;
    roadTextureScale = TerrainProperties.Instance.roadTextureScale;
    roadMaterialColor = TerrainProperties.Instance.roadMaterialColor;

    roadWidth = TerrainProperties.Instance.roadWidth;
    roadAngle = TerrainProperties.Instance.roadAngle;
    curve = TerrainProperties.Instance.curve;

    // Curvature is in degrees. Positive values make the right edge longer, so the road bends left,
    // and the turn between two pieces is the sum of their curvatures.
    TerrainForwardStraight = GenerateCurveTerrainPart("RoadPartStraight", 0);
    TerrainForwardCurveLeft = GenerateCurveTerrainPart("RoadPartCurveLeft", 18f / 60f);
    TerrainForwardCurveRight = GenerateCurveTerrainPart("RoadPartCurveRight", -18f / 60f);
    TerrainForwardCurveLeft15 = GenerateCurveTerrainPart("RoadPartCurveLeft15degres", 0.9f);
    TerrainForwardCurveRight15 = GenerateCurveTerrainPart("RoadPartCurveRight15degres", -0.9f);

    // Each template is registered with a count and then deactivated, so it doesn't sit visible
    // under the controller.
    ObjectsPool.Instance.AddPoolElement(new ObjectsPool.PoolElement { obj = TerrainForwardStraight.transform, count = 100 });
    TerrainForwardStraight.gameObject.SetActive(false);
    ObjectsPool.Instance.AddPoolElement(new ObjectsPool.PoolElement { obj = TerrainForwardCurveLeft.transform, count = 50 });
    TerrainForwardCurveLeft.gameObject.SetActive(false);
    ObjectsPool.Instance.AddPoolElement(new ObjectsPool.PoolElement { obj = TerrainForwardCurveLeft15.transform, count = 50 });
    TerrainForwardCurveLeft15.gameObject.SetActive(false);
    ObjectsPool.Instance.AddPoolElement(new ObjectsPool.PoolElement { obj = TerrainForwardCurveRight.transform, count = 50 });
    TerrainForwardCurveRight.gameObject.SetActive(false);
    ObjectsPool.Instance.AddPoolElement(new ObjectsPool.PoolElement { obj = TerrainForwardCurveRight15.transform, count = 50 });
    TerrainForwardCurveRight15.gameObject.SetActive(false);


  }

  void Start()
  {

  }

  /// <summary>
  /// Must run before Update, since generation measures distance from LastPart. lastCurveSwitched
  /// resets so the first run length counts from zero, while curve and the direction flags keep
  /// their current values.
  /// </summary>
  public void Restart()
  {
    generatedTerrainParts = new List<TerrainPart>();
    partsGenerated = 0;
    lastCurveSwitched = 0;
    GenerateTerrainPart();
  }

  /// <summary>
  /// The m and n from the mesh are stored on the TerrainPart so placement can compute each piece's
  /// centre-line half-length as (m+n)/2. The Floor component lets GetCurrentTerrainPart accept a
  /// downward ray hit on the piece.
  /// </summary>
  private TerrainPart GenerateCurveTerrainPart(string name, float curvature)
  {
    float m;
    float n;
    Transform terrain = CreateRoadMesh(name, curvature, out m, out n);
    terrain.gameObject.AddComponent<BoxCollider>();
    terrain.gameObject.AddComponent<Floor>();
    TerrainPart part = terrain.gameObject.AddComponent<TerrainPart>();
    part.curvature = curvature;
    part.m = m;
    part.n = n;

    return part;
  }

  public float roadWidth;
  public float roadAngle;
  public const float RoadPartHalfLenght = 4;

  public Texture2D roadTexture;
  public Vector2 roadTextureScale;
  public Color roadMaterialColor;

  private float w;
  private float h;
  private float b;

  /// <summary>
  /// Builds a flat quad centred on the local origin whose left edge runs from z=-n to z=n and whose
  /// right edge runs from z=-m to z=m. Here n = h - (w/2)·tan(angle) and m = 2h - n, so the edges
  /// differ by w·tan(angle) while the centre line stays 2h long. Width 10 and angle 0.9 give n≈3.92
  /// and m≈4.08; angle 0 gives n = m = 4.
  /// </summary>
  private Transform CreateRoadMesh(string name, float angle, out float m, out float n)
  {
    Debug.Log("creando el meshhh");
    Vector3[] vertices = new Vector3[4];
    Vector3[] normals = new Vector3[4];
    Vector2[] uv = new Vector2[4];
    int[] triangles = new int[6];
    Mesh mesh = new Mesh();
    GameObject terrain = new GameObject();
    terrain.name = name;
    terrain.transform.parent = transform;
    terrain.AddComponent<MeshFilter>();
    terrain.GetComponent<MeshFilter>().mesh = mesh;
    Vector3 X = Vector3.right;
    Vector3 Z = Vector3.forward;
    w = roadWidth;
    h = RoadPartHalfLenght;
    b = 3.1415926f / 180 * (90 - angle);
    n = h - w / (2 * Mathf.Tan(b));
    m = 2 * h - n;
    vertices[0] = -w / 2 * X + n * Z;
    vertices[1] = w / 2 * X + m * Z;
    vertices[2] = w / 2 * X - m * Z;
    vertices[3] = -w / 2 * X - n * Z;
    normals[0] = Vector3.up;
    normals[1] = Vector3.up;
    normals[2] = Vector3.up;
    normals[3] = Vector3.up;
    // The right edge maps to the full 0..1 range of v, and the left edge to the centred share n/m
    // of it, so the texture isn't stretched along the shorter side.
    uv[0] = new Vector2(0, (m + n) / (2 * m));
    uv[1] = new Vector2(1, 1);
    uv[2] = new Vector2(1, 0);
    uv[3] = new Vector2(0, (m - n) / (2 * m));
    triangles[0] = 0;
    triangles[1] = 1;
    triangles[2] = 3;
    triangles[3] = 3;
    triangles[4] = 1;
    triangles[5] = 2;
    mesh.vertices = vertices;
    mesh.normals = normals;
    mesh.uv = uv;
    mesh.triangles = triangles;

    terrain.AddComponent<MeshRenderer>();
    // Each template gets its own Mobile/Diffuse material, with road texture, tint and tiling taken
    // from the copied settings.
    terrain.GetComponent<Renderer>().material = new Material(Shader.Find("Mobile/Diffuse"));
    terrain.GetComponent<Renderer>().material.SetTexture("_MainTex", roadTexture);
    terrain.GetComponent<Renderer>().material.color = roadMaterialColor;
    terrain.GetComponent<Renderer>().material.mainTextureScale = roadTextureScale;
    return terrain.transform;
  }

  void Update()
  {
    UpdateTerrainGeneration();
    UpdateTerrainDestroying();
  }
  void UpdateTerrainGeneration()
  {
    // With straight set, curve is cleared every frame before generation, so every piece is
    // straight even when the run switch below flips curve back on.
    if (straight)
    {
      curve = false;
    }
    // Fills the gap in one frame, adding as many pieces as needed to push LastPart beyond
    // fieldOfView from the player.
    while (Vector3.Distance(personController.Person.position, LastPart.transform.position) < fieldOfView)
    {
      GenerateTerrainPart();
    }
    // A run ends once curveParts pieces (in a curve) or straightParts pieces (on a straight) have
    // been added since the last switch. With the last switch at 40 and straightParts 30, the
    // straight ends at 70.
    if ((curve && partsGenerated >= lastCurveSwitched + curveParts) || (!curve && partsGenerated >= lastCurveSwitched + straightParts))
    {

      curve = !curve;
      if (curve == true)
      {
        // Range(0, 4) on ints yields 0 to 3. Cases 0 and 1 pick the 15-suffixed templates for 20
        // pieces; cases 2 and 3 pick the plain left or right ones for 40.
        switch (UnityEngine.Random.Range(0, 4))
        {

          case 0:
            curveLeft15 = true;
            curveRight15 = false;
            left = false;
            right = false;

            curveParts = 20;
            break;
          case 1:
            curveLeft15 = false;
            curveRight15 = true;
            left = false;
            right = false;
            curveParts = 20;
            break;
          case 2:
            curveLeft15 = false;
            curveRight15 = false;
            left = true;
            right = false;
            curveParts = 40;
            break;
          case 3:
            curveLeft15 = false;
            curveRight15 = false;
            left = false;
            right = true;
            curveParts = 40;
            break;
        }
      }

      // Marks the piece count at the switch, which starts the new run's count.
      lastCurveSwitched = partsGenerated;
    }


  }
  public bool curveLeft15;
  public bool curveRight15;
  public bool left;
  public bool right;

  private int lastCurveSwitched;

  private Vector3 nextPartLocalPos;
  private void GenerateTerrainPart()
  {
    TerrainPart partForGeneration;
    if (curve)
    {
      // Falls back to the left 15 template when no direction flag is set.
      partForGeneration = TerrainForwardCurveLeft15;
      if (curveLeft15)
      {
        partForGeneration = TerrainForwardCurveLeft15;
      }
      else if (curveRight15)
      {
        partForGeneration = TerrainForwardCurveRight15;
      }
      else if (left)
      {
        partForGeneration = TerrainForwardCurveLeft;
      }
      else if (right)
      {
        partForGeneration = TerrainForwardCurveRight;
      }

    }
    else
    {
      partForGeneration = TerrainForwardStraight;
    }

    // The first piece goes at the origin with no rotation.
    if (LastPart == null)
    {
      GenerateTerrainPart(partForGeneration, new Vector3(0, 0, 0), new Vector3(0, 0, 0));
    }
    else
    {
      // Joins the new piece to the end of the last one. In the last piece's local space the offset
      // is (-L·cos α, 0, Last + L·sin α), where L and Last are the half-lengths (m+n)/2 of the new
      // and the last piece and α is 90° minus the summed curvatures. Two straight pieces give α =
      // 90° and an offset of (0, 0, 8), so they abut.
      float alfa = 3.1415926f / 180 * (90 - (LastPart.curvature + partForGeneration.curvature));
      float lastPartHalfLenght = (LastPart.m + LastPart.n) / 2;
      float forGenerationPartHalfLenght = (partForGeneration.m + partForGeneration.n) / 2;
      nextPartLocalPos = new Vector3(-forGenerationPartHalfLenght * Mathf.Cos(alfa),
       0, lastPartHalfLenght + forGenerationPartHalfLenght * Mathf.Sin(alfa));
      Vector3 nextPartposition = LastPart.transform.TransformPoint(nextPartLocalPos);
      // Yaw is reduced by the combined curvature, matching the leftward offset for positive
      // curvatures.
      GenerateTerrainPart(partForGeneration, nextPartposition, LastPart.transform.rotation.eulerAngles +
       new Vector3(0, -(LastPart.curvature + partForGeneration.curvature), 0));
    }
    // Counted after placement, so the overload below stamps each piece with its zero-based
    // position in the sequence.
    partsGenerated++;


  }

  /// <summary>
  /// ObjectsPool.Push supplies an instance of the template at the given pose.
  /// </summary>
  private void GenerateTerrainPart(TerrainPart partForGeneration, Vector3 pos, Vector3 rot)
  {
    TerrainPart part = ObjectsPool.Push(partForGeneration.transform, pos, Quaternion.Euler(rot)).GetComponent<TerrainPart>();
    generatedTerrainParts.Add(part);
    part.IndexNumber = partsGenerated;
    ObstaclesController.GenerateObstacle(part.transform);
    BuildingsController.GenerateRoadsideBuildings(part.transform);
    // Continues the road texture across pieces by taking the fractional part of scale.y times the
    // piece index. With scale.y 0.25, the piece at index 5 gets 1.25 and an offset of 0.25.
    float repeats = roadTextureScale.y * partsGenerated;
    part.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, repeats - Mathf.FloorToInt(repeats));
  }


  /// <summary>
  /// Drops pieces from the front only while the front piece is not the player's current piece, is
  /// not visible, and lies more than destroyingDistance away by Tools.Distance2D. It stops at the
  /// first piece that fails any test.
  /// </summary>
  private void UpdateTerrainDestroying()
  {
    while (FirstPart != personController.CurrentTerrainPart && (!FirstPart.IsVisible && Tools.Distance2D(FirstPart.transform.position, personController.Person.position) > destroyingDistance))
    {
      if (FirstPart == personController.currTerrainPart)
      {
        return;
      }

      // Obstacle requests are cleared by the piece's IndexNumber before the piece goes back to the
      // pool.
      ObstaclesController.RemoveObstacleRequests(FirstPart.IndexNumber);
      ObjectsPool.Pull(FirstPart.transform);
      generatedTerrainParts.RemoveAt(0);
    }


  }

  public static TerrainPart GetCurrentTerrainPart(Transform target)
  {
    return GetCurrentTerrainPart(target, Vector3.zero);
  }

  /// <summary>
  /// Casts a ray straight down from target plus delta. The 20-unit distance only sizes the debug
  /// line, since the raycast itself has no length limit. Returns the hit TerrainPart when the hit
  /// object passes Floor.IsFloor, and null otherwise, including when nothing is hit.
  /// </summary>
  public static TerrainPart GetCurrentTerrainPart(Transform target, Vector3 delta)
  {
    Vector3 down = Vector3.down;
    float distance = 20;
    Ray ray = new Ray(target.position + delta, down);
    Debug.DrawLine(target.position + delta, target.position + delta + down * distance, Color.white);
    RaycastHit hit;
    if (Physics.Raycast(ray, out hit))
    {
      if (Floor.IsFloor(hit.collider.gameObject))
      {
        return hit.collider.GetComponent<TerrainPart>();
      }
    }
    return null;
  }



  // Only for debug! -----------------------------------------------------------------------
  void OnGUI()
  {
    if (Debug.isDebugBuild)
    {
    }
    // ---------------------------------------------------------------------------------------
  }
}
