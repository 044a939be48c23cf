/*
 * Backs the options screen. Start reads the tutorial and camera flags from PlayerPrefs and the
 * volumes from AudioController, copying them into fields and onto the toggle and sliders. The
 * slider and toggle callbacks update only those fields, and GoBack writes them all back, so
 * nothing changed on screen is stored until GoBack runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIOptionsController : MonoBehaviour {
    private float audioVolume;
    private float musicVolume;
    private bool tutorial;
    private bool firstPersonCamera;

    //Toggle tutorial & Camera position
    public Toggle tutorialToggle;

    //Music & SFX Controls
    public Slider MusicSlider;
    public Slider SoundSlider;

    private void Start() {
        //Tutorial toggle on/off
        tutorial = PlayerPrefs.GetInt("Tutorial", 1) == 1;
        // A missing Tutorial key defaults to 1, so the tutorial counts as on when nothing was
        // saved; the toggle is then set to match.
        tutorialToggle.isOn = tutorial;

        //Camera position, 1st/3rd person
        firstPersonCamera = PlayerPrefs.GetInt("Camera", 0) == 1;

        //Music & SFX
        AudioController.LoadVolumes();
        // LoadVolumes runs before these reads so the properties hold the stored levels when they
        // are copied into the fields.
        audioVolume = AudioController.SoundVolume;
        musicVolume = AudioController.MusicVolume;

        //Set UI Sliders
        MusicSlider.value = musicVolume;
        SoundSlider.value = audioVolume;
    }

    private void Update() { }

    public void GoBack() {
        //Save Tutorial Settings
        PlayerPrefs.SetInt("Tutorial", tutorial ? 1 : 0);
        PlayerPrefs.SetInt("Camera", firstPersonCamera ? 1 : 0);

        //Save Audio Levels, that were changed in Slider
        AudioController.SoundVolume = audioVolume;
        AudioController.MusicVolume = musicVolume;
        // Both volumes are assigned before SaveVolumes so the values saved are the slider values.
        AudioController.SaveVolumes();

        var variables = new Dictionary<string, string>();
        variables.Add("Tutorial", tutorial ? "On" : "Off");
        variables.Add("Camera", firstPersonCamera ? "1stPerson" : "3rdPerson");
        variables.Add("SoundVolume", audioVolume.ToString());
        variables.Add("MusicVolume", musicVolume.ToString());
    }

    /// <summary>
    /// Slider callback that keeps the value only in the field until GoBack saves it.
    /// </summary>
    public void MusicVolumeSlider(float val) { musicVolume = val; }

    public void SoundVolumeSlider(float val) { audioVolume = val; }

    public void TutorialToggle(bool val) { tutorial = val; }
}
