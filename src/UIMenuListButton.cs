/*
 * Holds the shared state and list logic for menu buttons that draw themselves through
 * DisplayButton in a subclass. One instance acts as the container, and the check, select and
 * lookup helpers walk its Buttons list. Checking marks an unbought item as expanded, and selection
 * follows ownership. The id lookups turn a list of ids into button objects in the same order.
 */
using System.Linq;
using UnityEngine;

public abstract class UIMenuListButton {
    public abstract void DisplayButton(float padding, bool handleTap);

    public string Id { get; set; }
    
    public string Name { get; set; }

    /// <summary>
    /// Only code inside this class changes it, through UncheckAll and SetChecked; the store
    /// subclass picks its CheckedInfo or Info layout from it.
    /// </summary>
    public bool IsChecked { get; private set; }

    public bool IsBought { get; set; }

    public bool IsSelected { get; set; }

    public string Description { get; protected set; }

    public Texture2D ButtonBackground { get; set; }

    public GUISkin MenuSkin { get; set; }

    [System.Serializable]
    public class UIButtonInfo{
		    public Rect backgroundRect;
        public Rect nameRect;
	  }

    public UIButtonInfo Info { get; set; }

    public UIButtonInfo CheckedInfo { get; set; }

    public Font ButtonNameFont { get; set; }

    /// <summary>
    /// Filled on the container instance; the helpers below iterate it, so calling them where it is
    /// null throws a NullReferenceException.
    /// </summary>
    public System.Collections.Generic.List<UIMenuListButton> Buttons { get; protected set; }

    public void UncheckAll() {
        foreach (var button in Buttons) {
            button.IsChecked = false;
        }
    }

    public void UnselectAll()
    {
        foreach (var button in Buttons)
        {
            button.IsSelected = false;
        }
    }

    /// <summary>
    /// Toggles the check of an unbought button, while a bought button is always left unchecked.
    /// When a caller runs UncheckAll first, wasChecked is false, so this sets the check rather than
    /// toggling it.
    /// </summary>
    public void SetChecked(UIMenuListButton button) {
        var wasChecked = button.IsChecked;
        if (button.IsBought)
        {
            button.IsChecked = false; // bought product can't be checked
        }
        else
        {
            button.IsChecked = !wasChecked;    
        }
    }

    public void SetSelected(UIMenuListButton button)
    {
        // Ties selection to ownership, so this call can never leave an unbought button selected.
        button.IsSelected = button.IsBought;
    }

    #region accessors
    private UIMenuListButton GetButtonById(string id) {
            // First throws if no button has the id; with duplicate ids the earliest in Buttons
            // wins.
            return Buttons.Where(button => button.Id == id).First();
        }

    public System.Collections.Generic.List<UIMenuListButton> GetButtonsById(System.Collections.Generic.List<string> ids){
            return ids.Select(id => GetButtonById(id)).ToList();
        }

    public System.Collections.Generic.List<UIMenuListButton> GetNonBoughtButtonsById(System.Collections.Generic.List<string> ids){
        // Every id is looked up first, so an unknown id throws even if that button would be
        // filtered out; bought buttons are then dropped and the rest keep their order.
        return (from id in ids select GetButtonById(id)).Where(button => !button.IsBought).ToList();
    }


        #endregion

}
