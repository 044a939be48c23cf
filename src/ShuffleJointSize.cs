/*
 * Drives the reshaping of the figure: the public shuffle methods, called from the UI, pick random
 * target scales and colours, and Update eases the real transforms and materials toward those
 * targets every frame. Start sets the targets to 1 and caches the material instances, then
 * LoadSonic overwrites the targets from saved data, so saved state wins over the defaults. Each
 * shuffle asks SoundCustomizer for sound effects and a random music change. Most shuffles end with
 * SaveSonic, which stores scales through SecretDataTracker and joint rotations through
 * PlayerPrefsX, keyed by transform name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class ShuffleJointSize : MonoBehaviour {

	public Transform[] joints;
	/// <summary>
	/// Parallel to joints by index: Update and Shuffle read jointTargetScale[i] for joints[i], so
	/// this array needs at least joints.Length entries.
	/// </summary>
	public float[] jointTargetScale;
	public Transform headJoint;
	public float headJointTargetScale = 1f;

	public Transform[] feetJoints;
	/// <summary>
	/// Parallel to feetJoints by index, with the same length requirement as jointTargetScale.
	/// </summary>
	public float[] feetJointsTargetScale;

	public Transform[] eyeJoints;
    public Transform eyeRigLeftSphere;
    public Transform eyeRigRightSphere;

    /// <summary>
    /// This is the fraction of the remaining gap closed per second in Update's lerps. At 3 and 60
    /// fps, each frame moves 3/60 = 5% of the way to the target.
    /// </summary>
    public float speed = 3f;

    /// <summary>
    /// Bounds for Random.Range in Shuffle, ShuffleHead and ShuffleFeet; each result is a uniform
    /// factor applied to all three axes.
    /// </summary>
    public float minScale;
    public float maxScale;

    Material sonicMat;
    Material sonicBodyMat;
    public Renderer sonicRenderer;
    public Renderer sonicBodyRenderer;
    public Renderer sonicEyeRenderer;
    public Renderer sonicEyeRenderer2;

    public Material bgMat;
    Material sonicEyeMat;
    Material sonicEyeMat2;

    public Color sonicTargetColor;
    public Color bgTargetColor;
    Color sonicOriginalColor;

    public HeadLookAt headLook;

    public ParticleSystem rings;
    public float ringsMax = 8f;

    SoundCustomizer sound;

    public GameObject EyeRiggingRight_UI;
    public GameObject EyeRiggingLeft_UI;

	void Start () {
        // Copied before LoadSonic runs, so ResetSonic restores the Inspector colour rather than a
        // saved one.
        sonicOriginalColor = sonicTargetColor;

        // These defaults of 1 (unscaled) stay only when SecretDataTracker has no saved data.
        for(int i = 0; i < jointTargetScale.Length; i ++)
        {
            jointTargetScale[i] = 1f;
        }

        for (int i = 0; i < feetJointsTargetScale.Length; i++)
        {
            feetJointsTargetScale[i] = 1f;
        }

        rings.Stop();
        sound = FindObjectOfType<SoundCustomizer>();
        // Reading materials/material gives per-renderer instances, so the colour changes below
        // affect only these renderers.
        sonicMat = sonicRenderer.materials[0];
        sonicBodyMat = sonicBodyRenderer.material;
        sonicEyeMat = sonicEyeRenderer.material;
        sonicEyeMat2 = sonicEyeRenderer2.material;

        // Must come after the defaults above, because the loaded arrays replace the defaulted ones
        // outright.
        LoadSonic();
	}

    /// <summary>
    /// Sets every target back to unscaled and to the original colour, then persists them and emits
    /// a ring. Update then animates the figure back instead of snapping it.
    /// </summary>
    public void ResetSonic()
    {
        for (int i = 0; i < jointTargetScale.Length; i++)
        {
            jointTargetScale[i] = 1f;
        }

        for (int i = 0; i < feetJointsTargetScale.Length; i++)
        {
            feetJointsTargetScale[i] = 1f;
        }

        headJointTargetScale = 1f;

        sonicTargetColor = sonicOriginalColor;
        SecretDataTracker.SetSonicColor(sonicTargetColor);
        SaveSonic();
        EmitRing();
    }
	
	void Update () {
        // Each eye joint aims at its rig sphere using the sphere's up vector, and its first child
        // copies the sphere's rotation, so moving the spheres steers the eyes.
        eyeJoints[0].LookAt(eyeRigLeftSphere.transform, eyeRigLeftSphere.transform.up);
        eyeJoints[0].GetChild(0).transform.rotation = eyeRigLeftSphere.transform.rotation;

        eyeJoints[1].LookAt(eyeRigRightSphere.transform, eyeRigRightSphere.transform.up);
        eyeJoints[1].GetChild(0).transform.rotation = eyeRigRightSphere.transform.rotation;


        for (int i = 0; i < joints.Length; i ++)
        {
            // Lerping from the current x scale toward the target each frame gives exponential
            // easing that approaches the target without reaching it exactly. For example, with
            // scale 1, target 2, speed 3 and deltaTime 0.02, the new scale is 1 + (2 - 1) * 0.06 =
            // 1.06.
            float scale =  1f * (Mathf.Lerp(joints[i].localScale.x, jointTargetScale[i], Time.deltaTime * speed));
            joints[i].localScale = new Vector3(scale, scale, scale);
        }

        float finalscale = 1f * (Mathf.Lerp(headJoint.localScale.x, headJointTargetScale, Time.deltaTime * speed));
        headJoint.localScale = new Vector3(finalscale, finalscale, finalscale);

        for (int i = 0; i < feetJoints.Length; i++)
        {
            float feetscale = 1f * (Mathf.Lerp(feetJoints[i].localScale.x, feetJointsTargetScale[i], Time.deltaTime * speed));
            feetJoints[i].localScale = new Vector3(feetscale, feetscale, feetscale);
        }

        // Colours ease the same way. bgTargetColor changes only in ShuffleBGColor, so until then
        // the background eases toward the Inspector value.
        bgMat.color = Color.Lerp(bgMat.color, bgTargetColor, Time.deltaTime * speed);
        sonicMat.color = Color.Lerp(sonicMat.color, sonicTargetColor, Time.deltaTime * speed);
        sonicBodyMat.color = Color.Lerp(sonicBodyMat.color, sonicTargetColor, Time.deltaTime * speed);
	}

    public void EmitRing()
    {
        rings.Emit(1);
    }

    public void ShuffleColor()
    {
        // Each channel is drawn independently from 0 to 1. The colour is stored through
        // SecretDataTracker, but SaveSonic is not called here.
        sonicTargetColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
        sound.PlayCuckoo();
        sound.RandomlyEffectMusic();
        SecretDataTracker.SetSonicColor(sonicTargetColor);
    }

    public void ShuffleEyeColor()
    {
        // The eye colour is applied at once rather than eased, both eyes share it, and it is not
        // persisted here.
        sonicEyeMat.color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
        sonicEyeMat2.color = sonicEyeMat.color;
        headLook.PickRandomLookPoint();
        sound.PlayShaker();
        sound.RandomlyEffectMusic();
    }

    public void ShuffleBGColor()
    {
        Debug.Log("rotacion de cabeza grabada");
        bgTargetColor = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
        RenderSettings.fog = true;

        // The fog colour is the background brightened by 0.26 per channel, minus a fresh random
        // colour. For example, a background red of 0.5 gives 0.76 minus a value between 0 and 1.
        RenderSettings.fogColor = (bgTargetColor + Color.white * .26f) - new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
        sound.PlayCuckoo();
        sound.RandomlyEffectMusic();
    }

    public void ShuffleHead()
    {
        sound.PlayTwitch();
        sound.PlayCreak();
        // One factor is drawn for the whole head, while each foot and body joint gets its own
        // independent factor.
        headJointTargetScale = Random.Range(minScale, maxScale);
        
        sound.RandomlyEffectMusic();

        SaveSonic();
    }

    public void ShuffleFeet()
    {
        sound.PlayTwitch();
        sound.PlayCreak();
        for (int i = 0; i < feetJoints.Length; i++)
        {
            feetJointsTargetScale[i] = Random.Range(minScale, maxScale);
        }
        sound.RandomlyEffectMusic();
        SaveSonic();
    }

    public Color GetSonicColor()
    {
        return sonicMat.color;
    }

	public void Shuffle ()
    {
        sound.PlayTwitch();
        sound.PlayCreak();
        for (int i = 0; i < joints.Length; i ++)
        {
            jointTargetScale[i] = Random.Range(minScale, maxScale);
        }


        sound.RandomlyEffectMusic();

        SaveSonic();
    }

    public void ShuffleEyes()
    {
        float leftEyeTurn = 0f;
        float rightEyeTurn = 0f;
        // The x component of the local rotation quaternion picks the yaw range. Below 0.4 the turn
        // is 0 to -4, at 0.5 or above it is 0 to 2, and in between it is -4 to 1.
        if (eyeJoints[0].transform.localRotation.x < 0.4f)
        {
             leftEyeTurn = Random.Range(0f, -4f);
        }
        else if (eyeJoints[0].transform.localRotation.x >= 0.5f)
        {
             leftEyeTurn = Random.Range(0f, 2f);
        }
        else {
             leftEyeTurn = Random.Range(-4f, 1f);
        }
        // LeanTween feeds values rising from 0 to leftEyeTurn over 1 second, and every update
        // rotates by the current value again. The total turn is therefore the sum of all per-frame
        // values rather than leftEyeTurn itself, and it depends on the frame rate.
        LeanTween.value(gameObject, 0f, leftEyeTurn, 1f).setOnUpdate((float angle) =>
        {
            eyeJoints[0].transform.Rotate(Vector3.up, angle, Space.Self);
        });


        // The right eye uses its own ranges, with the upper case starting strictly above 0.5.
        if (eyeJoints[1].transform.localRotation.x < 0.4f)
        {
             rightEyeTurn = Random.Range(0f, -2f);
        }
        else if (eyeJoints[1].transform.localRotation.x > 0.5f)
        {
             rightEyeTurn = Random.Range(0f, 4f);
        }
        else {
             rightEyeTurn = Random.Range(4f, -2f);
        }
        LeanTween.value(gameObject, 0f, rightEyeTurn, 1f).setOnUpdate((float angle) =>
        {
            eyeJoints[1].transform.Rotate(Vector3.up, angle, Space.Self);
        });
        sound.RandomlyEffectMusic();

        SaveSonic();
    }

    public void SaveSonic()
    {
        // MySonicData receives the component's own array references, not copies.
        MySonicData dataScale = new MySonicData()
        {
            baseJointScale = jointTargetScale,
            feetJointScale = feetJointsTargetScale,
            headJointScale = headJointTargetScale
        };

        SecretDataTracker.SetJointScale(dataScale);

        // Rotations are keyed by transform name, so joints sharing a name share one key. LoadSonic
        // reads them back with the same names.
        PlayerPrefsX.SetQuaternion("HeadJoint", headJoint.rotation);

        foreach (Transform j in joints)
        {
            PlayerPrefsX.SetQuaternion(j.name, j.rotation);
        }

        foreach (Transform j in feetJoints)
        {
            PlayerPrefsX.SetQuaternion(j.name, j.rotation);
        }
        // Eye placement is saved by the DragUI components on the two UI objects.
        EyeRiggingRight_UI.GetComponent<DragUI>().SaveEyePosition();
        EyeRiggingLeft_UI.GetComponent<DragUI>().SaveEyePosition();
    }

    void LoadSonic()
    {
        // Without saved data the defaults from Start remain, and the colour is restored only when
        // scale data exists.
        MySonicData data = SecretDataTracker.GetJointScale();



        if (data != null)
        {
            headJointTargetScale = data.headJointScale;
            jointTargetScale = data.baseJointScale;
            feetJointsTargetScale = data.feetJointScale;
            sonicTargetColor = SecretDataTracker.GetSonicColor();
        }

        // The current rotation serves as the fallback when no key has been stored.
        headJoint.rotation = PlayerPrefsX.GetQuaternion("HeadJoint", headJoint.rotation);

        foreach (Transform j in joints)
        {
            j.rotation = PlayerPrefsX.GetQuaternion(j.name, j.rotation);
        }

        foreach (Transform j in feetJoints)
        {
            j.rotation = PlayerPrefsX.GetQuaternion(j.name, j.rotation);
        }
    }


    public void goBack()
    {
        // Persists first, because loading scene 0 destroys this component along with its in-memory
        // targets.
        SaveSonic();
        SceneManager.LoadScene(0);
    }
}
