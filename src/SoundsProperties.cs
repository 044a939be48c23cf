/*
 * Holds inspector-assigned audio clips for music, power-ups and buttons, and exposes them through
 * a static Instance set in Awake.
 */
using UnityEngine;

public class SoundsProperties : MonoBehaviour
{
  public AudioClip[] BgmArray;
  public AudioClip magnetSound;
  public AudioClip tigerPowerSound;
  public AudioClip bottleHugeSound;
  public AudioClip roosterSound;
  public AudioClip rebirthAudio;

  public int indexSound;
  public AudioClip bottlesSound;
  public AudioClip bottlesSoundRev;
  public AudioClip highscoreSound;
  public AudioClip sceneMusicNormal;
  public AudioClip sceneMusicSurvival;
  public AudioClip buttonsSound;
  public static SoundsProperties Instance { get; private set; }

  void Awake()
  {
    Instance = this;
    // Awake makes the last BgmArray clip the normal-mode music: five clips give indexSound 5 and
    // clip index 4. An empty BgmArray throws here.
    indexSound = BgmArray.Length;
    sceneMusicNormal = BgmArray[indexSound - 1];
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
