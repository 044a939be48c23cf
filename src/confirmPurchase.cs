/*
 * Registers a click handler that passes the parent's UIStoreItem to the Purchaser object, then
 * hides this button until something shows it.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class confirmPurchase : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		EventTrigger trigger = GetComponent<EventTrigger> ();
		
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		// The lookups run at click time, so an object named Purchaser must exist when the button
		// is pressed.
		entry.callback.AddListener((eventData) => { GameObject.Find("Purchaser").GetComponent<Purchaser>().BuyButtonClicked(transform.parent.GetComponent<UIStoreItem>()); });
		trigger.triggers.Add(entry);
		
		// Deactivation comes after registration, so the listener is already in place when the
		// button is reactivated.
		gameObject.SetActive (false);
		


	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
