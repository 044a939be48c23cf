using UnityEngine;

public class PushedObject : MonoBehaviour
{
    public bool Pushed { get; set; }

    #region Methods

    #region Init methods

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    #endregion



    public static bool IsPushedObject(GameObject gObj)
    {
        return gObj.GetComponent<PushedObject>() != null;
    }
    #endregion
}
