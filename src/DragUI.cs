using UnityEngine;

public class DragUI : MonoBehaviour {

    void Start () {
        // A position saved by SaveEyePosition wins over the scene's one.
        if (PlayerPrefs.HasKey(gameObject.name + "_EyePosition_x"))
        {
            transform.position = new Vector3(PlayerPrefs.GetFloat(gameObject.name + "_EyePosition_x"),
                                             PlayerPrefs.GetFloat(gameObject.name + "_EyePosition_y"),
                                             PlayerPrefs.GetFloat(gameObject.name + "_EyePosition_z"));
        }
    }

    public void SaveEyePosition()
    {
        PlayerPrefs.SetFloat(gameObject.name + "_EyePosition_x", transform.position.x);
        PlayerPrefs.SetFloat(gameObject.name + "_EyePosition_y", transform.position.y);
        PlayerPrefs.SetFloat(gameObject.name + "_EyePosition_z", transform.position.z);
    }
}
