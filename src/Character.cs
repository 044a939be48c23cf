/*
 * In MainScene, loads this character's saved head, arm and leg joint scales and accessory flags
 * from PlayerPrefs, choosing the key suffix from the variant marker in the object's name. It then
 * shows the chosen accessories and reports them to PersonController. For the SanicRunner variant
 * the loaded scales are kept and applied again in every LateUpdate. Blinking flips the model's
 * renderer on a fixed period once SetBlinking starts it, and SetColor stops it and makes the model
 * visible again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.UI;

public class Character : MonoBehaviour {

	/// <summary>
	/// Optional object that Start hides whenever it is assigned.
	/// </summary>
	public GameObject navideño;


	public GameObject spinBall;

	public GameObject[] bodySanic;

	/// <summary>
	/// Model whose Renderer blinks. Update, SetBlinking and SetColor all return early while it is
	/// null.
	/// </summary>
	private Transform characterModel;

//	MODIFIERS

	private bool blinking;
	/// <summary>
	/// Time.time of the next visibility flip. It moves forward by blinkingPeriod at each flip.
	/// </summary>
	private float nextBlinkSwitchTime;
	private float blinkingPeriod;
	private int blinkingPhase; //0 = color, 1 = color2

	public GameObject ObeyHat;
	public GameObject PixGlasses;
	public GameObject GangstaBling;
	public GameObject GangstaPendent;

	/// <summary>
	/// Joints whose local scales Start loads, using keys made of the joint's name plus a variant
	/// suffix.
	/// </summary>
	public Transform headJNT;
	public Transform[] armsJNT;

	public Transform[] legsJNT;

	/// <summary>
	/// Copies of the loaded SanicRunner scales that LateUpdate applies again. They are filled only
	/// for that variant.
	/// </summary>
	private Vector3 tempScaleHead;
	private Vector3[] tempScaleArms;
	private Vector3[] tempScaleLegs;

	/// <summary>
	/// Accessory flags read in Start. Each is true only when the saved int is exactly 1.
	/// </summary>
	private bool boolHat;
	private bool boolGlasses;
	private bool boolGangsta;

	private Toggle ChristmassToggle;

	#region UnityAPI Methods

	/// <summary>
	/// Fetched anew on each access, so callers check characterModel for null first.
	/// </summary>
	public Renderer CharacterRenderer {
		get {
			return characterModel.GetComponent<Renderer>();
		}
	}

	private void Start () {	

		// Loading happens only in MainScene. In other scenes the joints keep their scene scales
		// and the accessories stay as placed.
		if(SceneManager.GetActiveScene().name.Equals("MainScene")){


			// One float key serves x, y and z, so a saved value gives a uniform scale while a
			// missing key keeps each current axis. With 1.5 stored for the head, it becomes (1.5,
			// 1.5, 1.5); with no key, a scale of (1, 2, 1) stays (1, 2, 1).
			if(name.Contains("Future")){
				
				headJNT.localScale    = new Vector3( PlayerPrefs.GetFloat(headJNT.name+"_Future",headJNT.localScale.x) , PlayerPrefs.GetFloat(headJNT.name+"_Future",headJNT.localScale.y) , PlayerPrefs.GetFloat(headJNT.name+"_Future",headJNT.localScale.z));
				
				for(int i=0;i< armsJNT.Length;i++){
					armsJNT[i].localScale = new Vector3( PlayerPrefs.GetFloat(armsJNT[i].name+"_Future",armsJNT[i].localScale.x) , PlayerPrefs.GetFloat(armsJNT[i].name+"_Future",armsJNT[i].localScale.y) , PlayerPrefs.GetFloat(armsJNT[i].name+"_Future",armsJNT[i].localScale.z));
				}
				for(int i=0;i<legsJNT.Length;i++){
					legsJNT[i].localScale = new Vector3( PlayerPrefs.GetFloat(legsJNT[i].name+"_Future",legsJNT[i].localScale.x) , PlayerPrefs.GetFloat(legsJNT[i].name+"_Future",legsJNT[i].localScale.y) , PlayerPrefs.GetFloat(legsJNT[i].name+"_Future",legsJNT[i].localScale.z));
				}

				// Missing keys default to 0, so an accessory stays off until it has been saved as
				// 1.
				boolHat    = PlayerPrefs.GetInt("ObeyHat_Future",0) == 1 ? true : false;
				boolGlasses = PlayerPrefs.GetInt("PixelGlass_Future",0) == 1 ? true : false;
				boolGangsta = PlayerPrefs.GetInt("Gangsta_Future",0) == 1 ? true : false;
			}
			// The name checks do not exclude each other. A name holding two markers loads both,
			// and the later branch overwrites the earlier one.
			if(name.Contains("ClassicRunner")){
				
				headJNT.localScale    = new Vector3( PlayerPrefs.GetFloat(headJNT.name+"_Classic",headJNT.localScale.x) , PlayerPrefs.GetFloat(headJNT.name+"_Classic",headJNT.localScale.y) , PlayerPrefs.GetFloat(headJNT.name+"_Classic",headJNT.localScale.z));
				
				
				for(int i=0;i< armsJNT.Length;i++){
					armsJNT[i].localScale = new Vector3( PlayerPrefs.GetFloat(armsJNT[i].name+"_Classic",armsJNT[i].localScale.x) , PlayerPrefs.GetFloat(armsJNT[i].name+"_Classic",armsJNT[i].localScale.y) , PlayerPrefs.GetFloat(armsJNT[i].name+"_Classic",armsJNT[i].localScale.z));
				}
				
				for(int i=0;i< legsJNT.Length;i++){
					legsJNT[i].localScale = new Vector3( PlayerPrefs.GetFloat(legsJNT[i].name+"_Classic",legsJNT[i].localScale.x) , PlayerPrefs.GetFloat(legsJNT[i].name+"_Classic",legsJNT[i].localScale.y) , PlayerPrefs.GetFloat(legsJNT[i].name+"_Classic",legsJNT[i].localScale.z) );
				}

				boolHat    = PlayerPrefs.GetInt("ObeyHat_Classic",0) == 1 ? true : false;
				boolGlasses = PlayerPrefs.GetInt("PixelGlass_Classic",0) == 1 ? true : false;
				boolGangsta = PlayerPrefs.GetInt("Gangsta_Classic",0) == 1 ? true : false;
			}

			if(name.Contains("SanicRunner")){
				Debug.Log("Modernoo");
				headJNT.localScale 	  = new Vector3( PlayerPrefs.GetFloat(headJNT.name+"_Modern",headJNT.localScale.x) , PlayerPrefs.GetFloat(headJNT.name+"_Modern",headJNT.localScale.y) , PlayerPrefs.GetFloat(headJNT.name+"_Modern",headJNT.localScale.z));
				// This copy is read after the joint was set, so its defaults come from the
				// just-loaded scale and the two always match.
				tempScaleHead = new Vector3( PlayerPrefs.GetFloat(headJNT.name+"_Modern",headJNT.localScale.x) , PlayerPrefs.GetFloat(headJNT.name+"_Modern",headJNT.localScale.y) , PlayerPrefs.GetFloat(headJNT.name+"_Modern",headJNT.localScale.z));

				// Sized to match the joint arrays so that LateUpdate can index both in step.
				tempScaleArms = new Vector3[armsJNT.Length];
				for(int i=0;i< armsJNT.Length;i++){
					armsJNT[i].localScale = new Vector3( PlayerPrefs.GetFloat(armsJNT[i].name+"_Modern",armsJNT[i].localScale.x) , PlayerPrefs.GetFloat(armsJNT[i].name+"_Modern",armsJNT[i].localScale.y) , PlayerPrefs.GetFloat(armsJNT[i].name+"_Modern",armsJNT[i].localScale.z));
					tempScaleArms[i] = new Vector3( PlayerPrefs.GetFloat(armsJNT[i].name+"_Modern",armsJNT[i].localScale.x) , PlayerPrefs.GetFloat(armsJNT[i].name+"_Modern",armsJNT[i].localScale.y) , PlayerPrefs.GetFloat(armsJNT[i].name+"_Modern",armsJNT[i].localScale.z));
				}

				tempScaleLegs = new Vector3[legsJNT.Length];
				for(int i=0;i< legsJNT.Length;i++){
					legsJNT[i].localScale = new Vector3( PlayerPrefs.GetFloat(legsJNT[i].name+"_Modern",legsJNT[i].localScale.x) , PlayerPrefs.GetFloat(legsJNT[i].name+"_Modern",legsJNT[i].localScale.y) , PlayerPrefs.GetFloat(legsJNT[i].name+"_Modern",legsJNT[i].localScale.z) );
					tempScaleLegs[i] = new Vector3( PlayerPrefs.GetFloat(legsJNT[i].name+"_Modern",legsJNT[i].localScale.x) , PlayerPrefs.GetFloat(legsJNT[i].name+"_Modern",legsJNT[i].localScale.y) , PlayerPrefs.GetFloat(legsJNT[i].name+"_Modern",legsJNT[i].localScale.z) );
				}

				boolHat    = PlayerPrefs.GetInt("ObeyHat_Modern",0) == 1 ? true : false;
				boolGlasses = PlayerPrefs.GetInt("PixelGlass_Modern",0) == 1 ? true : false;
				boolGangsta = PlayerPrefs.GetInt("Gangsta_Modern",0) == 1 ? true : false;
			}

			// Only ObeyHat is checked, so PixGlasses and GangstaBling must be assigned whenever it
			// is, and PersonController.Instance must exist.
			if(ObeyHat){
				ObeyHat.SetActive(boolHat);
				PixGlasses.SetActive(boolGlasses);
				GangstaBling.SetActive(boolGangsta);
				PersonController.Instance.personHat = boolHat;
				PersonController.Instance.personGlasses = boolGlasses;
				PersonController.Instance.personBling = boolGangsta;
			}
		}

		if(navideño){
			navideño.SetActive(false);
		}


		// When the saved int rev is 1, hides the renderers of every object in the scene tagged
		// BodySanic, not just this character's. Each of those objects needs a Renderer.
		if(PlayerPrefs.GetInt("rev") == 1){
			GameObject[] bodys = GameObject.FindGameObjectsWithTag("BodySanic");
			foreach(GameObject body in bodys){
				body.GetComponent<Renderer>().enabled = false;
			}
		}
	}

	private void Update () {
		if (characterModel == null)
			return;

		// Each flip is scheduled from the previous flip time, so a late frame does not shift the
		// flips after it.
		if(blinking && Time.time >= nextBlinkSwitchTime){
			blinkingPhase++;
			nextBlinkSwitchTime += blinkingPeriod;
			CharacterRenderer.enabled = !CharacterRenderer.enabled;
			// When the ModelHolder path exists, the Object22 part is flipped too, so it blinks
			// along with the main renderer as long as both started in the same state.
			if( transform.Find ("ModelHolder") != null && transform.Find ("ModelHolder").Find ("dragon_characters_animation") != null && transform.Find ("ModelHolder").Find ("dragon_characters_animation").Find ("Object22") != null)
			transform.Find ("ModelHolder").Find ("dragon_characters_animation").Find ("Object22").GetComponent <Renderer>().enabled =!transform.Find ("ModelHolder").Find ("dragon_characters_animation").Find ("Object22").GetComponent <Renderer>().enabled;

		}			
	}

	//keeps the stored joint scales every frame
	private void LateUpdate(){
		// Because this runs after Update and animation, these scales override any change made to
		// the joints earlier in the frame. It relies on Start having filled the temp arrays in
		// MainScene.
		if(SceneManager.GetActiveScene().name.Equals("MainScene")){		
			if(name.Contains("SanicRunner")){

				headJNT.localScale = tempScaleHead;
				for(int i = 0; i < armsJNT.Length; i ++){
					armsJNT[i].localScale = tempScaleArms [i];
				}

				for(int i = 0; i < legsJNT.Length; i ++){
					legsJNT[i].localScale = tempScaleLegs [i];
				}
			}	
		}
	}
	#endregion

	#region Updaters
	//makes the player blink with the given period
	public void SetBlinking (Color color1, Color color2, float period){
		if (characterModel == null)
			return;

		// Only the first call starts the schedule and resets the phase. Later calls only change
		// the period.
		if(!blinking){
			blinking = true;
			nextBlinkSwitchTime = Time.time + period;
			blinkingPhase = 0;
		}
		blinkingPeriod = period;
	}

	public void SetColor(Color color){
		if (characterModel == null)
			return;
		// Stops blinking and turns the model visible, whatever phase it was in. The Object22 part
		// under ModelHolder is enabled again when it is present.
		blinking = false;
		CharacterRenderer.enabled = true;
		if(transform.Find ("ModelHolder") != null && transform.Find ("ModelHolder").Find ("dragon_characters_animation")!= null && transform.Find ("ModelHolder").Find ("dragon_characters_animation").Find ("Object22") != null)
		transform.Find ("ModelHolder").Find ("dragon_characters_animation").Find ("Object22").GetComponent <Renderer>().enabled = true;
	}
	#endregion
}
