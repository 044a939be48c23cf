/*
 * Holds inspector-set tuning values and exposes them through a static Instance assigned in Awake:
 * forward speed limits and ramp time, frequency ranges and change coefficients for obstacles and
 * double stripes, up and down movement timing, altitude and X rotation, a camera Y offset, and the
 * camera and person transforms. No logic in this class reads them.
 */
using UnityEngine;

public class SpeedProperties : MonoBehaviour
{

  public float forwardMinMovingSpeed;
  public float forwardMaxMovingSpeed;
  public float speedIncreasingTime;
  public float obstaclesFreqFrequence;
  public float obstaclesFreqMin;
  public float obstaclesFreqMax;
  public float obstaclesFreqChangeCoefficient;
  public float doubleStripeFreqFrequence;
  public float doubleStripeFreqMin;
  public float doubleStripeFreqMax;
  public float doubleStripeFreqChangeCoefficient;
  public float movingUpTime;
  public float movingDownTime;
  public float movingUpAltitude;
  public float movingDownAltitude;
  public float movingUpXRotation;
  public float movingDownXRotation;
  public float cameraDeltaY;
  public Transform CameraTransform;
  public Transform PersonTransform;
  public static SpeedProperties Instance { get; private set; }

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
