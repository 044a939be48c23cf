/*
 * Draws a scaled immediate-mode menu screen: a title label, then whatever subscribers of the two
 * events draw, and on top an optional modal dialog. Each OnGUI applies the skin and turns
 * GUI.enabled off while a dialog is pending. It passes that tap permission to the subscribers,
 * restores the previous enabled state and only then draws the dialog, so the dialog's buttons
 * still respond. ShowDialog stores the dialog, and its buttons close it through CloseDialog. The
 * series helpers stack a label and buttons downward and return the y below them, so callers can
 * chain series.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuScreen : MonoBehaviour
{
	/// <summary>
	/// Subscribers draw inside the scaled scrollViewRect group, so their coordinates are relative
	/// to it. The bool says whether they may react to taps.
	/// </summary>
	public event System.Action<bool> OnScrollViewGUI;
	public event System.Action<bool> OnNonScrollViewGUI;

	public GUISkin menuSkin;
	public string title;
	public GUIStyle header = new GUIStyle();
	public Rect headerRect;
	public Rect scrollViewRect = new Rect(0, 0, 1024, 768);

	private const float DialogWidth = 600f;
	private const float DialogHeight = 300f;
	private const float DialogButtonWidth = 127f;
	private const float DialogButtonHeight = 60f;

	/// <summary>
	/// Null when no dialog is shown. A second ShowDialog replaces the shown dialog without calling
	/// its OnConfirm.
	/// </summary>
	private DialogInfo dialog;

	[System.Serializable]
	public class ButtonsSeriesInfo
	{
		public Rect labelRect;
		public float labelTopPadding;
		public float labelBottomPadding;
		public Rect buttonsPadding;
	}

	public class DialogInfo
	{
		public enum DialogButtonsType
		{
			Ok,
			YesNo
		}

		public string Title { get; set; }
		public string Text { get; set; }
		public DialogButtonsType ButtonsType { get; set; }
		public System.Action OnConfirm { get; set; }
	}

	public void ShowDialog(string title, string text, DialogInfo.DialogButtonsType buttonsType, System.Action onConfirm = null)
	{
		this.dialog = new DialogInfo() { Title = title, Text = text, ButtonsType = buttonsType, OnConfirm = onConfirm };
	}

	void OnGUI()
	{
		GUI.skin = this.menuSkin;

		// While a dialog is shown the screen underneath neither reacts to taps nor lets its buttons take them.
		bool handleTap = this.dialog == null;
		bool wasEnabled = GUI.enabled;
		// With GUI.enabled false, immediate-mode controls are drawn disabled and ignore input.
		GUI.enabled = handleTap;

		GUI.Label(Tools.ScaleRect(this.headerRect), this.title, this.header);

		if (this.OnScrollViewGUI != null)
		{
			GUI.BeginGroup(Tools.ScaleRect(this.scrollViewRect));
			this.OnScrollViewGUI(handleTap);
			GUI.EndGroup();
		}

		if (this.OnNonScrollViewGUI != null)
		{
			this.OnNonScrollViewGUI(handleTap);
		}

		// The previous state is restored before the dialog is drawn, so the dialog's buttons
		// remain clickable.
		GUI.enabled = wasEnabled;

		if (this.dialog != null)
		{
			// Immediate mode draws in call order, so the dialog drawn last appears above the menu.
			this.DisplayDialog();
		}
	}

	private void DisplayDialog()
	{
		GUI.skin = this.menuSkin;

		GUI.BeginGroup(Tools.ScaledRect(0, 0, MenuScreen.DialogWidth, MenuScreen.DialogHeight, false, true));
		GUI.Box(Tools.ScaledRect(0, 0, MenuScreen.DialogWidth, MenuScreen.DialogHeight), string.Empty);
		GUI.Label(Tools.ScaledRect(0, 0, MenuScreen.DialogWidth, 70), this.dialog.Title, this.header);
		GUI.Label(Tools.ScaledRect(30, 70, MenuScreen.DialogWidth - 60, 130), this.dialog.Text);

		// With a height of 300, the row starts at 300 - 60 - 20 = 220, leaving 20 units under the
		// buttons.
		float buttonY = MenuScreen.DialogHeight - MenuScreen.DialogButtonHeight - 20;

		if (this.dialog.ButtonsType == DialogInfo.DialogButtonsType.Ok)
		{
			// Centred: (600 - 127) / 2 = 236.5.
			if (AudioController.ButtonSound(Tools.ScaledRect((MenuScreen.DialogWidth - MenuScreen.DialogButtonWidth) / 2, buttonY, MenuScreen.DialogButtonWidth, MenuScreen.DialogButtonHeight), "Ok"))
			{
				this.CloseDialog(true);
			}
		}
		else
		{
			// Yes starts at 300 - 127 - 20 = 153 and No at 320, leaving a 40-unit gap around the
			// middle.
			if (AudioController.ButtonSound(Tools.ScaledRect(MenuScreen.DialogWidth / 2 - MenuScreen.DialogButtonWidth - 20, buttonY, MenuScreen.DialogButtonWidth, MenuScreen.DialogButtonHeight), "Yes"))
			{
				this.CloseDialog(true);
			}

			if (AudioController.ButtonSound(Tools.ScaledRect(MenuScreen.DialogWidth / 2 + 20, buttonY, MenuScreen.DialogButtonWidth, MenuScreen.DialogButtonHeight), "No"))
			{
				this.CloseDialog(false);
			}
		}

		GUI.EndGroup();
	}

	private void CloseDialog(bool confirmed)
	{
		// The callback is read and the dialog cleared before the call, so onConfirm may open a new
		// dialog and keep it. Answering No drops the callback without calling it.
		System.Action onConfirm = this.dialog.OnConfirm;

		this.dialog = null;

		if (confirmed && onConfirm != null)
		{
			onConfirm();
		}
	}

	/// <summary>
	/// After the label, each button is placed buttonsPadding.y lower. The y then advances by the
	/// button's background height in its current checked state plus buttonsPadding.height. For
	/// example, with a label height of 40 and paddings of 10 and 5, y is 55. A padding of 8 puts
	/// the first button at 63, and a height of 60 with 8 after it gives 131.
	/// </summary>
	public float DisplayButtonsSeries(string label, List<MenuListButton> buttons, ButtonsSeriesInfo info, bool handleTap)
	{
		float y = this.DisplaySeriesLabel(label, info);

		foreach (MenuListButton button in buttons)
		{
			y += info.buttonsPadding.y;
			button.DisplayButton(y, handleTap);
			y += (button.IsChecked ? button.CheckedInfo : button.Info).backgroundRect.height + info.buttonsPadding.height;
		}

		return y;
	}

	/// <summary>
	/// Same layout as DisplayButtonsSeries, for UIMenuListButton.
	/// </summary>
	public float UIDisplayButtonsSeries(string label, List<UIMenuListButton> buttons, ButtonsSeriesInfo info, bool handleTap)
	{
		float y = this.DisplaySeriesLabel(label, info);

		foreach (UIMenuListButton button in buttons)
		{
			y += info.buttonsPadding.y;
			button.DisplayButton(y, handleTap);
			y += (button.IsChecked ? button.CheckedInfo : button.Info).backgroundRect.height + info.buttonsPadding.height;
		}

		return y;
	}

	private float DisplaySeriesLabel(string label, ButtonsSeriesInfo info)
	{
		float y = info.labelTopPadding;

		// The label is drawn labelTopPadding below labelRect.y. The y returned counts only the
		// paddings and the label height, not labelRect.y.
		GUI.Label(Tools.ScaledRect(info.labelRect.x, info.labelRect.y + y, info.labelRect.width, info.labelRect.height), label);

		return y + info.labelRect.height + info.labelBottomPadding;
	}
}
