/*
 * Supplies the environment list that BuildingsController reads in its Start. In Awake it sets
 * textures on named child renderers of particular building prefabs according to the "rev"
 * preference. A value of 0, which is also what an unset key reads as, selects the Rel textures
 * from RevAssets; 1 selects the Rev ones; any other value leaves the materials as they are. The
 * lookups depend on fixed list positions and child paths: environments 0 and 2, with buildings 0
 * to 2 holding these children, must exist or Awake throws.
 */
using UnityEngine;
using System.Collections.Generic;
using Sanic.Data;

public class EnvironmentProperties : MonoBehaviour {

    public static EnvironmentProperties Instance { get; private set; }

    /// <summary>
    /// Assigned in the Inspector. BuildingsController takes this same list object in its Start, so
    /// both see one list.
    /// </summary>
    public List<BuildingsController.Environment> environments;

    // Use this for initialization
    void Awake () {
        Instance = this;
        // sharedMaterial is the material asset used by every renderer that references it, so the
        // texture changes for all instances of these prefabs.
        if(PlayerPrefs.GetInt("rev") == 0)
        {
            // RevAssets.Instance must already be set when this Awake runs, and Unity does not
            // order Awake calls between objects unless script execution order is set.
            environments[0].buildings[0].transform.Find("Rock").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.TextureRocaRel;
            environments[0].buildings[0].transform.Find("Rock2").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.TextureRocaRel;
            environments[0].buildings[0].transform.Find("Rock3").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.TextureRocaRel;
            environments[0].buildings[1].transform.Find("ModelHolder/Roca").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.TextureRocaRel;
            environments[0].buildings[2].transform.Find("ModelHolder/Roca").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.TextureRocaRel;
            environments[0].buildings[2].transform.Find("ModelHolder/Totems1").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.totemTexRel;
            environments[0].buildings[2].transform.Find("ModelHolder/Totems2").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.totemTexRel;
            environments[0].buildings[2].transform.Find("ModelHolder/Totems2").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.totemTexRel;
            environments[2].buildings[0].transform.Find("ModelHolder/mountains30").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.PisoTextRel;
            environments[2].buildings[1].transform.Find("ModelHolder/mountains3").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.PisoTextRel;
            environments[2].buildings[2].transform.Find("ModelHolder/mountains4").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.PisoTextRel;
        }
        else if (PlayerPrefs.GetInt("rev") == 1)
        {
            environments[0].buildings[0].transform.Find("Rock").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.TextureRocaRev;
            environments[0].buildings[0].transform.Find("Rock2").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.TextureRocaRev;
            environments[0].buildings[0].transform.Find("Rock3").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.TextureRocaRev;
            environments[0].buildings[1].transform.Find("ModelHolder/Roca").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.TextureRocaRev;
            environments[0].buildings[2].transform.Find("ModelHolder/Roca").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.TextureRocaRev;
            environments[0].buildings[2].transform.Find("ModelHolder/Totems1").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.totemTexRev;
            environments[0].buildings[2].transform.Find("ModelHolder/Totems2").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.totemTexRev;
            environments[2].buildings[0].transform.Find("ModelHolder/mountains30").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.PisoTexRev;
            environments[2].buildings[1].transform.Find("ModelHolder/mountains3").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.PisoTexRev;
            environments[2].buildings[2].transform.Find("ModelHolder/mountains4").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.PisoTexRev;
        }
    }

    void Start() {

    }

    void Update()
    {

    }
}
