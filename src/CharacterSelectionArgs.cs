/*
 * Event data carrying the selected character as an int, given to the constructor.
 */
using System;
using UnityEngine;

public class CharacterSelectionArgs : EventArgs
{
	public CharacterSelectionArgs(int selectedCharacter)
	{
		SelectedCharacter = selectedCharacter;
	}

	public int SelectedCharacter { get; set; }
}
