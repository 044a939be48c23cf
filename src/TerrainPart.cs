using UnityEngine;
/// <summary>
/// TerrainPart stores information about a terrain part's minimal and maximal Z-positions and its curvature degree.
/// </summary>
public class TerrainPart : MonoBehaviour
{
  public TerrainPartType partType;
  //min and max Z-positions
  // r_\-_/_________________z (curvature)
  //    n             m
  public float curvature;
  public float m;
  public float n;

  public int IndexNumber { get; set; }
  public enum TerrainPartType
  {
    Forward,
    Right,
    Left
  }

  public bool IsVisible
  {
    get
    {
      foreach (Transform t in transform)
      {
        if (t.GetComponent<Renderer>() != null && t.GetComponent<Renderer>().IsVisibleFrom(PersonController.CurrentCamera))
        {
          return true;
        }
      }
      return false;
  }
  }

  // Use this for initialization
  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {
  }

  public override string ToString()
  {
    return string.Format("[TerrainPart: IndexNumber={0}, IsVisible={1}]", IndexNumber, IsVisible);
  }

}
