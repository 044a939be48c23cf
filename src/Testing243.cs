/*
 * Plays two short tweened sequences at start, each step running after the previous one. cube1
 * scales to 3 and then to 5.6, while the light's range rises from 8 to 12 and falls back.
 */
using UnityEngine;

public class Testing243 : MonoBehaviour {

	public GameObject cube1;
	public Light light;

	public RectTransform imageRectTransform;

	// Use this for initialization
	void Start () {
		LeanTween.sequence ().append( LeanTween.scale( cube1, Vector3.one*3, 0.1f ) )
			.append( LeanTween.scale( cube1, Vector3.one*5.6f, 0.2f ) );

		LeanTween.sequence().append( LeanTween.value(light.gameObject, (float f)=>{
				light.range = f;
			}, 8, 12, 0.1f))
		.append( LeanTween.value(light.gameObject, (float f)=>{
			light.range = f;
		}, 12, 8, 0.2f));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
