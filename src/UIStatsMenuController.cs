/*
 * Fills the stats screen once in Start with a single rich-text string built from
 * StatsController.Instance values. Per-game bests come first, then a blank gap, then lifetime
 * totals. The text is not refreshed while the screen stays open, and the rects and skins are
 * inspector fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStatsMenuController : MonoBehaviour {
    //Skins
    public GUISkin menuSkin;
    public GUISkin inGameSkin;

    //Single Game Section
    public Rect singleHeaderRect;
    public Rect singleTextRect;
    public Vector2 singleTextPadding;

//Total Stats Section
    public Rect totalHeaderRect;
    public Rect totalTextRect;
    public Vector2 totalTextPadding;
    public Rect buttonBackRect;

    //Textfield to update using string-concatenation
    public Text StatsText;

    // Use this for initialization
    private void Start() {
        // Totals use {0:N0}, which adds group separators for the current culture, so 1234567 shows
        // as 1,234,567 under en-US; the best values use {0} and print unformatted. The b, i and
        // color tags render only when rich text is enabled on the Text component.
        StatsText.text = "<b> <i> Highest Score: <color=white>" + string.Format("{0} m", StatsController.Instance.HighestScore) +
                         "</color>\nLongest Fly:  <color=white>" + string.Format("{0} m", StatsController.Instance.LongestFly) +

                         "</color>\nMax Rngs:  <color=white>" + string.Format("{0}", StatsController.Instance.MaxBottles) +

                         "</color>\n \n  " +
                         "\nTotal Games:  <color=white>" + string.Format("{0}", StatsController.Instance.TotalGames) +
                         "</color>\nTotal Distance:  <color=white>" + string.Format("{0:N0}", StatsController.Instance.TotalDistance) +
                         "</color>\nTotal Rngss:  <color=white>" + string.Format("{0:N0}", StatsController.Instance.TotalBottles) +
                         "</color></i> </b>";
    }

    // Update is called once per frame
    private void Update() { }
}
