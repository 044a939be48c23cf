/*
 * Holds inspector-set road settings, which TerrainController copies in its Awake, and exposes them
 * through a static Instance.
 */
using UnityEngine;

public class TerrainProperties : MonoBehaviour
{

  public float destroyingDistance;
  public int curveParts;
  public int straightParts;
  public bool straight;
  public bool curve = true;
  public Texture2D roadTexture;
  public Vector2 roadTextureScale;
  public Color roadMaterialColor;

  public float roadWidth;
  public float roadAngle;

  public static TerrainProperties Instance { get; private set; }

  void Awake()
  {
    // A missing rev key reads as 0, so the first RevAssets ground texture is the default. Any
    // value other than 0 or 1 keeps the inspector texture.
    if (PlayerPrefs.GetInt("rev") == 0)
      roadTexture = RevAssets.Instance.sanicGroundRel;
    else if (PlayerPrefs.GetInt("rev") == 1)
      roadTexture = RevAssets.Instance.sanicGroundRev;

    Instance = this;
  }

  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {

  }
}
