/*
 * Holds the scene's obstacle prefabs in a singleton and, at Start, picks their textures from the
 * saved "rev" preference. Awake publishes Instance. Start swaps the main texture on named child
 * renderers of obstacles 0, 1, 2, 6, 7 and 8 to textures held by RevAssets.Instance.
 */
using UnityEngine;
using System.Collections.Generic;

    public class HidrancesProperties : MonoBehaviour
    {
        /// <summary>
        /// Obstacle prefabs in inspector order; Start indexes up to 8, so the list needs at least
        /// nine entries.
        /// </summary>
        public List<Obstacle> obstacles;

        public static HidrancesProperties Instance { get; private set; }

        void Awake()
        {
            // Assigned in Awake so other components can reach it from their Start.
            Instance = this;
        }

        void Start()
        {
            // An unset "rev" key reads as 0 and takes this branch; values other than 0 and 1 leave
            // every texture unchanged.
            if(PlayerPrefs.GetInt("rev") == 0)
            {
                    
                // Writing to sharedMaterial changes the material asset itself, so every renderer
                // using that material shows the new texture, and in the editor the change persists
                // after play. Paths are relative to each obstacle, and Find returns null if a
                // child is renamed.
                obstacles[0].transform.Find("ModelHolder/obstacleBottom/RocaSanic1").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRel;
                obstacles[0].transform.Find("ModelHolder/obstacleBottom/pasted__Roca4").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRel;
                obstacles[0].transform.Find("ModelHolder/obstacleBottom/pasted__Roca5").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRel;
                // Groups get different variants here: obstacles 1, 2 and 6 take obstaclesRel3,
                // obstacle 7 takes obstaclesRel4 and obstacle 8 takes obstaclesRel2.
                obstacles[1].transform.Find("ModelHolder/obstacleIZQ").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRel3;
                obstacles[2].transform.Find("ModelHolder/obstacleWall/RocaSanic1").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRel3;
                obstacles[2].transform.Find("ModelHolder/obstacleWall/RocaSanic2").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRel3;
                obstacles[6].transform.Find("ModelHolder/obstacleIZQ").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRel3;
                obstacles[7].transform.Find("ModelHolder/obstacleCENTER").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRel4;
                obstacles[8].transform.Find("ModelHolder/RocaObstaculo").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRel2;
                obstacles[8].transform.Find("ModelHolder/RocaObstaculo2").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRel2;
                obstacles[8].transform.Find("ModelHolder/RocaObstaculo3").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRel2;
                obstacles[8].transform.Find("ModelHolder/RocaObstaculo4").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRel2;
            
            }
            else if(PlayerPrefs.GetInt("rev") == 1)
            {
                    
                // A value of 1 gives every listed renderer the single obstaclesRev texture.
                obstacles[0].transform.Find("ModelHolder/obstacleBottom/RocaSanic1").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRev;
                obstacles[0].transform.Find("ModelHolder/obstacleBottom/pasted__Roca4").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRev;
                obstacles[0].transform.Find("ModelHolder/obstacleBottom/pasted__Roca5").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRev;
                obstacles[1].transform.Find("ModelHolder/obstacleIZQ").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRev;
                obstacles[2].transform.Find("ModelHolder/obstacleWall/RocaSanic1").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRev;
                obstacles[2].transform.Find("ModelHolder/obstacleWall/RocaSanic2").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRev;
                obstacles[6].transform.Find("ModelHolder/obstacleIZQ").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRev;
                obstacles[7].transform.Find("ModelHolder/obstacleCENTER").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRev;
                obstacles[8].transform.Find("ModelHolder/RocaObstaculo").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRev;
                obstacles[8].transform.Find("ModelHolder/RocaObstaculo2").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRev;
                obstacles[8].transform.Find("ModelHolder/RocaObstaculo3").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRev;
                obstacles[8].transform.Find("ModelHolder/RocaObstaculo4").GetComponent<Renderer>().sharedMaterial.mainTexture = RevAssets.Instance.obstaclesRev;
            }
        }



        void Update()
        {
        }
    }
