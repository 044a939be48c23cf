using UnityEngine;

public class SkyboxesProperties : MonoBehaviour
{
  public Material normalSkybox;
  public Material survivalSkybox;
  public static SkyboxesProperties Instance { get; private set; }

  void Awake()
  {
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
