/*
 * Collects every AudioListener in the loaded scene into an array once, when the object starts.
 */
using UnityEngine;

public class MuteAllAudio : MonoBehaviour
{
    AudioListener[] sources;
    // Start is called before the first frame update
    void Start()
    {
        sources = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];

        foreach (AudioListener id in sources)
        {
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
