/*
 * Swaps the main texture on a list of renderers between a normal and a survival texture, according
 * to the game mode passed to SetTexture.
 */
using UnityEngine;
using System.Collections.Generic;

public class SurvivalObject : MonoBehaviour {

  public Texture2D normalTexture; 
  public Texture2D survivalTexture;
  public List<Renderer> renderers;

  public void SetTexture(GameController.GameMode mode)
  {
    foreach(Renderer r in renderers)
    {
      switch (mode)
      {
        case GameController.GameMode.Normal:
          // Renderer.material gives each renderer its own material instance, so the swap leaves
          // other objects sharing the original material unchanged.
          r.material.mainTexture = normalTexture;
          break;
        case GameController.GameMode.Survival:
          r.material.mainTexture = survivalTexture;
          break;
      }
    }
  }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
