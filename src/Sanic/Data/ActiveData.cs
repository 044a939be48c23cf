/*
 * The choices the current game runs with, held by a component in the scene: SelectedCharacter is
 * the character set in its inspector.
 */
using UnityEngine;

namespace Sanic.Data
{
	public class ActiveData : MonoBehaviour
	{
		public CharacterInfo selectedCharacter;

		private static ActiveData instance;

		public static CharacterInfo SelectedCharacter
		{
			get { return instance.selectedCharacter; }
		}

		void Awake()
		{
			instance = this;
		}
	}
}
