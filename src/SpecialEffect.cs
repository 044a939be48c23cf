using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Just in case we need to contact specific effects and need lists of these effects to work with. 
/// Contains a list of particles, a list of non-particles special effects and effect type.
/// </summary>
public class SpecialEffect : MonoBehaviour
{
  public List<ParticleSystem> particles;
  public List<Renderer> nonParticles;
  public EffectType type;
  public enum EffectType
  {
    /// <summary>
    /// This type of special effects require Play() calling to start.
    /// </summary>
    Once,

    /// <summary>
    /// This type of special effects require SetEnabled(true) calling just to turn on and off.
    /// </summary>
    Continuous
  }
  void Start()
  {
  }

  void Update()
  {
  }

  /// <summary>
  /// Sets the effect enabled or disabled.
  /// <para>- For Once type this is not recommended, since replaying will not work as expected.</para>
  /// <para>- For Continuous type this method makes effect smoothly appearing and disappearing.</para>
  /// </summary>
  /// <param name="b">If set to <c>true</c> enable.</param>
  public void SetEnabled(bool b)
  {
    foreach (ParticleSystem p in particles)
    {
      switch (type)
      {
        case EffectType.Continuous:
          if (b)
            p.Play();
          p.enableEmission = b;
          break;
        case EffectType.Once:
          if (b)
            p.Play();
          else
            p.Stop();
          break;
      }
    }

    foreach (Renderer r in nonParticles)
    {
      r.enabled = b;
    }
  }

  /// <summary>
  /// Disables the effect. See SetEnabled(bool b) for more information.
  /// </summary>
  public void Disable()
  {
    SetEnabled(false);
  }

  /// <summary>
  /// Enables the effect. See SetEnabled() for more information.
  /// </summary>
  public void Enable()
  {
    SetEnabled(true);
  }
}
