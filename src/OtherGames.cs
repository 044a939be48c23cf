/*
 * Opens the store page of another game chosen by the clicked button's name, or the address set in
 * fakeNEwsURL.
 */
using UnityEngine;

public class OtherGames : MonoBehaviour {

    public string fakeNEwsURL;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OpenURl(GameObject gameButton)
    {
        string url = string.Empty;
        // Matching uses the GameObject's name, so renaming a button in the scene breaks its link.
        // GunsOfWars and any unlisted name leave url as string.Empty.
        switch (gameButton.name)
        {
            case "ReploidZero_Game":
                url = "https://play.google.com/store/apps/details?id=com.examplestudio.reploidzeroAndroid";
                break;
            case "SanicBall_Game":
                url = "https://play.google.com/store/apps/details?id=com.examplestudio.SanicNoAds";
                break;
            case "SanicClickMAnia_Game":
                url = "https://play.google.com/store/apps/details?id=com.examplestudio.sanicclickmaniaAndroid";
                break;
            case "SanicMLGJumper":
                url = "https://play.google.com/store/apps/details?id=com.examplestudio.sanicmlgjumper";
                break;
            case "DeadMist":
                url = "https://play.google.com/store/apps/details?id=com.examplestudio.DeadMistAndroid";
                break;
            case "GunsOfWars":
                break;
        }
        Application.OpenURL(url);
    }

    public void OpenFakeNewsURl()
    {
        // The address comes from the Inspector field.
        Application.OpenURL(fakeNEwsURL);
    }
}
