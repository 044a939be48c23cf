/*
 * Lets the player randomly resize the head, arm and foot joints of three rigs (Classic, Modern and
 * Future), and saves and restores those sizes together with each model's accessory toggles in
 * PlayerPrefs. MorphHead, MorphArms and MorphLegs choose a rig by the name of the model that
 * MuseumOfDerpManager currently shows, tween each joint to a random uniform scale, and then play
 * an inflate or deflate clip. All three share normalScaleNumberPrev, so the sound for one morph
 * depends on the result of whichever morph ran before it. SaveMySanic and LoadSanic use the same
 * key scheme, joint name plus a rig suffix. RestoreSanic snaps every joint back to unit scale
 * without touching the stored values.
 */
using UnityEngine;


/// <summary>
/// Singleton-style MonoBehaviour. The joint arrays are grouped per rig, and each method walks all
/// three groups or the one group that matches the current model.
/// </summary>
public class MySanicSystemManager : MonoBehaviour
{
    public Transform headJoint_Classic;
    public Transform[] armJoints_Classic;
    public Transform[] feetJoints_Classic;

    public Transform headJoint_Modern;
    public Transform[] armJoints_Modern;
    public Transform[] feetJoints_Modern;

    public Transform headJoint_Future;
    public Transform[] armJoints_Future;
    public Transform[] feetJoints_Future;

    public float[] armJointTargetScale;
    public float[] feetJointsTargetScale;


    /// <summary>
    /// Bounds for Random.Range in the morph methods. Leg joints use 2 as their upper bound instead
    /// of maxScale, except Future joints whose name contains "foot".
    /// </summary>
    public float minScale, maxScale;
    /// <summary>
    /// Stores the previous morph's (1 + sum of new scales) / 6. It is shared by all three morph
    /// methods and starts at 0, so on the first morph any non-negative sum plays the inflated clip.
    /// </summary>
    private float normalScaleNumberPrev;
    
    /// <summary>
    /// Played through MuseumOfDerpManager's soundsSource. Inflated plays when the new value is
    /// greater than or equal to the previous one, deflated when it is smaller.
    /// </summary>
    public AudioClip mySanicInflated, mySanicDeinflated;
    /// <summary>
    /// Assigned in Start only if no instance is set yet, so the first manager to start keeps the
    /// slot.
    /// </summary>
    public static MySanicSystemManager Instance;
    public Color bgTargetColor;

    private Color sonicOriginalColor;
    private SoundCustomizer sound;

    public float headJointTargetScale = 1f,
        speed = 3f, ringsMax = 8f;

    void Start()
    {

        if (!Instance)
            Instance = this;

        // LoadSanic dereferences MuseumOfDerpManager.Instance and its SanicModel array, so that
        // manager must be assigned before this Start runs or the load throws.
        LoadSanic();
    }

    

    void Update()
    {

    }

