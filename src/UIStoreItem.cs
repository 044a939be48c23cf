/*
 * Holds one shop entry's UI references and purchase data, and in Start adds a pointer-click
 * listener to the buy button's EventTrigger that passes this entry to the Purchaser object's
 * onClicked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIStoreItem : MonoBehaviour
{
	public Text nameOfItem;
	public Text descriptionOfItem;
	public Text UIpriceOfItem;
	public Image thumbnailOfItem;
	public Image levelOfItemOn;
	public Image levelOfItemOff;
	public Button BuyThisPls;
	public Button BuyThisShit;
	/*to disable an entire level one page in the shop instead of settning each childpage level indiviudally*/
	public GameObject LevelParentGO;

	public string Id { get; set; }
	public bool IsChecked { get; set; }
	public bool IsBought { get; set; }
    public bool IsSelected { get; set; }

    public int Level { get; set; }
	public string AchievementId { get; set; }
    public int PriceCount { get; set; }

    public enum StoreMenuButtonType { PowerUp, Vehicle, Location }
    public StoreMenuButtonType ButtonType { get; set; }

    public PersonController.PlayerVehicle PlayerVehicle { get; set; }
    public PowerUp.PowerUpType PowerUpType { get; set; }

	void Start ()
    {
        // BuyThisPls must already carry an EventTrigger, or the triggers access throws; the entry
        // is appended, so triggers set up beforehand still fire.
        EventTrigger trigger = BuyThisPls.GetComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        // The Purchaser GameObject is found by name on each click, so it must exist in the scene
        // then.
        entry.callback.AddListener((eventData) => { GameObject.Find("Purchaser").GetComponent<Purchaser>().onClicked(this); });
        trigger.triggers.Add(entry);
    }
    
    void Update ()
    {

	}
}
