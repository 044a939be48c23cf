/*
 * Collects every AudioListener in the loaded scene into an array once, when the object starts.
 */
using UnityEngine;

public class MuteAllAudio : MonoBehaviour
{
    AudioListener[] listeners;
    // Start is called before the first frame update
    void Start()
    {
        listeners = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];

        foreach (AudioListener listener in listeners)
        {
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