    /// <summary>
    /// Tweens only the head joint of the rig that matches the current model to one random uniform
    /// scale over 0.8 seconds. If the model name matches none of the three cases, nothing is
    /// tweened and tempNumber stays 1.
    /// </summary>
    public void MorphHead()
    {
        float _norScale = Random.Range(minScale, maxScale);
        float tempNumber = 1f;

        // Exact string match on the GameObject name. Renaming a model in the scene silently
        // disables its morph, though the sound and the stored value still update.
        switch (MuseumOfDerpManager.Instance.SanicModel[MuseumOfDerpManager.Instance.currentModel].name)
        {
            case "FutureSanic":
                LeanTween.scale(headJoint_Future.gameObject, new Vector3(_norScale, _norScale, _norScale), .8f);
                tempNumber += _norScale;
                break;

            case "SanicClassicRunner":
                LeanTween.scale(headJoint_Classic.gameObject, new Vector3(_norScale, _norScale, _norScale), .8f);
                tempNumber += _norScale;
                break;

            case "SanicRunner":
                LeanTween.scale(headJoint_Modern.gameObject, new Vector3(_norScale, _norScale, _norScale), .8f);
               tempNumber += _norScale;
                break;
        }

        // Worked example: a head scale of 2.0 gives tempNumber 3 and a value of 0.5. If the
        // previous morph stored 0.7, then 0.5 < 0.7 and the deflated clip plays. The value is
        // compared before it is overwritten below.
        if (tempNumber / 6f < normalScaleNumberPrev)
            MuseumOfDerpManager.Instance.soundsSource.PlayOneShot(mySanicDeinflated);
        else
            MuseumOfDerpManager.Instance.soundsSource.PlayOneShot(mySanicInflated);

        // Stored after the comparison, so the next morph of any body part is compared against this
        // one.
        normalScaleNumberPrev = tempNumber / 6f;
        
    }
    /// <summary>
    /// Gives each arm joint of the matching rig its own random scale. tempNumber adds 1 to the sum
    /// of every scale, so rigs with more arm joints produce larger values for the sound comparison.
    /// </summary>
    public void MorphArms()
    {
        float _norScale;
        float tempNumber = 1f;

        // Same model-name dispatch as MorphHead. An unmatched name leaves tempNumber at 1, which
        // is 1/6, about 0.167.
        switch (MuseumOfDerpManager.Instance.SanicModel[MuseumOfDerpManager.Instance.currentModel].name)
        {
            case "FutureSanic":
                for (int i = 0; i < armJoints_Future.Length; i++)
                {
                    _norScale = Random.Range(minScale, maxScale);
                    LeanTween.scale(armJoints_Future[i].gameObject, new Vector3(_norScale, _norScale, _norScale), .8f);
                    tempNumber += _norScale;
                }
                break;

            case "SanicClassicRunner":
                for (int i = 0; i < armJoints_Classic.Length; i++)
                {
                    _norScale = Random.Range(minScale, maxScale);
                    LeanTween.scale(armJoints_Classic[i].gameObject, new Vector3(_norScale, _norScale, _norScale), .8f);
                    tempNumber += _norScale;
                }
                break;

            case "SanicRunner":
                for (int i = 0; i < armJoints_Modern.Length; i++)
                {
                    _norScale = Random.Range(minScale, maxScale);
                    LeanTween.scale(armJoints_Modern[i].gameObject, new Vector3(_norScale, _norScale, _norScale), .8f);
                    tempNumber += _norScale;
                }
                break;
        }

        // Example with two arm joints scaled 1.5 and 2.5: (1 + 4) / 6 ≈ 0.833. This is compared
        // against whatever the last head, arm or leg morph stored.
        if (tempNumber / 6f < normalScaleNumberPrev)
            MuseumOfDerpManager.Instance.soundsSource.PlayOneShot(mySanicDeinflated);
        else
            MuseumOfDerpManager.Instance.soundsSource.PlayOneShot(mySanicInflated);

        normalScaleNumberPrev = tempNumber / 6f;
    }
    /// <summary>
    /// Like MorphArms, but the upper bound depends on rig and joint. Classic and Modern joints are
    /// always drawn up to 2, while Future joints are drawn up to maxScale only if their name
    /// contains "foot".
    /// </summary>
    public void MorphLegs()
    {
        float _norScale;
        float tempNumber = 1f;

        switch (MuseumOfDerpManager.Instance.SanicModel[MuseumOfDerpManager.Instance.currentModel].name)
        {
            case "FutureSanic":
                for (int i = 0; i < feetJoints_Future.Length; i++)
                {
                    // Case-sensitive substring test on the Transform name, so a joint named "Foot"
                    // falls into the capped branch.
                    if (feetJoints_Future[i].name.Contains("foot"))
                        _norScale = Random.Range(minScale, maxScale);
                    else
                        _norScale = Random.Range(minScale, 2f);//smaller scale only for non-feets

                    LeanTween.scale(feetJoints_Future[i].gameObject, new Vector3(_norScale, _norScale, _norScale), .8f);
                    tempNumber += _norScale;
                }
                break;

            case "SanicClassicRunner":
                for (int i = 0; i < feetJoints_Classic.Length; i++)
                {
                    // Every Classic leg joint is drawn between minScale and 2, no matter what
                    // maxScale is.
                    _norScale = Random.Range(minScale, 2f);//smaller scale for all
                    LeanTween.scale(feetJoints_Classic[i].gameObject, new Vector3(_norScale, _norScale, _norScale), .8f);
                    tempNumber += _norScale;
                }
                break;

            case "SanicRunner":
                for (int i = 0; i < feetJoints_Modern.Length; i++)
                {
                    _norScale = Random.Range(minScale, 2f);//smaller scale for all
                    LeanTween.scale(feetJoints_Modern[i].gameObject, new Vector3(_norScale, _norScale, _norScale), .8f);
                    tempNumber += _norScale;
                }
                break;
        }

        // Same sum-over-six comparison as the other morphs, and it shares normalScaleNumberPrev
        // with them.
        if (tempNumber / 6f < normalScaleNumberPrev)
            MuseumOfDerpManager.Instance.soundsSource.PlayOneShot(mySanicDeinflated);
        else
            MuseumOfDerpManager.Instance.soundsSource.PlayOneShot(mySanicInflated);

        normalScaleNumberPrev = tempNumber / 6f;
    }

