/*
 * A serializable record of one selectable character, editable in the Unity inspector wherever a
 * component holds one.
 */
using System;
using UnityEngine;

namespace Sanic.Data
{
	[Serializable]
	public class CharacterInfo
	{
		public string name;
		public string title;
		public Sprite icon;
		public GameObject Prefab;
		public bool mecanimAnimation;
		public bool isAvailable;
	}
}
