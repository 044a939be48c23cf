/*
 * Holds Inspector-assigned textures and exposes the latest instance through a static property, so
 * other scripts can reach them without a direct reference.
 */
using UnityEngine;

public class RevAssets : MonoBehaviour {

    public static RevAssets Instance { get; set; }

    public Texture2D TextureRocaRev;
    public Texture2D TextureRocaRel;

    public Texture2D PisoTexRev;
    public Texture2D PisoTextRel;

    public Texture2D totemTexRev;
    public Texture2D totemTexRel;

    public Texture2D sanicGroundRev;
    public Texture2D sanicGroundRel;

    public Texture2D obstaclesRev;
    public Texture2D obstaclesRel;
    public Texture2D obstaclesRel2;
    public Texture2D obstaclesRel3;
    public Texture2D obstaclesRel4;

    void Awake()
    {
        // Each Awake overwrites Instance, so when several copies exist the last one awakened is
        // the one used.
        Instance = this;
    }

    void Start () {
	
	}
	
	void Update () {
	
	}
}