    /// <summary>
    /// Writes one float per joint for all three rigs, regardless of which model is shown. Then it
    /// writes the accessory flags for each model that has an ObeyHat reference. Only localScale.x
    /// is stored, read at call time, so a tween still running is saved at its current value.
    /// </summary>
    public void SaveMySanic()
    {
        
        //Future Runner
        PlayerPrefs.SetFloat(headJoint_Future.name + "_Future", headJoint_Future.transform.localScale.x);

        // The key is the joint's name plus "_Future". Joints with the same name in one rig share a
        // key, so the last one written wins.
        for (int i = 0; i < armJoints_Future.Length; i++)
        {
            PlayerPrefs.SetFloat(armJoints_Future[i].name + "_Future", armJoints_Future[i].localScale.x);
        }

        for (int i = 0; i < feetJoints_Future.Length; i++)
        {
            PlayerPrefs.SetFloat(feetJoints_Future[i].name + "_Future", feetJoints_Future[i].localScale.x);
        }

        //Classic Runner
        //headJoints
        PlayerPrefs.SetFloat(headJoint_Classic.name + "_Classic", headJoint_Classic.transform.localScale.x);

        for (int i = 0; i < armJoints_Classic.Length; i++)
        {
            PlayerPrefs.SetFloat(armJoints_Classic[i].name + "_Classic", armJoints_Classic[i].localScale.x);
        }

        for (int i = 0; i < feetJoints_Classic.Length; i++)
        {
            PlayerPrefs.SetFloat(feetJoints_Classic[i].name + "_Classic", feetJoints_Classic[i].localScale.x);
        }

        //Modern Runner
        //headJoints
        PlayerPrefs.SetFloat(headJoint_Modern.name + "_Modern", headJoint_Modern.transform.localScale.x);
        //armJoints
        for (int i = 0; i < armJoints_Modern.Length; i++)
        {
            PlayerPrefs.SetFloat(armJoints_Modern[i].name + "_Modern", armJoints_Modern[i].localScale.x);
        }
        //feetJoints
        for (int i = 0; i < feetJoints_Modern.Length; i++)
        {
            PlayerPrefs.SetFloat(feetJoints_Modern[i].name + "_Modern", feetJoints_Modern[i].localScale.x);
        }

        // Walks every model and records its accessory visibility as 1 or 0 under rig-suffixed keys
        // that LoadSanic reads back.
        for (int i = 0; i < MuseumOfDerpManager.Instance.SanicModel.Length; i++)
        {
            // Unity's object truthiness check. Models whose Character has no ObeyHat assigned are
            // skipped entirely, so their PixGlasses and GangstaBling states are not saved either.
            if (MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().ObeyHat)
            {

                // The three name tests are independent ifs, so a model name containing more than
                // one of the substrings writes more than one set of keys.
                if (MuseumOfDerpManager.Instance.SanicModel[i].name.Contains("Future"))
                {
                    Debug.Log("Grabando el blng blign????");
                    PlayerPrefs.SetInt("ObeyHat_Future", (MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().ObeyHat.activeSelf) ? 1 : 0);
                    PlayerPrefs.SetInt("PixelGlass_Future", (MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().PixGlasses.activeSelf) ? 1 : 0);
                    PlayerPrefs.SetInt("Gangsta_Future", (MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().GangstaBling.activeSelf) ? 1 : 0);
                   
                }


                // "SanicClassicRunner" matches here but not the "SanicRunner" test below, because
                // its text between "Sanic" and "Runner" breaks that substring.
                if (MuseumOfDerpManager.Instance.SanicModel[i].name.Contains("ClassicRunner"))
                {
                    
                    PlayerPrefs.SetInt("ObeyHat_Classic", (MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().ObeyHat.activeSelf) ? 1 : 0);
                    PlayerPrefs.SetInt("PixelGlass_Classic", (MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().PixGlasses.activeSelf) ? 1 : 0);
                    PlayerPrefs.SetInt("Gangsta_Classic", (MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().GangstaBling.activeSelf) ? 1 : 0);
                }

                if (MuseumOfDerpManager.Instance.SanicModel[i].name.Contains("SanicRunner"))
                {
                    
                    PlayerPrefs.SetInt("ObeyHat_Modern", (MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().ObeyHat.activeSelf) ? 1 : 0);
                    PlayerPrefs.SetInt("PixelGlass_Modern", (MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().PixGlasses.activeSelf) ? 1 : 0);
                    PlayerPrefs.SetInt("Gangsta_Modern", (MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().GangstaBling.activeSelf) ? 1 : 0);
                }
            }
        }

    }

