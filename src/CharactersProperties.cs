using UnityEngine;
using Sanic.Data;
public class CharactersProperties : MonoBehaviour {

    public static CharactersProperties Instance { get; private set;}
    //change those properties on the inspector
    public GameObject TheFatDragonAnimation;
    public GameObject HoverBoardAnimation;
    public GameObject StolenCapeAnimation;
    public GameObject UFOFromPlutoAnimation;
    public GameObject RoosterAnimation;
    public GameObject Granma;
    public GameObject Sphere;
    public GameObject Derp_1;

    //shifted values are in funtion of gravity
    [HideInInspector]
    public float MinFallShifted = 3f;
    [HideInInspector]
    public float MaxFallShifted = 6f;

    void Awake()
    {
        Instance = this;
    }  

	// Use this for initialization
	void Start ()
    {
        TheFatDragonAnimation = ActiveData.SelectedCharacter.Prefab;
        Debug.Log("ES AQUI DONDE SE PONE EL PREFAB SELECCIONADO::::...");
    }

    // Update is called once per frame
    void Update () {
	
	}
}
