using UnityEngine;

public class DragUI : MonoBehaviour {

    void Start () {
        // A position saved by SaveEyePosition wins over the scene's one.
        if (PlayerPrefs.HasKey(Key("x")))
        {
            transform.position = new Vector3(PlayerPrefs.GetFloat(Key("x")), PlayerPrefs.GetFloat(Key("y")), PlayerPrefs.GetFloat(Key("z")));
        }
    }

    public void SaveEyePosition()
    {
        PlayerPrefs.SetFloat(Key("x"), transform.position.x);
        PlayerPrefs.SetFloat(Key("y"), transform.position.y);
        PlayerPrefs.SetFloat(Key("z"), transform.position.z);
    }

    private string Key(string axis)
    {
        return gameObject.name + "_EyePosition_" + axis;
    }
}