    /// <summary>
    /// Rebuilds every joint's scale from PlayerPrefs, then the accessory states, then calls
    /// checkDankMusic. Scales are applied directly rather than tweened. A missing key falls back to
    /// the joint's current axis value, so joints never saved keep their scene scale.
    /// </summary>
    public void LoadSanic()
    {
        //FutureSonic

        headJoint_Future.localScale = new Vector3(
            PlayerPrefs.GetFloat(headJoint_Future.name + "_Future", headJoint_Future.localScale.x),
            PlayerPrefs.GetFloat(headJoint_Future.name + "_Future", headJoint_Future.localScale.y),
            PlayerPrefs.GetFloat(headJoint_Future.name + "_Future", headJoint_Future.localScale.z));

        // Each axis reads the same key, so any saved joint comes back uniformly scaled to its
        // stored x value. For example, a stored 1.8 gives (1.8, 1.8, 1.8).
        for (int i = 0; i < armJoints_Future.Length; i++)
        {
            // The same per-rig suffix as in SaveMySanic must be used here, or the saved values are
            // not found and the fallback scale is kept.
            armJoints_Future[i].localScale = new Vector3(
                PlayerPrefs.GetFloat(armJoints_Future[i].name + "_Future", armJoints_Future[i].localScale.x),
                PlayerPrefs.GetFloat(armJoints_Future[i].name + "_Future", armJoints_Future[i].localScale.y),
                PlayerPrefs.GetFloat(armJoints_Future[i].name + "_Future", armJoints_Future[i].localScale.z));
        }

        for (int i = 0; i < feetJoints_Future.Length; i++)
        {
            feetJoints_Future[i].localScale = new Vector3(
                PlayerPrefs.GetFloat(feetJoints_Future[i].name + "_Future", feetJoints_Future[i].localScale.x),
                PlayerPrefs.GetFloat(feetJoints_Future[i].name + "_Future", feetJoints_Future[i].localScale.y),
                PlayerPrefs.GetFloat(feetJoints_Future[i].name + "_Future", feetJoints_Future[i].localScale.z));
        }

        //ClassicRunner
        headJoint_Classic.localScale = new Vector3(
            PlayerPrefs.GetFloat(headJoint_Classic.name + "_Classic", headJoint_Classic.localScale.x),
            PlayerPrefs.GetFloat(headJoint_Classic.name + "_Classic", headJoint_Classic.localScale.y),
            PlayerPrefs.GetFloat(headJoint_Classic.name + "_Classic", headJoint_Classic.localScale.z));

        // Classic joints use the "_Classic" suffix, matching the keys SaveMySanic writes for that
        // rig.
        for (int i = 0; i < armJoints_Classic.Length; i++)
        {
            armJoints_Classic[i].localScale = new Vector3(
                PlayerPrefs.GetFloat(armJoints_Classic[i].name + "_Classic", armJoints_Classic[i].localScale.x),
                PlayerPrefs.GetFloat(armJoints_Classic[i].name + "_Classic", armJoints_Classic[i].localScale.y),
                PlayerPrefs.GetFloat(armJoints_Classic[i].name + "_Classic", armJoints_Classic[i].localScale.z));
        }

        for (int i = 0; i < feetJoints_Classic.Length; i++)
        {
            feetJoints_Classic[i].localScale = new Vector3(
                PlayerPrefs.GetFloat(feetJoints_Classic[i].name + "_Classic", feetJoints_Classic[i].localScale.x),
                PlayerPrefs.GetFloat(feetJoints_Classic[i].name + "_Classic", feetJoints_Classic[i].localScale.y),
                PlayerPrefs.GetFloat(feetJoints_Classic[i].name + "_Classic", feetJoints_Classic[i].localScale.z));
        }

        //ModernRunner
        headJoint_Modern.localScale = new Vector3(
            PlayerPrefs.GetFloat(headJoint_Modern.name + "_Modern", headJoint_Modern.localScale.x),
            PlayerPrefs.GetFloat(headJoint_Modern.name + "_Modern", headJoint_Modern.localScale.y),
            PlayerPrefs.GetFloat(headJoint_Modern.name + "_Modern", headJoint_Modern.localScale.z));

        // Modern joints use the "_Modern" suffix. Keys are based on Transform names, so renaming a
        // joint orphans its saved value.
        for (int i = 0; i < armJoints_Modern.Length; i++)
        {
            armJoints_Modern[i].localScale = new Vector3(
                PlayerPrefs.GetFloat(armJoints_Modern[i].name + "_Modern", armJoints_Modern[i].localScale.x),
                PlayerPrefs.GetFloat(armJoints_Modern[i].name + "_Modern", armJoints_Modern[i].localScale.y),
                PlayerPrefs.GetFloat(armJoints_Modern[i].name + "_Modern", armJoints_Modern[i].localScale.z));
        }

        for (int i = 0; i < feetJoints_Modern.Length; i++)
        {
            feetJoints_Modern[i].localScale = new Vector3(
                PlayerPrefs.GetFloat(feetJoints_Modern[i].name + "_Modern", feetJoints_Modern[i].localScale.x),
                PlayerPrefs.GetFloat(feetJoints_Modern[i].name + "_Modern", feetJoints_Modern[i].localScale.y),
                PlayerPrefs.GetFloat(feetJoints_Modern[i].name + "_Modern", feetJoints_Modern[i].localScale.z));
        }

        // Accessory restore mirrors the save loop and uses the same ObeyHat gate and the same name
        // substrings.
        for (int i = 0; i < MuseumOfDerpManager.Instance.SanicModel.Length; i++)
        {
            // A model without an ObeyHat reference is skipped, so its other accessories keep their
            // scene state.
            if (MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().ObeyHat )
            {
                if (MuseumOfDerpManager.Instance.SanicModel[i].name.Contains("Future"))
                {
                    // GetInt returns 0 for a missing key, so before any save every accessory on a
                    // matched model is switched off.
                    MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().ObeyHat.SetActive((PlayerPrefs.GetInt("ObeyHat_Future") == 1) ? true : false);
                    MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().PixGlasses.SetActive((PlayerPrefs.GetInt("PixelGlass_Future") == 1) ? true : false);
                    MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().GangstaBling.SetActive((PlayerPrefs.GetInt("Gangsta_Future") == 1) ? true : false);
                    // GangstaPendent has no key of its own. It follows the "Gangsta_Future" flag,
                    // so the pendant and the bling are always shown or hidden together.
                    MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().GangstaPendent.SetActive((PlayerPrefs.GetInt("Gangsta_Future") == 1) ? true : false);
                }


                if (MuseumOfDerpManager.Instance.SanicModel[i].name.Contains("ClassicRunner"))
                {
                    MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().ObeyHat.SetActive((PlayerPrefs.GetInt("ObeyHat_Classic") == 1) ? true : false);
                    MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().PixGlasses.SetActive((PlayerPrefs.GetInt("PixelGlass_Classic") == 1) ? true : false);
                    MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().GangstaBling.SetActive((PlayerPrefs.GetInt("Gangsta_Classic") == 1) ? true : false);
                    MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().GangstaPendent.SetActive((PlayerPrefs.GetInt("Gangsta_Classic") == 1) ? true : false);
                }

                if (MuseumOfDerpManager.Instance.SanicModel[i].name.Contains("SanicRunner"))
                {
                    MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().ObeyHat.SetActive((PlayerPrefs.GetInt("ObeyHat_Modern") == 1) ? true : false);
                    MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().PixGlasses.SetActive((PlayerPrefs.GetInt("PixelGlass_Modern") == 1) ? true : false);
                    MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().GangstaBling.SetActive((PlayerPrefs.GetInt("Gangsta_Modern") == 1) ? true : false);
                    MuseumOfDerpManager.Instance.SanicModel[i].GetComponent<Character>().GangstaPendent.SetActive((PlayerPrefs.GetInt("Gangsta_Modern") == 1) ? true : false);
                }
            }
        }
        // Runs after all accessory states are applied, so it sees the loaded visibility.
        MuseumOfDerpManager.Instance.checkDankMusic();
    }

