/*
 * Finds a child sprite by a one-based dungeon index. Awake caches the active SpriteRenderers on
 * this object and its children. GetDungenText builds "DGName_" plus the table entry and returns
 * the first cached sprite with that name, or null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Corgi {
	public class DungeonNameList : MonoBehaviour {
		string[] 	dungeonNames = new string[] {
			"catsle","orc","forest","swamp","lab","fall","canyongate","dungeon","hideout","road","follower","gate","v_river","vol","dragon"
		};

		public List<SpriteRenderer> spriteList = new List<SpriteRenderer>();

		void Awake() {
			SpriteRenderer[] srList = GetComponentsInChildren<SpriteRenderer>(false);
			spriteList.AddRange(srList);
		}

		public SpriteRenderer GetDungenText(int index) {
			// Index 1 picks the first table entry. An index of 0, or one past the table length,
			// throws.
			string spriteName = "DGName_" + dungeonNames[index -1];

			foreach (var sprite in spriteList) {
				
				if(sprite != null && sprite.name == spriteName) {
					return sprite;
				}
			}
			return null;
		}


	}
}
