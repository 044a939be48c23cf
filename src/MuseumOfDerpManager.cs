/*
 * Runs the showcase scene. Every child of this object is one character, and only one is active at
 * a time. UI buttons call the public methods to animate the character, cycle characters, toggle
 * accessories, pause, mute, drop rings, recolour the fog or change scene. currentModel and
 * currentAnimator are the shared state, and every switch rewrites both. checkDankMusic runs after
 * each accessory or model change, so the accessory track plays and the background track is muted
 * exactly while an accessory is shown, unless the music is muted. PlayerPrefs flags unlock the
 * accessory buttons and hidden characters.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement; //MAIN SCENENDEEP LOAD
public class MuseumOfDerpManager : MonoBehaviour
{
    /// <summary>
    /// Rebuilt from this object's children in Start, so child order is browsing order.
    /// </summary>
    public GameObject[] SanicModel; //Every Sanic prefab
    public GameObject ringObject;
    public GameObject ringInstancer;

    /// <summary>
    /// Null when the active model has no Animator. Jump, Slide and Fall then play the legacy
    /// Animation clip of the same name.
    /// </summary>
    private Animator currentAnimator; //Current animator

    public int currentModel; //ID of the current model

    public int jumpAnim; //Jump Hash

    public Button PlayButton; //UI
    public Button muteMusicButton; //UI
    public Button PixelGlasses; //UI
    public Button ObeyHat; //UI
    public Button gangsta; //UI
    public Slider speedSliderAnim; //UI

    private bool paused;

    private Color currentFog;

    public AudioClip jumpSound;
    public AudioClip ringSound;
    public AudioClip slideSound;
    public AudioClip fallingSound;
    public AudioSource soundsSource; //AudioSouce for sounds, fx's, etc.
    private AudioSource BGSource; //AudioSource for the background music
    private AudioSource DankSource; //AudioSource for the Dank Muzak

    private bool generalMute = false;



    /// <summary>
    /// Only the first manager to run Start sets it; later ones leave it alone.
    /// </summary>
    public static MuseumOfDerpManager Instance; //Cause he's so nice guy



    //Time for the TailsDoll Sliding effect
    private float nextActionTime = 0.0f;
    public float period = 1f;

    void Start()
    {
        //This just be in case you called this object at the start, he would become a person, so...
        if (!Instance)
        {
            Instance = this; //I'm Instance
        }


        //ACTIVE FIRST MODEL
        currentModel = 0;

        //Get every sanics on this scene and active the first sanic model (naturally the first in the list)
        SanicModel = new GameObject[transform.childCount];
        Debug.Log(SanicModel.Length);
        // All children start hidden so that only index 0 shows. At least one child is required, or
        // SanicModel[0] throws.
        for (int i = 0; i < SanicModel.Length; i++)
        {
            SanicModel[i] = transform.GetChild(i).gameObject;
            SanicModel[i].SetActive(false);
        }
        SanicModel[currentModel].SetActive(true);
        // Every model needs a child named ModelHolder whose first child carries the Animator or
        // Animation. Otherwise Find returns null and GetChild throws. The same lookup repeats on
        // each model switch.
        currentAnimator = SanicModel[currentModel].transform.Find("ModelHolder").GetChild(0).GetComponent<Animator>();




        jumpAnim = Animator.StringToHash("Base Layer.jump");

        soundsSource = GetComponent<AudioSource>();
        // Objects named UIAudioSource and GangstaUIAudioSource must exist in the scene, because
        // GameObject.Find returns null and the GetComponent call then throws.
        BGSource = GameObject.Find("UIAudioSource").GetComponent<AudioSource>();
        DankSource = GameObject.Find("GangstaUIAudioSource").GetComponent<AudioSource>();


        //GET MY VARIABLES
        Debug.Log("TAILS DOLLS ACTIVO???? : " + PlayerPrefs.GetInt("RetardedFriends"));
        // GetInt returns 0 for a missing key, so the accessory buttons stay disabled until
        // MakeMySwag is saved as nonzero.
        if (PlayerPrefs.GetInt("MakeMySwag") != 0) //ShowHat and Glasses button when the boy is evolved
        {
            PixelGlasses.interactable = true;
            ObeyHat.interactable = true;
            gangsta.interactable = true;
        }
        else
        {
            PixelGlasses.interactable = false;
            ObeyHat.interactable = false;
            gangsta.interactable = false;
        }
    }

    void Update()
    {
        //Slider for Tails Dolls Sliding effects
        if (SanicModel[currentModel].name.Equals("TailsDollsPrefab"))
        {
            if (Time.time > nextActionTime)
            {
                // Adding period rather than resetting from Time.time keeps a steady rhythm. Time
                // spent on other models is caught up one step per frame when the Tails Doll
                // returns.
                nextActionTime += period;
                // Tweens the slider from its present value to a random target between 0 and 1 over
                // one second, with actionMethod writing each step back.
                LeanTween.value(gameObject, speedSliderAnim.value, Random.Range(0, 1f), 1f).setOnUpdate(actionMethod);
            }
        }
    }


    void actionMethod(float value)
    {
        speedSliderAnim.value = value;
    }

    public void Jump()
    {
        if (currentAnimator)
        {
            // The trigger names jump, bend and fallBoth must exist in each model's controller, and
            // legacy models need clips with the same names.
            currentAnimator.SetTrigger("jump");
        }
        else
        {
            SanicModel[currentModel].transform.Find("ModelHolder").GetChild(0).GetComponent<Animation>().Play("jump");
        }
        soundsSource.PlayOneShot(jumpSound);
    }
    public void Slide()
    {
        if (currentAnimator)
        {
            currentAnimator.SetTrigger("bend");

        }
        else
        {
            SanicModel[currentModel].transform.Find("ModelHolder").GetChild(0).GetComponent<Animation>().Play("bend");
        }
        soundsSource.PlayOneShot(slideSound);
    }
    public void Fall()
    {
        if (currentAnimator)
        {
            currentAnimator.SetTrigger("fallBoth");
        }
        else
        {
            SanicModel[currentModel].transform.Find("ModelHolder").GetChild(0).GetComponent<Animation>().Play("fallBoth");
        }
        soundsSource.PlayOneShot(fallingSound);
    }

    //Easter Eggs
    public void showHat() //SWAG
    {
        // A model without an ObeyHat skips the toggle but still refreshes the music.
        if (SanicModel[currentModel].GetComponent<Character>().ObeyHat)
        {
            SanicModel[currentModel].GetComponent<Character>().ObeyHat.SetActive(!SanicModel[currentModel].GetComponent<Character>().ObeyHat.activeSelf);
        }
        checkDankMusic();
    }
    public void showGlasses()//SWAG 2: TEHSWAGENING
    {
        if (SanicModel[currentModel].GetComponent<Character>().PixGlasses)
        {
            SanicModel[currentModel].GetComponent<Character>().PixGlasses.SetActive(!SanicModel[currentModel].GetComponent<Character>().PixGlasses.activeSelf);
        }
        checkDankMusic();
    }
    public void showBling()//SWAG LEVEL OVER 9000!!
    {
        if (SanicModel[currentModel].GetComponent<Character>().GangstaBling)
        {
            // Bling and pendant flip together, so a model with GangstaBling must also have
            // GangstaPendent assigned.
            SanicModel[currentModel].GetComponent<Character>().GangstaBling.SetActive(!SanicModel[currentModel].GetComponent<Character>().GangstaBling.activeSelf);
            SanicModel[currentModel].GetComponent<Character>().GangstaPendent.SetActive(!SanicModel[currentModel].GetComponent<Character>().GangstaPendent.activeSelf);

        }
        checkDankMusic();
    }

    //UI stuff to play with your sanic...
    public void pausePlayButton()
    {
        if (!paused)
        {
            // The label shows what the next press will do. A timeScale of 0 also stops Time.time,
            // which halts the Tails Doll schedule in Update.
            PlayButton.transform.GetChild(0).GetComponent<Text>().text = "|>";
            paused = true;
            Time.timeScale = 0;
        }
        else
        {
            PlayButton.transform.GetChild(0).GetComponent<Text>().text = "||";
            paused = false;
            Time.timeScale = 1;
        }
    }
    public void muteBgMusic()
    {
        // Unmuting clears both sources, then lets checkDankMusic mute the one that should stay
        // silent. Muting skips that check, so both stay quiet.
        if (generalMute)
        {
            muteMusicButton.transform.GetChild(0).GetComponent<Text>().text = "";
            BGSource.mute = false;
            DankSource.mute = false;
            generalMute = !generalMute;
            checkDankMusic();
        }
        else
        {
            muteMusicButton.transform.GetChild(0).GetComponent<Text>().text = "X";
            BGSource.mute = true;
            DankSource.mute = true;
            generalMute = !generalMute;
        }
    }
    public void NextModelButton()
    {

        //DISABLE ALL PREFABS
        currentModel++;

        for (int i = 0; i < SanicModel.Length; i++)
        {
            SanicModel[i].SetActive(false);
        }

        // With five children, index 5 wraps back to 0. The wrap runs after all models are hidden.
        if (currentModel >= SanicModel.Length)
        {
            currentModel = 0;
        }

        //CHECK IF IS LOCKED
        //TAILS DOLLS IS JOHN CENA?
        if ((PlayerPrefs.GetInt("TailsDollActive") == 0 && SanicModel[currentModel].name.Equals("TailsDollsPrefab"))
            || (PlayerPrefs.GetInt("RetardedFriends") == 0 && (SanicModel[currentModel].name.Equals("Sanichu_Sphere") ||
            SanicModel[currentModel].name.Equals("Sanichu_G") || SanicModel[currentModel].name.Equals("Sanichu")))
            || (PlayerPrefs.GetInt("DankeyKang") == 0 && SanicModel[currentModel].name.Equals("DankeyKang")))
        {
            // Skips a locked model by recursing. Unset keys read as 0, so those models are locked
            // by default, and at least one model must stay unlocked or the recursion never ends.
            // After the inner call returns, this call repeats the save and activation with the
            // same, already advanced index.
            NextModelButton(); //Last Recursive ;) 

        }


        //save model for main project
        PlayerPrefs.SetInt("CurrentDerpModel", currentModel);

        SanicModel[currentModel].SetActive(true);

        // Becomes null for a legacy Animation model, which moves the action methods to their
        // fallback.
        currentAnimator = SanicModel[currentModel].transform.Find("ModelHolder").GetChild(0).GetComponent<Animator>();

        Debug.Log(currentAnimator);


        checkDankMusic(); //Re-check the dankmusic
    }
    public void PreviousModelButton()
    {
        //DISABLE ALL PREFABS
        currentModel--;

        for (int i = 0; i < SanicModel.Length; i++)
        {
            SanicModel[i].SetActive(false);
        }
        if (currentModel < 0)
        {
            // Moving back from 0 wraps to the last child, for example index 4 of five.
            currentModel = SanicModel.Length - 1;
        }
        //CHECK IF IS LOCKED
        //TAILS DOLLS IS JOHN CENA?
        if ((PlayerPrefs.GetInt("TailsDollActive") == 0 && SanicModel[currentModel].name.Equals("TailsDollsPrefab"))
            || (PlayerPrefs.GetInt("RetardedFriends") == 0 && (SanicModel[currentModel].name.Equals("Sanichu_Sphere") ||
            SanicModel[currentModel].name.Equals("Sanichu_G") || SanicModel[currentModel].name.Equals("Sanichu")))
            || (PlayerPrefs.GetInt("DankeyKang") == 0 && SanicModel[currentModel].name.Equals("DankeyKang")))
        {
            PreviousModelButton();
        }

        //save model for main project
        PlayerPrefs.SetInt("CurrentDerpModel", currentModel);

        SanicModel[currentModel].SetActive(true);

        currentAnimator = SanicModel[currentModel].transform.Find("ModelHolder").GetChild(0).GetComponent<Animator>();

        Debug.Log(currentAnimator);

        checkDankMusic(); //Re-check the dankmusic
    }
    public void changeSpeedAnim(float val)
    {
        if (currentAnimator)
        {
            // Doubles the value, so 0.5 gives normal speed 1 and 0 freezes the animation.
            currentAnimator.speed = val * 2;
        }
    }

    public void dropTheRings()
    {

        // Spawns a ring at a random point on a radius-5 sphere around ringInstancer, with a random
        // rotation. The prefab needs a Rigidbody for the push.
        GameObject ring = Instantiate(ringObject, Random.onUnitSphere * 5 + ringInstancer.transform.position, Random.rotation);
        // AddForce in the default Force mode applies 800 along ringInstancer's forward for one
        // physics step.
        ring.GetComponent<Rigidbody>().AddForce((ringInstancer.transform.forward) * 800.0f);
        soundsSource.PlayOneShot(ringSound);
    }


    //Change fog color to random values
    public void changeFog()
    {
        Debug.Log("Fog color change");

        float r = Random.Range(0f, 1f);
        float g = Random.Range(0f, 1f);
        float b = Random.Range(0f, 1f);

        currentFog = RenderSettings.fogColor;
        Color newFog = new Color(r, g, b);

        Debug.Log("Current Color:" + currentFog);
        Debug.Log("Generated Color:" + newFog);

        // Needs an object named Plane. Its colour fades over one second, while the fog and the
        // camera background change at once.
        LeanTween.color(GameObject.Find("Plane").gameObject, newFog, 1f);

        RenderSettings.fogColor = newFog;
        Camera.main.backgroundColor = newFog;
    }

    //To back the main scene
    public void loadMainScene()
    {
        // Requires a MySanicSystemManager instance in this scene. Scene 0 is the first in the
        // build list.
        MySanicSystemManager.Instance.SaveMySanic(); //Save the Player Prefs when back to the main one!
        SceneManager.LoadScene(0);
    }

    //Load Clasic Sonic
    public void loadRagdollScene()
    {
        SceneManager.LoadScene(3);
    }

    //Check wheather is the dank music
    public void checkDankMusic()
    {
        // ObeyHat marks a model as having accessories, and when it is set, PixGlasses and
        // GangstaBling must be set too. For example, a hidden hat with glasses shown unmutes
        // DankSource and mutes BGSource. While the general mute is on, both stay muted.
        if (generalMute)
            return;
        if (SanicModel[currentModel].GetComponent<Character>().ObeyHat)
        {
            if (SanicModel[currentModel].GetComponent<Character>().ObeyHat.activeSelf ||
            SanicModel[currentModel].GetComponent<Character>().PixGlasses.activeSelf ||
            SanicModel[currentModel].GetComponent<Character>().GangstaBling.activeSelf) //IF ANY HAT IS ENABLED
            {
                DankSource.mute = false;
                BGSource.mute = true;
            }
            else
            {
                DankSource.mute = true;
                BGSource.mute = false;
            }
        }
        else
        {
            DankSource.mute = true;
            BGSource.mute = false;
        }
    }
}