    /// <summary>
    /// Snaps every joint of all three rigs to (1, 1, 1) immediately, with no tween. PlayerPrefs and
    /// normalScaleNumberPrev are left unchanged, so a later LoadSanic brings the saved sizes back
    /// unless SaveMySanic is called first.
    /// </summary>
    public void RestoreSanic()
    {
        //FutureSonic
        headJoint_Future.localScale = new Vector3(1, 1, 1);

        for (int i = 0; i < armJoints_Future.Length; i++)
        {
            armJoints_Future[i].localScale = new Vector3(1, 1, 1);
        }

        for (int i = 0; i < feetJoints_Future.Length; i++)
        {
            feetJoints_Future[i].localScale = new Vector3(1, 1, 1);
        }

        //ClassicRunner
        headJoint_Classic.localScale = new Vector3(1, 1, 1);

        for (int i = 0; i < armJoints_Classic.Length; i++)
        {
            armJoints_Classic[i].localScale = new Vector3(1, 1, 1);
        }

        for (int i = 0; i < feetJoints_Classic.Length; i++)
        {
            feetJoints_Classic[i].localScale = new Vector3(1, 1, 1);
        }

        //ModernRunner
        headJoint_Modern.localScale = new Vector3(1, 1, 1);

        for (int i = 0; i < armJoints_Modern.Length; i++)
        {
            armJoints_Modern[i].localScale = new Vector3(1, 1, 1);
        }

        for (int i = 0; i < feetJoints_Modern.Length; i++)
        {
            feetJoints_Modern[i].localScale = new Vector3(1, 1, 1);
        }
    }

}
