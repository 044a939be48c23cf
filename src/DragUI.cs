using UnityEngine;
using UnityEngine.EventSystems;

public class DragUI : MonoBehaviour, IDragHandler {

    void Start () {
        // A position saved by SaveEyePosition wins over the scene's one.
        if (PlayerPrefs.HasKey(Key("x")))
        {
            transform.position = new Vector3(PlayerPrefs.GetFloat(Key("x")), PlayerPrefs.GetFloat(Key("y")), PlayerPrefs.GetFloat(Key("z")));
        }
    }

    // The object follows the pointer in the main camera's view plane, keeping its distance.
    public void OnDrag(PointerEventData eventData)
    {
        Vector3 screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        transform.position = Camera.main.ScreenToWorldPoint(screenPoint + (Vector3)eventData.delta);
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
